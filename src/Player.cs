/*
 * Keeps the player's coins, experience, level, bet lines, free spins and bonus times in memory,
 * starting at 1000 coins, level 1 and one bet line. UISlotController spends and pays coins and
 * raises experience through it. Level and free-spin changes are announced through static events,
 * so their listeners hear from any Player instance.
 */
using UnityEngine;

public class Player
{
    public delegate void EventInt(int value);
    public delegate void Event();
    public static event EventInt onLevelUpdated;
    public static event EventInt onFreeSpinCountChanged;
    public static event Event onBoostChanged;

    private float monets = 1000f;
    private float experience = 0f;
    private int level = 1;
    private int last_bet_lines = 1;
    private int free_spins_count = 0;
    private int boost_counter = 0;
    /// <summary>
    /// Both times start at DateTime's default, which is earlier than any Now, so the bonus reads as
    /// reached and double bonuses as expired until they are set.
    /// </summary>
    private System.DateTime next_bonus_time;
    private System.DateTime double_bonuses_time;

    public float get_monets()
    {
        return monets;
    }
    public void update_monets(float delta)
    {
        monets += delta;
    }
    public int get_level()
    {
        return level;
    }
    // the level grows with the coins bet, each level wanting more than the last; a new level opens more lines, and all of them are bet
    public void update_experience(float bet)
    {
        experience += bet;
        // Level is 1 + floor(sqrt(experience / 50)): 50 experience gives level 2, 200 gives 3 and
        // 450 gives 4. Level 2 opens min(9, 2 + 2) = 4 lines.
        int new_level = 1 + (int)System.Math.Sqrt(experience / GameData.level_experience);
        // Only a rise counts, and a jump over several levels raises one event carrying the final
        // level.
        if (new_level > level)
        {
            level = new_level;
            last_bet_lines = GameData.max_lines(level);
            if (onLevelUpdated != null)
            {
                onLevelUpdated(level);
            }
        }
    }
    public int get_last_bet_lines()
    {
        return last_bet_lines;
    }
    public void set_last_bet_lines(int lines)
    {
        last_bet_lines = lines;
    }
    public int get_free_spins_count()
    {
        return free_spins_count;
    }
    public void update_free_spins(int delta)
    {
        // Fires on every change, both the spend of one free spin and an award, and passes the new
        // count.
        free_spins_count += delta;
        if (onFreeSpinCountChanged != null)
        {
            onFreeSpinCountChanged(free_spins_count);
        }
    }
    public int get_boost_counter()
    {
        return boost_counter;
    }
    public System.DateTime get_next_bonus_time()
    {
        return next_bonus_time;
    }
    public void reset_next_bonus_time()
    {
        next_bonus_time = System.DateTime.Now.AddSeconds(GameData.bonus_interval);
    }
    public float get_bonus_coins()
    {
        return GameData.bonus_coins;
    }
    public bool get_if_double_bonuses_expire()
    {
        return double_bonuses_time <= System.DateTime.Now;
    }
}
