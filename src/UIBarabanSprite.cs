/*
 * A visible place on a reel: it holds the mark it shows and can start a TweenMark on itself.
 */
using UnityEngine;

public class UIBarabanSprite : MonoBehaviour
{
    public MarkInfo markInfo;

    public void AnimateExtra()
    {
        TweenMark.Begin(gameObject, Vector3.one);
    }
}
