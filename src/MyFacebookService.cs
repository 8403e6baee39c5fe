using UnityEngine;

/// <summary>
/// Stands in for Facebook analytics: events are only logged.
/// </summary>
public class MyFacebookService : MonoBehaviour
{
    public static MyFacebookService instance = null;

    void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);
    }

    public void logRated()
    {
        Debug.Log("fb event rated");
    }
}
