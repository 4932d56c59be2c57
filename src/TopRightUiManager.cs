using UnityEngine;

/// <summary>
/// Shows a one-shot bag animation and hides it once it finishes.
/// </summary>
public class TopRightUiManager : MonoBehaviour
{
    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = transform.GetChild(2).GetChild(0).GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // normalizedTime reaches 1 at the end of one full play, which hides the object.
        if (transform.GetChild(2).GetChild(0).gameObject.activeSelf)
        {
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
            {
                transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reactivates the animated object and starts its animation again. Update hides it afterwards.
    /// </summary>
    public void ShowBagAnimation()
    {
        transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
        anim.Play(0);
    }
}
