using UnityEngine;
using System.Linq;

/// <summary>
/// Puts prizes on the board, keeps the collection of those that fell in, shows each new one and
/// sells them. Types and subtypes are 1-based here and 0-based on CoinBase.
/// </summary>
public class PrizeManager : MonoBehaviour
{
    public static PrizeManager instance;

    // One prefab a CoinBase.PrizeType.
    public GameObject[] Prizes;

    public Transform PrizeDropPosition;

    public PrizeCollectView prizeCollectView;

    public InitPrizeText prizeText;

    public SellPrize sellPrize;

    public int SellCoins = 10;

    // How many of each prize type and subtype are held.
    public int[,] Collection = new int[10, 3];

    void Awake()
    {
        instance = this;
    }

    public void GenerateRandomPrize()
    {
        var gameManager = GameManager.instance;

        if (gameManager.CoinsList.Count(c => c.cointType == CoinBase.CoinType.CoinPrize) >= gameManager.settings.MaxPrizeCount)
        {
            return;
        }

        GenerateTypePrize(Random.Range(1, Collection.GetLength(0) + 1), Random.Range(1, Collection.GetLength(1) + 1), PrizeDropPosition.position, PrizeDropPosition.rotation);
    }

    public void GenerateTypePrize(int type, int subType, Vector3 pos, Quaternion rot)
    {
        var prize = ((GameObject) Instantiate(Prizes[type - 1], pos, rot)).GetComponent<CoinBase>();

        prize.cointType = CoinBase.CoinType.CoinPrize;
        prize.prizeType = (CoinBase.PrizeType) (type - 1);
        prize.prizeSubType = (CoinBase.PrizeSubType) (subType - 1);

        GameManager.instance.AddCoin(prize);
    }

    public void AddPrizeToList(CoinBase coin)
    {
        var type = (int) coin.prizeType + 1;
        var subType = (int) coin.prizeSubType + 1;

        Collection[type - 1, subType - 1]++;

        Debug.Log("Prize collected: " + type + "/" + subType);

        sellPrize.Type = type;
        sellPrize.SubType = subType;

        prizeCollectView.gameObject.SetActive(true);
        prizeCollectView.ViewPrizeTexture(type, coin.gameObject);

        prizeText.SetText();

        if (SoundManager.instance)
        {
            SoundManager.instance.PlayPointSound(SoundManager.SoundType.Sound_Prize, coin.transform.position);
        }
    }

    // Sells one held prize of that type and subtype for SellCoins coins.
    public void SellPrize(int type, int subType)
    {
        if (type < 1 || subType < 1 || Collection[type - 1, subType - 1] == 0)
        {
            return;
        }

        Collection[type - 1, subType - 1]--;

        ScoreManager.instance.SetPartyCoinsCount(SellCoins);

        Debug.Log("Prize sold: " + type + "/" + subType);
    }
}
