/*
 * Sets a transform's scale to a start value, then tweens it to a target with LeanTween.
 */
using UnityEngine;

namespace FastBoguinoJools
{
    public static class TransformExtensions
    {
        public static void ScaleFromTo(this Transform transform, Vector3 from, Vector3 to, float time)
        {
            transform.localScale = from;
            LeanTween.scale(transform.gameObject, to, time);
        }
    }
}
