using UnityEngine;
using System;

/// <summary>
/// The board's places that GameManager moves and lays out from.
/// </summary>
[Serializable]
public class TargetObjects
{
    public Transform Plate;
    public Transform FirstLineCoinPosition;
    public Transform SecondLineCoinPosition;
    public Transform FirstPrizePosition;
    public Transform FirstBonusPosition;
}
