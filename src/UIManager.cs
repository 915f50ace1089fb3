using UnityEngine;

/// <summary>
/// On the UI camera.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager instance;

    void Awake()
    {
        instance = this;
    }
}
