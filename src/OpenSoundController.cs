/*
 * Queues its configured effect sound each time the object is enabled.
 */
using UnityEngine;

public class OpenSoundController : MonoBehaviour
{

    public EFFECTSOUND openEffect;

    private void OnEnable()
    {
        GlobalData.effectSound = openEffect;
    }

    private void OnDisable()
    {

    }
}
