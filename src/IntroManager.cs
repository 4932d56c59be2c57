using UnityEngine;

public class IntroManager : MonoBehaviour {
    public SoundManager soundManager;

    // Use this for initialization
    void Start()
    {
        // The intro music starts only when music is turned on; 9 is the track index passed to
        // SoundManager.
        if (GlobalData.isMusic)
        {
            soundManager.PlayBgm(9);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
