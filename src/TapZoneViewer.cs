using UnityEngine;

/// <summary>
/// The tap-zone hint. IsTouch is true while the player plays and the hint is hidden; GameManager shows
/// the hint after WaitTouchTime without a tap, and the next tap hides it.
/// </summary>
public class TapZoneViewer : MonoBehaviour
{
    public GameObject Hint;

    public bool IsTouch { get; private set; } = true;

    public void SetTouch(bool showHint)
    {
        Hint.SetActive(showHint);

        IsTouch = !showHint;
    }
}
