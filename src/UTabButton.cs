using UnityEngine;

/// <summary>
/// A tab button's mark, shown while its tab is open.
/// </summary>
public class UTabButton : MonoBehaviour
{
    public GameObject selectedOb;

    public void setSelected()
    {
        selectedOb.SetActive(true);
    }

    public void setUnselect()
    {
        selectedOb.SetActive(false);
    }
}
