/*
 * A tutorial view with a minimum display time. Process resolves targetName to a public GameObject
 * field of TeachManager by reflection, shows it, activates this object, starts the timer and
 * raises BeginEvent. Update sets canHide once minShowTime real seconds have passed, and OnClicked
 * ignores clicks until then. Once clickable, a click hides the target and this object and raises
 * EndEvent, whose handler in TeachManager destroys the instance.
 */
using System;
using UnityEngine;
using System.Reflection;

public class TeachView : OrderlyWindow 
{ 
    public delegate void EventHandler(TeachView sender);

    public event EventHandler BeginEvent;

    public event EventHandler EndEvent;

    public TeachType_View type;

    bool canHide = false;

    float beginTime;

    public string targetName;

    GameObject target;

    float minShowTime = 1f;

    /// <summary>
    /// Set by TeachManager in BeginViewTeach after the timer has started; Update reads minShowTime
    /// every frame, so the new value still applies.
    /// </summary>
    public float ShowTime
    {
        set
        {
            minShowTime = value;
        }
    }

    void Update()
    {
        if (canHide == false)
        {
            if (gameObject.activeSelf)
            {
                // Real time, so the timer is not affected by Time.timeScale.
                float timeDif = Time.realtimeSinceStartup - beginTime;
                if (timeDif >= this.minShowTime)
                {
                    canHide = true;
                }
            }
        }
    }

    public override void Process()
    {
        //导航点
        if (targetName != string.Empty)
        {      
            System.Type thisType = TeachManager.Instance.GetType();         
            var info = thisType.GetField(targetName, BindingFlags.Public | BindingFlags.Instance);      
            target = (GameObject)info.GetValue(TeachManager.Instance);
            if (target != null)
            {
                target.SetActive(true);
            }
        }

        gameObject.SetActive(true);
        beginTime = Time.realtimeSinceStartup;
        // Reset so that each Process call starts a new waiting period.
        canHide = false;

        if (BeginEvent != null)
        {
            BeginEvent(this);
        }
    }

    public override void OnClicked()
    {
        // Example: Process at t = 10 with minShowTime 1 ignores a click at 10.5 and accepts one at
        // 11.0.
        if (canHide == false)
        {
            return;
        }

        if (target != null)
        {
            target.SetActive(false);
        }
        gameObject.SetActive(false);
        if (EndEvent != null)
        {
            EndEvent(this);
        }
    }

    public void SetTargetOffset(Vector2 offset)
    {
        // Moves the child "targetPanel" to the offset's x; if no such child exists, nothing
        // happens.
        var box = transform.Find("targetPanel");
        if(box != null)
            box.SetPositionX(offset.x);
    }

}
