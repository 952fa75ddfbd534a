// Stand-in for DOTween (namespace DG.Tweening), which no registry serves; written from the game's
// calls, not the maker's code. A tween moves a transform from where it is to the end value over the
// duration, a frame at a time, run by a component on a "[DOTween]" object kept across scene loads.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static TweenRunner runner;

        public static void DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Run(target, target.localPosition, endValue, duration, v => target.localPosition = v);
        }

        public static void DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Run(target, target.localScale, endValue, duration, v => target.localScale = v);
        }

        static void Run(Transform target, Vector3 from, Vector3 to, float duration, Action<Vector3> set)
        {
            if (runner == null)
            {
                GameObject host = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(host);
                runner = host.AddComponent<TweenRunner>();
            }
            runner.StartCoroutine(Tween(target, from, to, duration, set));
        }

        static IEnumerator Tween(Transform target, Vector3 from, Vector3 to, float duration, Action<Vector3> set)
        {
            for (float elapsed = 0f; target != null && elapsed < duration;)
            {
                yield return null;
                elapsed += Time.deltaTime;
                set(Vector3.Lerp(from, to, elapsed / duration));
            }
        }
    }

    /// <summary>
    /// Runs the tweens' coroutines.
    /// </summary>
    public class TweenRunner : MonoBehaviour
    {
    }
}
