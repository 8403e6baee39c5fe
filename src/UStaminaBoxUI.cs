/*
 * Shows stamina as left over max, such as "3/5". With a rewarded video ready, the refill button
 * starts it, then refills stamina to maxStamina, saves and redraws; otherwise it shows a message.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stamina box: shows the stamina left and refills it after a rewarded video.
/// </summary>
public class UStaminaBoxUI : MonoBehaviour
{
    public static UStaminaBoxUI instance = null;

    public Text staminaTxt;

    void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);
    }

    void Start()
    {
        _updateUI();
    }

    void _updateUI()
    {
        // D1 keeps at least one digit, so empty stamina reads "0/5".
        staminaTxt.text = Config.getStamina().ToString("D1") + "/" + Config.maxStamina.ToString("D1");
    }

    public void ClickRefillStamina()
    {
        if (AdsManager.isVideoReady())
        {
            AdsManager.showRewardVideoAds();
            Config.refillStamina();
            _updateUI();
        }
        else
        {
            UpgradeCanvasHandler.instance.showInstantMessage("Rewarded Video Ads is not available!");
        }
    }
}
