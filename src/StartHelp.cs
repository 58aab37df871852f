/*
 * Help pager. All page icons are hidden at start; each time UICenterOnChild centers a page, the
 * page number is read from the last character of the centered object's name, the matching icon is
 * lit, and a slide sound plays when the page changes.
 */
using UnityEngine;

public class StartHelp : MonoBehaviour {

    public UICenterOnChild grid;

    public UISprite[] pageIcon;

    int currPageIdx = 0;

    UISprite lastPageIcon = null;

    void Start()
    {
        grid.onCenter += onDragFinished;

        foreach (UISprite sp in pageIcon)
        {
            sp.enabled = false;
        }

        lastPageIcon = null;
        
    }

    private void onDragFinished(GameObject obj)
    {
        string curPageName = grid.centeredObject.name;
        // Example: "page3" gives 3 - 1 = 2, so pageIcon[2] is lit. This supports single-digit
        // suffixes only; a non-digit suffix makes int.Parse throw.
        var idx = int.Parse(curPageName.Substring(curPageName.Length - 1, 1)) - 1;
        if (currPageIdx != idx)
        {
            SoundManager.Instance.PlaySoundOverlap(SoundType.sys_slide);
            currPageIdx = idx;
        }

        // Only the previously lit icon is turned off, so one icon stays lit at a time.
        if (lastPageIcon != null)
        {
            lastPageIcon.enabled = false;
        }

        lastPageIcon = pageIcon[idx];
        lastPageIcon.enabled = true;


    }

}
