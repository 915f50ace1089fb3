// Stand-in for the Tapjoy offer-wall plug-in's sample behaviour, written for this project: it prints
// what it was asked and shows no offers.
using UnityEngine;

public class TapjoySample : MonoBehaviour
{
    public static TapjoySample instance;

    void Awake() { instance = this; }

    public void ShowPromotion() { Debug.Log("Tapjoy: ShowPromotion"); }
}
