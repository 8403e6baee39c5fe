using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Texts of the chosen language ("lang_code", Vietnamese by default). A key with no word reads as
/// itself.
/// </summary>
public class Lang : MonoBehaviour {
    public static Lang instance = null;
    LangStore _store;

    void Awake() {
        if (instance == null) {
            instance = this;
        }
        else if (instance != this) {
            Destroy(gameObject);
        }
        if (getLangCode() == "vi") {
            _store = new LangVi();
            _store.initLang();
        }
    }

    public string getLangCode() {
        return PlayerPrefs.GetString("lang_code", "vi");
    }

    public string getText(string key) {
        string word;
        if (_store != null && _store.words.TryGetValue(key, out word)) {
            return word;
        }
        return key;
    }

    // Western digits to Arabic-Indic digits.
    public string fixNumber(string s) {
        StringBuilder sb = new StringBuilder();
        foreach (char c in s) {
            sb.Append(c >= '0' && c <= '9' ? (char)('\u0660' + (c - '0')) : c);
        }
        return sb.ToString();
    }

    public void fixTextArabic(Text txt, int num) {
        txt.text = fixNumber(num.ToString());
    }
}
