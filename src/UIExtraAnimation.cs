/*
 * On each spin, counts the mark_for_action marks in every reel's result. With two or more, it
 * lengthens the spin of the later reels, plays a sound when the reel before them stops, and
 * animates matching sprites as their reels stop. When the whole spin stops with more than two
 * marks, all matching sprites animate again.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIExtraAnimation : MonoBehaviour
{
    public EExtraMarkType mark_for_action = EExtraMarkType.bonus;
    public UISlotController slotController;

    private bool canAnimate = false;
    private int marksCount = 0;
	/// <summary>
	/// One entry per matching mark, so a reel holding two marks appears twice.
	/// </summary>
	private List<int> marksOnBarabans = new List<int>();
	private int minBarabanId = 0;
    // Use this for initialization
    void Start()
    {
        UIBaraban.OnBarababanStop += OnBarababanStop;
        UISlotController.OnSpinEvent += OnSpinEvent;
        UISlotController.OnStopEvent += OnStopEvent;
    }
    void OnSpinEvent() 
	{
        canAnimate = false;
        marksCount = 0;
		marksOnBarabans = new List<int>();
        for (int i = 0; i < slotController.barabans.Length; i++) 
		{
            UIBaraban baraban = slotController.barabans[i];

            List<MarkInfo> marks = baraban.GetMarksResult();

            marks.ForEach(delegate(MarkInfo mark)
            {
                if (mark.markType == mark_for_action)
                {
                    marksCount += 1;
					marksOnBarabans.Add(i);
                }
            });
        }

        // can run extra animation if bonus count more or equal to 2
        canAnimate = marksCount >= 2;
		if(canAnimate)
		{
			// Worked examples with 5 reels. Marks on reels [0,2] give 2, and a count of 2 adds 1,
			// so reels 3 and 4 spin longer. Marks on [0,1,3] give the third entry, 3, with nothing
			// added, so reels 3 and 4 spin longer. If the chosen reel is the last reel, nothing
			// extra runs.
			marksOnBarabans.Sort();
			minBarabanId = marksOnBarabans[marksOnBarabans.Count -1];
			if(marksOnBarabans.Count >= 3)
			{ 
				minBarabanId = marksOnBarabans[2];
			}
			if(minBarabanId == slotController.barabans.Length - 1)
			{
				canAnimate = false;
				return;
			}
			minBarabanId += (marksCount == 2 ? 1 : 0);
			for (int i = 0; i < slotController.barabans.Length; i++)
			{
				if(i >= minBarabanId)
					slotController.barabans[i].PrologRotation(2.2f);
			}
		}
    }
    void OnBarababanStop(UIBaraban baraban)
    {
		// The sound starts when the reel just before the first lengthened one stops.
		if (canAnimate && baraban.id == (minBarabanId - 1))
            SoundManager.PlayFX("bonus_rotation", true, 1f, .6f);
		
		if (canAnimate && marksOnBarabans.Contains(baraban.id))
		{
			foreach (UIBarabanSprite sprite in baraban.GetSpritesResult())
			{
				if (sprite.markInfo.markType == mark_for_action)
				{
					sprite.AnimateExtra();
				}
			}
		}
    }
    void OnStopEvent()
    {
        // Strictly more than two marks.
        if (marksCount > 2)
        {
            for (int i = 0; i < slotController.barabans.Length; i++)
            {
                foreach (UIBarabanSprite sprite in slotController.barabans[i].GetSpritesResult())
                {
                    if (sprite.markInfo.markType == mark_for_action)
                    {
                        sprite.AnimateExtra();
                    }
                }
            }
        }
    }
    void OnDestroy()
    {
        UIBaraban.OnBarababanStop -= OnBarababanStop;
        UISlotController.OnSpinEvent -= OnSpinEvent;
        UISlotController.OnStopEvent -= OnStopEvent;
    }
}
