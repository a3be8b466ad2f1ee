/*
 * Lets other code switch off this object's Animator and legacy Animation, or destroy the object
 * after 0.15 seconds.
 */
using UnityEngine;

public class DisableAnimator : MonoBehaviour {

    private Animator animator;
    private Animation animationA;
    // Use this for initialization
    void Start () {
	    animator = GetComponent<Animator>();
        animationA = gameObject.GetComponent<Animation>();
    }
	
    public void disableAnimator()
    {
        if (animator != null)
        {
            animator.enabled = false;
        }
        // Checks a fresh lookup but disables the component cached in Start, so Start must run
        // first.
        if (GetComponent<Animation>() != null)
        {
             animationA.enabled = false;
        }
    }

    public void Suicide()
    {
        Destroy(gameObject, 0.15f);
    }

}
