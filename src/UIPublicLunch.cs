/*
 * Destroys its own GameObject when AnimDone is called; Start and LoadLogin do nothing.
 */
using UnityEngine;

public class UIPublicLunch : MonoBehaviour
{
    void Start ()
    {
    }

    public void LoadLogin()
    {
    }

    public void AnimDone()
    {
        if (this.gameObject != null)
            GameObject.Destroy(this.gameObject);
    }
        
}
