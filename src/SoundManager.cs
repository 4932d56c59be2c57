/*
 * Plays background music and effects by polling request values in GlobalData every frame. Each
 * request is consumed by resetting it to NONE once handled, and the enum value minus one picks the
 * clip. A one-shot OST interrupts the music. While it plays, other music requests are only
 * remembered, then replayed when it ends.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource bgAudio;
    public AudioSource effectAudio;
    public AudioClip[] bgmClip;
    public AudioClip[] effectClip;

    /// <summary>
    /// Last requested background track, replayed after the OST ends or when music is switched back
    /// on.
    /// </summary>
    private BGSOUND playBgm;

    void Update()
    {
        // When music is off, the request is not consumed and stays pending until music is enabled
        // again.
        if (GlobalData.isMusic)   // 배경음악 가능
        {
            if (GlobalData.bgSound != BGSOUND.NONE)
            {
                if (GlobalData.bgSound == BGSOUND.OST)
                {
                    GlobalData.isOstPlay = true;
                    PlayOst();
                }
                else
                    PlayBgm((int)GlobalData.bgSound - 1);
            }

        }
        if (GlobalData.isEffect)  // 효과음 가능
        {
            if (GlobalData.effectSound != EFFECTSOUND.NONE)
            {
                PlayEffect((int)GlobalData.effectSound - 1);
            }
        }
    }

    public void PlayBgm(int num)
    {
        if (!GlobalData.isOstPlay)
        {
            bgAudio.Stop();
            bgAudio.clip = bgmClip[num];
            playBgm = GlobalData.bgSound;
            GlobalData.bgSound = BGSOUND.NONE;
            bgAudio.loop = true;
            bgAudio.Play();
        }
        else
        {
            playBgm = GlobalData.bgSound;
            GlobalData.bgSound = BGSOUND.NONE;
        }
    }

    private void PlayOst()
    {
        bgAudio.Stop();
        bgAudio.clip = bgmClip[17];
        GlobalData.bgSound = BGSOUND.NONE;
        bgAudio.loop = false;
        bgAudio.Play();
        // After the clip's length, OstFinished clears the flag and puts playBgm back as a request,
        // so Update restarts it.
        Invoke("OstFinished", bgAudio.clip.length);
    }

    private void OstFinished()
    {
        GlobalData.isOstPlay = false;
        GlobalData.bgSound = playBgm;
    }


    private void StopBgm()
    {
        playBgm = BGSOUND.NONE;
        bgAudio.Stop();
    }

    private void PlayEffect(int num)
    {
        effectAudio.clip = effectClip[num];
        GlobalData.effectSound = EFFECTSOUND.NONE;
        effectAudio.Play();
    }

    public void ClickMusicOn()
    {
        GlobalData.isMusic = true;
        if (playBgm != BGSOUND.NONE)
        {
            bgAudio.clip = bgmClip[(int)playBgm - 1];
            bgAudio.Play();
        }

    }
    public void ClickMusicOff()
    {
        GlobalData.isMusic = false;
        bgAudio.Stop();

    }
}
