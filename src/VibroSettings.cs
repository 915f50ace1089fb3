/// <summary>
/// The board shake's offsets, one row of x, y, z a step: Settings.VibroCount rows, and 10 rows of
/// larger ones for a giant coin. The rows swing to and fro.
/// </summary>
public class VibroSettings
{
    public float[][] vibroOffset = Rows(GameManager.instance.settings.VibroCount, 1f);

    public float[][] vibroOffsetGiant = Rows(10, 2f);

    private static float[][] Rows(int count, float size)
    {
        var rows = new float[count][];

        for (var i = 0; i < count; i++)
        {
            rows[i] = new[] { i % 2 == 0 ? size : -size, i % 4 < 2 ? size / 2 : -size / 2, 0f };
        }

        return rows;
    }
}
