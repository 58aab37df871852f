/*
 * When the object has no Animation yet, adds one, plays the Button clip loaded from Resources and
 * attaches a UIPlayAnimation aimed at it. Objects that already have an Animation are left
 * untouched.
 */
using UnityEngine;

public class PlayAnimation : MonoBehaviour
{
    void Awake()
    {
        if (gameObject.GetComponent<Animation>() != null)
        {
            return;
        }
        Animation anim = gameObject.AddComponent<Animation>();
        AnimationClip animclip = Instantiate(Resources.Load("Anim/Button")) as AnimationClip;
        if (anim != null && animclip != null)
        {
            anim.AddClip(animclip, "Button");
            anim.Play("Button");
            UIPlayAnimation uiPlayAnim = gameObject.AddComponent<UIPlayAnimation>();
            uiPlayAnim.target = anim;
        }
    }
}
