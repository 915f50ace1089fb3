using UnityEngine;

/// <summary>
/// Plays the game's sounds at a point. Clips holds one clip a SoundType.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    public enum SoundType
    {
        Sound_Regeneration,
        Sound_Coin,
        Sound_Prize,
        Sound_Bell
    }

    public AudioClip[] Clips;

    void Awake()
    {
        instance = this;
    }

    public void PlayPointSound(SoundType type, Vector3 position)
    {
        AudioSource.PlayClipAtPoint(Clips[(int) type], position);
    }

    public float GetPrizeSoundLength()
    {
        return Clips[(int) SoundType.Sound_Prize].length;
    }
}
