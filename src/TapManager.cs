using UnityEngine;
using System.Collections;

/// <summary>
/// A tap in the tap zone spends one coin and drops a coin above that point. The bar takes one tap,
/// then waits for the plate's next return (EnableBar).
/// </summary>
public class TapManager : MonoBehaviour
{
    public UIPanel TapZone;

    // The middle of the drop line; a tap's place across the zone is its place across DropWidth.
    public Transform DropPosition;

    public float DropWidth = 7f;

    private bool barEnabled = true;

    private CoinManager coinManager;

    void Start()
    {
        coinManager = FindObjectOfType(typeof(CoinManager)) as CoinManager;
    }

    void Update()
    {
        var gameManager = GameManager.instance;

        if (!Input.GetMouseButtonDown(0) || !barEnabled || gameManager.gameMode != GameManager.GameMode.Playing || !TapZone.ClickIsContains(Input.mousePosition))
        {
            return;
        }

        if (!ScoreManager.instance.UseCoin())
        {
            gameManager.ShopAlertView();

            return;
        }

        var across = (Input.mousePosition.x - TapZone.RectElement.x) / TapZone.RectElement.width - 0.5f;

        var pos = DropPosition.position + new Vector3(across * DropWidth, 0, 0);

        gameManager.AddCoin(coinManager.CreateCoin((int) CoinBase.CoinType.NormalCoin, 0, 0, pos, new Quaternion(0.7f, 0, 0, -0.7f)));

        barEnabled = false;

        gameManager.SetZeroWait();

        gameManager.SetTapZoneState(false);
    }

    public IEnumerator EnableBar()
    {
        yield return null;

        barEnabled = true;
    }
}
