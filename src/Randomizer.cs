using UnityEngine;

/// <summary>
/// The board's bonus generator: every Settings.GenerateTimeInteral seconds it asks CoinManager for a
/// random bonus.
/// </summary>
public class Randomizer : MonoBehaviour
{
    void Start()
    {
        Invoke("Generate", GameManager.instance.settings.GenerateTimeInteral);
    }

    void Generate()
    {
        var coinManager = FindObjectOfType(typeof(CoinManager)) as CoinManager;

        coinManager.GenerateRandomBonus();

        Invoke("Generate", GameManager.instance.settings.GenerateTimeInteral);
    }
}
