/*
 * A guide step that TeachManager shows either through UIManagerForMainScene's window queue or by
 * calling Process directly. Process resolves targetName to a public GameObject field of
 * TeachManager by reflection and shows it, records the start time, activates this object and
 * raises BeginEvent. OnClicked raises EndEvent and then hides the target and this object; the
 * EndEvent handler in TeachManager destroys the instance.
 */
using UnityEngine;

public class TeachGuide : OrderlyWindow
{
    public delegate void EventHandler(TeachGuide sender);

    public event EventHandler BeginEvent;

    public event EventHandler EndEvent;

    public TeachType_Guide type;

    bool canHide = false;

    float beginTime;

    public bool bOrderly;

    public string targetName;

    GameObject target;

    float minShowTime = 1f;

    void Update()
    {
        if (canHide == false)
        {
            if (gameObject.activeSelf)
            {
                // Uses real time, so Time.timeScale does not affect the timer.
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
            // targetName must name a public instance field of TeachManager holding a GameObject;
            // if it does not, GetField returns null and the next line throws.
            var info = thisType.GetField(targetName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            target = (GameObject)info.GetValue(TeachManager.Instance);
            if (target != null)
            {
                target.SetActive(true);
            }
        }

        beginTime = Time.realtimeSinceStartup;
        gameObject.SetActive(true);
        if (BeginEvent != null)
        {
            BeginEvent(this);
        }
    }

    public override void OnClicked()
    {
        if (EndEvent != null)
        {
            EndEvent(this);
        }
        if (target != null)
        {
            target.SetActive(false);
        }
        gameObject.SetActive(false);
    }
}
