/*
 * A click shows the bonus with a prize drawn evenly from the four wheel prizes; ColiderEnable
 * switches whether it can be clicked at all.
 */
using UnityEngine;

public class WheelOfFortuneButton : MonoBehaviour
{
    public bool ColiderEnable
    {
        set { GetComponent<Collider>().enabled = value; }
    }

    void OnClick()
    {
        BonusByTimerButton.instance.showBonus(true, GameData.wheel_prizes[Random.Range(0, GameData.wheel_prizes.Length)]);
    }
}
