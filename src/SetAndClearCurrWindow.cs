/*
 * Registers this object as the current window while it is enabled and clears it when disabled. It
 * prefers the main-scene UI manager and falls back to the general UIManager only when the
 * main-scene one does not exist.
 */
using UnityEngine;

public class SetAndClearCurrWindow : MonoBehaviour
{
    void OnEnable()
    {
        if (UIManagerForMainScene.Instance != null)
        {
            UIManagerForMainScene.Instance.SetCurrWindow(this.gameObject);
        }
        else if (UIManager.Instance != null)
        {
            UIManager.Instance.SetCurrWindow(this.gameObject);
        }
    }

    void OnDisable()
    {
        if (UIManagerForMainScene.Instance != null)
        {
            UIManagerForMainScene.Instance.ClearCurrWindow(this.gameObject);
        }
        else if (UIManager.Instance != null)
        {
            UIManager.Instance.ClearCurrWindow(this.gameObject);
        }
    }
}
