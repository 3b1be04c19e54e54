/*
 * Slides the free-spin panel to y = 50 while the player has free spins and back to the origin when
 * there are none. It refreshes the label on every count change and once in Start.
 */
using UnityEngine;

public class UIFreeSpinManager : MonoBehaviour
{
    public Transform panelFreeSpin;
    public UILabel labelFreeSpins;
    bool is_visible = false;
    // Use this for initialization
    void Awake()
    {
        Player.onFreeSpinCountChanged += OnFreeSpinsCountChanged;
    }
    void Start()
    {
        // Start shows the current count, because the event fires only on later changes.
        OnFreeSpinsCountChanged(World.player.get_free_spins_count());
    }

    void OnFreeSpinsCountChanged(int count)
    {
        Show(count > 0);
        labelFreeSpins.text = "FREE SPINS \nX" + count.ToString();
    }
    void Show(bool show)
    {
        is_visible = show;
        TweenPosition.Begin(panelFreeSpin.gameObject, 0.5f, show ? new Vector3(0f, 50f) : Vector3.zero);
    }
    void OnDestroy()
    {
        Player.onFreeSpinCountChanged -= OnFreeSpinsCountChanged;
    }
}
