using UnityEngine;

/// <summary>
/// A hero button's marks: the highlight of the hero looked at, the mark of the active hero.
/// </summary>
public class UHeroButton : MonoBehaviour
{
    public GameObject highLightOb;
    public GameObject selectedOb;

    public void setHighLight()
    {
        highLightOb.SetActive(true);
    }

    public void setUnHighLight()
    {
        highLightOb.SetActive(false);
    }

    public void setSelected()
    {
        selectedOb.SetActive(true);
    }

    public void setUnSelect()
    {
        selectedOb.SetActive(false);
    }
}
