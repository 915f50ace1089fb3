using UnityEngine;

/// <summary>
/// The spin wheel: Start spins it, Stop stops it on a random sector, gives that sector's coins and
/// closes the wheel's view.
/// </summary>
public class SpinWeelManager : MonoBehaviour
{
    public static SpinWeelManager instance;

    public GameObject WheelView;

    // Coins a sector, around the wheel.
    public int[] Sectors = { 5, 10, 20, 50, 5, 10, 20, 100 };

    public float Speed = 720f;

    private bool spinning;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (spinning)
        {
            transform.Rotate(0, 0, Speed * Time.deltaTime);
        }
    }

    public void SetState(WeelButton.Init state)
    {
        if (state == WeelButton.Init.Start)
        {
            spinning = true;

            return;
        }

        if (!spinning)
        {
            return;
        }

        spinning = false;

        var sector = Random.Range(0, Sectors.Length);

        transform.rotation = Quaternion.Euler(0, 0, sector * 360f / Sectors.Length);

        Debug.Log("Spin wheel: " + Sectors[sector] + " coins");

        ScoreManager.instance.SetPartyCoinsCount(Sectors[sector]);

        WheelView.SetActive(false);
    }
}
