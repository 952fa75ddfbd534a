/*
 * On spawn, shrinks the map to 98% over 0.25 seconds and tints the background blue when daytime is
 * 3.
 */
using DG.Tweening;
using UnityEngine;

public class MapScaleUp : MonoBehaviour
{
    public SpriteRenderer bg;
    private void Start()
    {
        transform.DOScale(new Vector3(0.98f, 0.98f, 0.98f), 0.25f);
        if (CPVars.Instance.daytime == 3)
        {
            bg.color = new Color32(68, 101, 255, 255);
        }
    }
}
