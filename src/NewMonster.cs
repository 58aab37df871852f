/*
 * Shows newly met monsters one at a time in a queued popup. AddItem queues a monster and asks the
 * main-scene UI manager to schedule this window. Process takes the next entry, fills the labels,
 * shows the matching model, plays a sound, records the spawn and replays the scale tween. Update
 * waits two real seconds before subscribing OnClicked to the mask click, which then hides the
 * window.
 */
using UnityEngine;

public class NewMonster : OrderlyWindow
{
    public UILabel name;
    public UILabel des;
    public GameObject[] monsters;
    GameObject lastShow;
    TweenScale tween;

    monster currMonster;

    bool canHide;

    float beginTime;
    float minShowTime = 2.0f;

    System.Collections.Generic.List<monster> list = new System.Collections.Generic.List<monster>();

    void Update()
    {
        if (!canHide && gameObject.activeSelf)
        {
            // Real time is used, so the wait is not stretched or shortened by Time.timeScale.
            var currTime = Time.realtimeSinceStartup;
            var deltaTime = currTime - beginTime;
            if (deltaTime >= minShowTime)
            {
                UIManagerForMainScene.Instance.onMaskClickedCall += this.OnClicked;
                canHide = true;
            }
        }
    }

    public override void AddItem(monster item)
    {
        // A monster that is already waiting is not queued a second time.
        if (list.Contains(item))
        {
            return;
        }
        list.Add(item);
        UIManagerForMainScene.Instance.AddWindowToShowList(this, false);
    }

    public override void Process()
    {
        if (list.Count == 0)
        {
            return;
        }

        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        currMonster = list[0];
        list.RemoveAt(0);

        name.text = currMonster.data.name;
        des.text = currMonster.data.des;

        if (lastShow != null)
        {
            lastShow.SetActive(false);
        }
        // Tomato-hero monsters start at slot 0 and other monsters start at slot 11, so Onion1 plus
        // 2 gives index 13.
        int index = -1;
        if (gameManager.Instance._hero == (int)HeroId.TOMATO)
        {
            index = currMonster.type - MonsterType.Tomato1;
        }
        else
        {
            index = currMonster.type - MonsterType.Onion1 + 11;
        }
        monsters[index].SetActive(true);
        lastShow = monsters[index];

        SoundManager.Instance.PlaySoundOverlap(SoundType.game_newmonster, false);

        gameManager.Instance._dataManager.SetMonsterSpawned(currMonster.type);

        if (tween == null)
        {
            tween = GetComponent<TweenScale>();
        }
        tween.value = new Vector3(0.1f, 0.1f, 0.1f);
        tween.ResetToBeginning();
        tween.PlayForward();

        beginTime = Time.realtimeSinceStartup;
        // Drops any handler left from an earlier display, so a click cannot close this one before
        // its two seconds pass.
        UIManagerForMainScene.Instance.onMaskClickedCall -= this.OnClicked;
        canHide = false;
    }

    void Close()
    {
        gameObject.SetActive(false);
    }

    public override void OnClicked()
    {
        if (!canHide)
        {
            return;
        }
        UIManagerForMainScene.Instance.onMaskClickedCall -= this.OnClicked;
        gameObject.SetActive(false);
        canHide = false;
    }
}
