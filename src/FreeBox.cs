using UnityEngine;
using UnityEngine.UI;
using System;
using Facebook.Unity;
using DG.Tweening;

/// <summary>
/// One free-coin task per instance. Completion is stored as 1 under freeKeyString.
/// </summary>
public class FreeBox : MonoBehaviour
{
public string freeKeyString;
public Button freeClickButton;


	void Start ()
	{
	 	_updateUI();
		
	}

	void _updateUI()
	{
		// The share task resets 48 hours (172800 s) after the last share, so it can be earned
		// again.
		if (freeKeyString == "is_shared_facebook" && (Config.getCurrentTimeStamp() - Config.lastSharedTimeStamp) > (48*60*60))
		{
			setUncompleted();
		}
		// A completed task leaves its button disabled.
		if (isSet())
		{
			freeClickButton.interactable = false;
		}
		else
		{
			freeClickButton.interactable = true;
		}
	}

	//method to call when player complete the free event
	void setCompleted()
	{
		SecurePlayerPrefs.SetInt(freeKeyString, 1);
	}

	//method to call when need to uncomplete the free event
	void setUncompleted()
	{
		SecurePlayerPrefs.SetInt(freeKeyString, 0);
	}
	
	//method to check if the event is completed or not yet
	bool isSet()
	{
		return (SecurePlayerPrefs.GetInt(freeKeyString, 0) == 1);
	}

	//method to call when player request to share to facebook
	public void ClickFacebookShare()
	{
		FB.ShareLink(new Uri (Config.rateWebURL), string.Empty, string.Empty, null, _shareCallback);

	
			}

	//callback when player share to facebook
	void _shareCallback(IShareResult result)
	{
		// A cancel or an error grants nothing. Any other result rewards, with or without a PostId.
		if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
		{
		}
		else if (!String.IsNullOrEmpty(result.PostId))
		{
			FreeCoinEventHandler.instance.delayReward500Coins();
			setCompleted();
            // This timestamp feeds the 48-hour reset check in _updateUI.
            Config.lastSharedTimeStamp = Config.getCurrentTimeStamp();
			_updateUI();
		} 
		else
		{
			FreeCoinEventHandler.instance.delayReward500Coins();
			setCompleted();
            	Config.lastSharedTimeStamp = Config.getCurrentTimeStamp();
			_updateUI();
		}
	}

	//method to call when player request to like facebook page
	public void ClickLikeFacebookPage()
	{
		// The reward is given as soon as the page opens. No completion is confirmed.
		Application.OpenURL(Config.facebookPageURL);
		FreeCoinEventHandler.instance.delayReward500Coins();
		setCompleted();
		_updateUI();		
	}

	//method to call when player request to follow GooglePlus
	public void ClickFollowGooglePlus()
	{
		Application.OpenURL(Config.googlePlusURL);
		FreeCoinEventHandler.instance.delayReward500Coins();
		setCompleted();
		_updateUI();
	}

	//method to call when player request to rate
	public void ClickRate()
	{
		// Rating here gives no coins and does not mark the task completed.
		if (Config.isIOS())
			Application.OpenURL(Config.rateiOSURL);
		else if (Config.isAndroid())
			Application.OpenURL(Config.rateAndroidURL);
		else
			Application.OpenURL(Config.rateWebURL);
        
        FreeCoinEventHandler.instance.delayThankyou();
        MyFacebookService.instance.logRated();
	}
}
