using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short message: shown when the panel opens, hidden again 2 s later.
/// </summary>
public class UInstantMessageUI : MonoBehaviour
{
    public static string msg = string.Empty;

    public Text msgTxt;

    void OnEnable()
    {
        _show();
    }

    // A new message while the panel is open replaces the old one for its own 2 s.
    void Update()
    {
        if (msgTxt.text != msg)
            _show();
    }

    void _show()
    {
        msgTxt.text = msg;
        CancelInvoke("_hideMe");
        Invoke("_hideMe", 2f);
    }

    void _hideMe()
    {
        gameObject.SetActive(false);
    }
}
