/*
 * Polls once a second until a reward video is ready, showing the seconds waited on both labels
 * with the button disabled. Once the video is ready, it shows it and schedules the 200-coin
 * reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeVideoBox : MonoBehaviour {

	int _watingNumber;

	public Text labelTxt0;
	public Text labelTxt1;

	public Button clickButton;

	public void ClickFreeVideo()

	{

		if (AdsManager.isVideoReady())
		{
			labelTxt0.text = labelTxt1.text = "WATCH";
			
			clickButton.interactable = true;
			
			_watingNumber = 0;
			
			AdsManager.showRewardVideoAds();
			FreeCoinEventHandler.instance.delayReward200Coins();
		}
		else
		{
			_watingNumber++;
			labelTxt0.text = labelTxt1.text = _watingNumber.ToString()+ " s";
			
			clickButton.interactable = false;
			
			Invoke ("ClickFreeVideo", 1f);
		}
		
		
	}
}
