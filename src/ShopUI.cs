using UnityEngine;

/// <summary>
/// The shop panel: it opens on the tab priorityTabIndex names.
/// </summary>
public class ShopUI : MonoBehaviour
{
    public static int priorityTabIndex = 0;

    public GameObject[] tabs;

    void OnEnable()
    {
        for (int i = 0; i < tabs.Length; i++)
        {
            tabs[i].SetActive(i == priorityTabIndex);
        }
    }
}
