/*
 * Holds one serialized intro phase that moves the king's transform: Init places it at the entry
 * point, IntroPart1 and IntroPart2 move it over _moveDuration to the landing and then the end
 * point, and OnSkipIntro jumps to the end. _king must be assigned.
 */
using System;
using System.Collections;
using Rentetor.Helpers.Coroutines;
using UnityEngine;

namespace Rentetor.MetalSlug.Bosses.JupiterKing
{
    public class JupiterKingController : MonoBehaviour
    {
        [SerializeField] private IntroPhase _p1 = new();

        public IntroPhase P1 => _p1;

        [Serializable]
        public class IntroPhase
        {
            [SerializeField] private Transform _king;
            [SerializeField] private Vector3 _entry;
            [SerializeField] private Vector3 _landing;
            [SerializeField] private Vector3 _end;
            [SerializeField] private float _moveDuration = 1f;

            /// <summary>
            /// An iterator, so the position changes only when the routine runs, not when Init is
            /// called.
            /// </summary>
            public IEnumerator Init()
            {
                _king.position = _entry;
                yield break;
            }

            public IEnumerator IntroPart1() => _king.MoveTo(_landing, _moveDuration);
            public IEnumerator IntroPart2() => _king.MoveTo(_end, _moveDuration);
            public void OnSkipIntro() => _king.position = _end;
        }
    }
}
