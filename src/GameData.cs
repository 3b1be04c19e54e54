using UnityEngine;

public class GameData
{
    public const float bet_per_line = 10f;
    public const float level_experience = 50f;
    public const float bonus_coins = 100f;
    public const double bonus_interval = 10;
    public const int free_spins = 5;
    public const float spin_time = 1f;
    public const float baraban_delay = 0.3f;
    public const float can_stop_time = 0.5f;
    public static float[] wheel_prizes = { 200f, 500f, 1000f, 2000f };

    // pay: coins per bet line for three in a row from the left, once more for each mark beyond three
    public static MarkInfo[] marks =
    {
        new MarkInfo("cherry", 2f), new MarkInfo("lemon", 4f), new MarkInfo("bell", 10f), new MarkInfo("bar", 25f),
        new MarkInfo("seven", 100f), new MarkInfo("bonus", 0f, EExtraMarkType.bonus)
    };
    // a reel's strip: each place holds the index of a mark, so the more places a mark has, the more often it falls
    public static int[] reel = { 0, 0, 0, 0, 0, 1, 1, 1, 1, 2, 2, 2, 3, 3, 4, 5 };

    // the row each line takes on each reel
    public static int[][] lines =
    {
        new int[] { 1, 1, 1, 1, 1 }, new int[] { 0, 0, 0, 0, 0 }, new int[] { 2, 2, 2, 2, 2 },
        new int[] { 0, 1, 2, 1, 0 }, new int[] { 2, 1, 0, 1, 2 }, new int[] { 0, 0, 1, 2, 2 },
        new int[] { 2, 2, 1, 0, 0 }, new int[] { 1, 0, 0, 0, 1 }, new int[] { 1, 2, 2, 2, 1 }
    };

    public static int max_lines(int level)
    {
        return System.Math.Min(lines.Length, level + 2);
    }
}
