using UnityEngine;
using UnityEngine.Events;
#if true // UI_MARKER
using UnityEngine.UI;
#endif
#pragma warning disable 1591

namespace DG.Tweening
{
    /// <summary>
    /// Methods that extend known Unity objects and allow to directly create and control tweens from their instances
    /// </summary>
    public static class DOTweenAnimationExtensions
    {
        /// <summary>
        /// Returns TRUE if this component's type is the same or a subclass of T
        /// </summary>
        public static bool IsSameOrSubclassOf<T>(this Component t)
        {
            return t is T;
        }
   }
}
