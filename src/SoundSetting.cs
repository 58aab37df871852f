/*
 * Keeps the music and sound-effect toggles in step with a DataManager's music and sound flags,
 * where 1 means on and 0 off, and shows one of two help objects depending on the start scene's
 * page index. The DataManager comes from InitData if that runs before Start; otherwise Start picks
 * the slots scene's manager or the game manager by the active scene name. The toggle handlers pass
 * the new value to SoundManager and write the flag back.
 */
using UnityEngine;

public class SoundSetting : MonoBehaviour
{
	public BgMusicType bgMusicType;
	public UIToggle music;
	public UIToggle soundEffect;
    public GameObject _helpSlot;
    public GameObject _helpPush;
	
	private DataManager _dataMgr = null;
	
	
	

    public void InitData(DataManager dataM)
    {
        _dataMgr = dataM;
    }

    void OnEnable()
    {
        // Both help objects must be assigned; otherwise nothing is switched.
        if (_helpPush == null || _helpSlot == null)
        {
            return;
        }
        // Page index 2 shows _helpSlot and hides _helpPush; any other index does the reverse.
        if (UIManagerForStartScene.Instance.stagePageIdx == 2)
        {
            _helpSlot.SetActive(true);
            _helpPush.SetActive(false);
        }
        else
        {
            if (_helpSlot != null)
            {
                _helpSlot.SetActive(false);
            }
            if (_helpPush != null)
            {
                _helpPush.SetActive(true);
            }
        }
    }
	
	void Start()
	{
        if(_dataMgr == null)
        {
            if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == sceneType.slots.ToString())
            {
                _dataMgr = SlotManager.Instance._dataManager;
            }
            else
            {
                _dataMgr = gameManager.Instance._dataManager;
            }
        }
	    // The child named "Sprite" under each toggle must exist, or Find returns null and the
	    // SetActive call throws.
	    music.Set(_dataMgr.music == 1);
	    soundEffect.Set(_dataMgr.sound == 1);
	    music.transform.Find("Sprite").gameObject.SetActive( _dataMgr.music == 1 );
	    soundEffect.transform.Find("Sprite").gameObject.SetActive(  _dataMgr.sound == 1 );


	}

	public void OnMusicValueChanged()
	{
		SoundManager.Instance.IsPlayMusicVolume(music.value);
		// Turning music on restarts bgMusicType looping; turning it off stops that track.
		if(music.value)
		{
			SoundManager.Instance.PlayMusicSound(bgMusicType, true);
			_dataMgr.music = 1;
			music.transform.Find("Sprite").gameObject.SetActive(true);
		}
		else
		{
			SoundManager.Instance.StopMusicSound(bgMusicType);
			_dataMgr.music = 0;
		}
	}
	
	public void OnSoundEffectValueChanged()
	{
		SoundManager.Instance.IsPlayFxVolume(soundEffect.value);
		if(soundEffect.value)
		{
			_dataMgr.sound = 1;
			soundEffect.transform.Find("Sprite").gameObject.SetActive(true);
		}
		else
		{
			_dataMgr.sound = 0;
		}
	}
    
    public void OnLikeUsClicked()
    {
        PlatformInterface.getInstance().ILike();
    }

    public void OnInviteFriendsClicked()
    {
        PlatformInterface.getInstance().fbIniteFriends();
    }
}
