/*
 * Global black-screen alpha; Fade interpolates it from its value at the call to 1 or 0 over 0.25
 * seconds, following Tween's progress.
 */
using System.Collections;
using Rentetor.Helpers.Coroutines;

namespace Rentetor.Tools.GUI
{
    public static class BlackScreen
    {
        private const float FadeDuration = .25f;

        public static float Alpha { get; private set; }

        public static IEnumerator Fade(bool toBlack)
        {
            var from = Alpha;
            var to = toBlack ? 1f : 0f;
            return CoroutineHelper.Tween(FadeDuration, progress => Alpha = from + (to - from) * progress);
        }
    }
}
