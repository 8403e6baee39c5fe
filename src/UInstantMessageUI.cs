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
        msgTxt.text = msg;
        Invoke("_hideMe", 2f);
    }

    void _hideMe()
    {
        gameObject.SetActive(false);
    }
}
