using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message panel: an info box whose button closes it, or a rate-us box whose button rates.
/// The panel stays hidden until a message is shown.
/// </summary>
public class MessageBox : MonoBehaviour
{
    public static MessageBox instance = null;

    public GameObject messageBoxOb;
    public Text messageTxt;
    public Text buttonTxt;

    bool _isRateBox;

    void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);
    }

    void Start()
    {
        messageBoxOb.SetActive(false);
    }

    public void showInfoBox(string msg, string buttonText)
    {
        _isRateBox = false;
        messageTxt.text = msg;
        buttonTxt.text = buttonText;
        messageBoxOb.SetActive(true);
    }

    public void showRateUsBox(string msg)
    {
        _isRateBox = true;
        messageTxt.text = msg;
        buttonTxt.text = Lang.instance.getText("rate");
        messageBoxOb.SetActive(true);
    }

    // The box's button: rates on a rate-us box (which then shows its thanks), else closes.
    public void ClickButton()
    {
        if (_isRateBox)
            FreeCoinEventHandler.instance.ClickRate();
        else
            ClickOK();
    }

    public void ClickOK()
    {
        messageBoxOb.SetActive(false);
    }
}
