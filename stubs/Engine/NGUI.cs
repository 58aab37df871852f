// Stand-in for the NGUI widgets the game's scripts use (UILabel, UISprite, UITexture, UIToggle,
// UISlider, UIGrid, UICenterOnChild, UIScrollView, UIButton, UIEventListener, UIPlayAnimation,
// TweenScale, TweenPosition): they keep their state and raise their callbacks; nothing is drawn.
// src/UIViewport.cs is NGUI's own script and is not defined here.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIProgressBar : MonoBehaviour
{
    public float value;
}

public class UISlider : UIProgressBar { }

public class UIToggle : MonoBehaviour
{
    public bool value;
    public void Set(bool state) { value = state; }
}

public class UIButton : MonoBehaviour
{
    public Color defaultColor = Color.white;
    public bool isEnabled = true;
}

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 100f;

    /// <summary>Lays the active children out in one column, without gaps.</summary>
    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf) child.localPosition = new Vector3(0, -cellHeight * i++, 0);
    }
}

public class UIScrollView : MonoBehaviour
{
    public void MoveRelative(Vector3 relative) { transform.localPosition = transform.localPosition + relative; }
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);
    public OnCenterCallback onCenter;

    public GameObject centeredObject { get; private set; }

    void Start() { Recenter(); }

    /// <summary>Centres on the active child nearest the middle of the screen (x = 0).</summary>
    public void Recenter()
    {
        Transform nearest = null;
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf && (nearest == null || System.Math.Abs(child.position.x) < System.Math.Abs(nearest.position.x)))
                nearest = child;
        if (nearest != null) CenterOn(nearest);
    }

    /// <summary>What a swipe ends in: the scroll view moves the child to the middle.</summary>
    public void CenterOn(Transform target)
    {
        UIScrollView view = transform.parent != null ? transform.parent.GetComponent<UIScrollView>() : null;
        if (view != null) view.MoveRelative(new Vector3(-target.position.x, 0));
        centeredObject = target.gameObject;
        if (onCenter != null) onCenter(target.gameObject);
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}

public class UIPlayAnimation : MonoBehaviour
{
    public Animation target;
}

public class UITweener : MonoBehaviour
{
    public float duration = 0.3f;
    float factor;

    protected virtual void OnUpdate(float f) { }

    public void ResetToBeginning()
    {
        factor = 0;
        OnUpdate(0);
    }

    public void PlayForward() { enabled = true; }

    void Update()
    {
        factor = System.Math.Min(1f, factor + Time.deltaTime / duration);
        OnUpdate(factor);
        if (factor >= 1f) enabled = false;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;
    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
    protected override void OnUpdate(float f) { value = from + (to - from) * f; }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
    protected override void OnUpdate(float f) { value = from + (to - from) * f; }
}
