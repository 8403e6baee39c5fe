using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One rewarded rock on the score panel: the rock's art and the amount won.
/// </summary>
public class URewardedBox : MonoBehaviour
{
    public Image rockImg;
    public Text amountTxt;

    public void updateReward(int rockIndex, int amount)
    {
        rockImg.sprite = Resources.Load<Sprite>("rocks/rock" + rockIndex.ToString("D1"));
        amountTxt.text = amount.ToString("D1");
    }
}
