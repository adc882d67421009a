/*
 * Runs Unity coroutines from static code on one hidden MonoBehaviour that is created on first use,
 * and supplies yieldable waits and small tween routines. StartCoroutine hands the routine to a
 * WaitForRentetorCoroutine. That object starts the routine on the runner at once and keeps callers
 * yielding until the routine ends or Stop is called. Tween drives a progress callback over scaled
 * frame time, and MoveTo builds a position lerp on top of it.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Playables;

namespace Rentetor.Helpers.Coroutines
{
    public static class CoroutineHelper
    {
        private class Runner : MonoBehaviour
        {
        }

        private static Runner _runner;

        public static WaitForRentetorCoroutine StartCoroutine(this IEnumerator routine)
        {
            // Unity's overloaded equality also treats a destroyed runner as null, so a new one is
            // made; the runner is created even when routine is null, and that case returns null.
            if (_runner == null) _runner = new GameObject(nameof(CoroutineHelper)).AddComponent<Runner>();
            return routine == null ? null : new WaitForRentetorCoroutine(_runner, routine);
        }

        public static void SafeStopIfRunning(this WaitForRentetorCoroutine routine) => routine?.Stop();

        public static IEnumerator WaitForCompletion(this PlayableDirector director, Action beforeEnd, float timeBeforeEnd)
        {
            // When timeBeforeEnd is at least the duration, the callback fires on the first pass
            // without waiting.
            while (director.time < director.duration - timeBeforeEnd)
                yield return null;
            beforeEnd?.Invoke();
            while (director.time < director.duration)
                yield return null;
        }

        public static IEnumerator Tween(float duration, Action<float> apply)
        {
            for (var elapsed = 0f; elapsed < duration; elapsed += Time.deltaTime)
            {
                apply(elapsed / duration);
                yield return null;
            }
            // The last call pins progress to exactly 1, and it is the only call when duration is
            // zero or negative; e.g. duration 0.5 with 0.2s frames applies 0, 0.4, 0.8, then 1.
            apply(1f);
        }

        public static IEnumerator MoveTo(this Transform transform, Vector3 target, float duration)
        {
            var from = transform.position;
            return Tween(duration, progress => transform.position = Vector3.Lerp(from, target, progress));
        }
    }

    public class WaitForRentetorCoroutine : CustomYieldInstruction
    {
        private readonly MonoBehaviour _runner;
        private readonly Coroutine _coroutine;
        private bool _running = true;

        public WaitForRentetorCoroutine(MonoBehaviour runner, IEnumerator routine)
        {
            _runner = runner;
            _coroutine = runner.StartCoroutine(Wrap(routine));
        }

        public override bool keepWaiting => _running;

        private IEnumerator Wrap(IEnumerator routine)
        {
            yield return routine;
            _running = false;
        }

        public void Stop()
        {
            _runner.StopCoroutine(_coroutine);
            _running = false;
        }
    }

    public class RentetorWaitForSeconds : CustomYieldInstruction
    {
        private readonly float _end;

        public RentetorWaitForSeconds(float seconds) => _end = Time.time + seconds;

        /// <summary>
        /// Time.time is scaled time, so this wait stretches or shrinks with the time scale.
        /// </summary>
        public override bool keepWaiting => Time.time < _end;
    }
}
