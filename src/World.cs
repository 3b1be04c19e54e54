/*
 * Holds the single shared Player and stores true/false settings in PlayerPrefs as 1 or 0; a key
 * that was never set reads false.
 */
using UnityEngine;

public class World
{
    public static Player player = new Player();

    public static bool GetBool(string key)
    {
        return PlayerPrefs.GetInt(key, 0) == 1;
    }
    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
