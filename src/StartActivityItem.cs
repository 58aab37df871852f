/*
 * One entry in the activity list. OnClicked raises ButtonClickedEnvet with itself as the sender,
 * SetEffectVisiable switches the effect, and on disable every type except DailySign clears its
 * badge.
 */
using UnityEngine;

public class StartActivityItem : MonoBehaviour
{
    public delegate void ButtonClickedHandler(StartActivityItem sender);
    public event ButtonClickedHandler ButtonClickedEnvet;

    public StartActivityType itemType;

    public GameObject newMsg;

    public GameObject effect;

    void OnDisable()
    {
        // The DailySign badge survives disabling, so it stays until a sign clears it.
        if (itemType != StartActivityType.DailySign)
        {
            newMsg.SetActive(false);
        }
    }

    public void SetEffectVisiable(bool bVisiable)
    {
        // The StartActiveEffectShow component is disabled too, because its Update would otherwise
        // switch the effect back on.
        GetComponent<StartActiveEffectShow>().enabled = bVisiable;
        effect.SetActive(bVisiable);
    }

    public void OnClicked()
    {
        if (ButtonClickedEnvet != null)
        {
            ButtonClickedEnvet(this);
        }
    }
}
