/*
 * Shows and edits the number of bet lines as "current/max", where max comes from
 * GameData.max_lines for the player's level. player_level remembers the level last shown, so when
 * the level rises the line count is set to the new maximum once. The buttons step the count with
 * wraparound or jump straight to 1 or to max.
 */
using UnityEngine;

public class LinesCountManager : MonoBehaviour
{
    public UILabel labelLinesCount;

    /// <summary>
    /// Starts at 1, so a player already above level 1 gets their lines set to max on the first
    /// refresh.
    /// </summary>
    private int player_level = 1;

    // Use this for initialization
    void Start()
    {
        SetLinesCountContent();
        Player.onLevelUpdated += OnLevelUp;
    }
    void OnLevelUp(int level)
    {
        SetLinesCountContent();
    }
    void SetLinesCountContent()
    {
        int maxlines = GameData.max_lines(World.player.get_level());
        // On a level rise, for example from 3 to 4 with a max of 25, the stored line count becomes
        // 25 and that is what is shown.
        if (player_level < World.player.get_level())
        {
            World.player.set_last_bet_lines(maxlines);
        }
        int lastlines = World.player.get_last_bet_lines();
        if (labelLinesCount != null)
        {
            labelLinesCount.text = ((player_level < World.player.get_level()) ? maxlines : lastlines).ToString() + "/" + maxlines.ToString();
        }
        // Updated last, so the level comparisons above still see the previous level.
        player_level = World.player.get_level();
    }
    public void on_button_lines()
    {
        int lines = World.player.get_last_bet_lines();
        lines += 1;

        if (lines > GameData.max_lines(World.player.get_level()))
        {
            lines = 1;
        }

        World.player.set_last_bet_lines(lines);
        SetLinesCountContent();
    }
    public void on_button_lines_minus()
    {
        int lines = World.player.get_last_bet_lines();
        lines -= 1;

        // Wraps below 1 to the current max.
        if (lines < 1)
        {
            lines = GameData.max_lines(World.player.get_level());
        }

        World.player.set_last_bet_lines(lines);
        SetLinesCountContent();
    }
    public void on_button_lines_max()
    {
        int lines = GameData.max_lines(World.player.get_level());
        World.player.set_last_bet_lines(lines);
        SetLinesCountContent();
    }
    public void on_button_lines_min()
    {
        int lines = 1;
        World.player.set_last_bet_lines(lines);
        SetLinesCountContent();
    }
	
    void OnDestroy()
    {
        Player.onLevelUpdated -= OnLevelUp;
    }
}
