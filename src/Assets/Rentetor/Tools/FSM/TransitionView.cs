/*
 * Transition base whose Run returns the routine each subclass builds in GetRun.
 */
using System.Collections;
using UnityEngine;

namespace Rentetor.Tools.FSM
{
    public abstract class TransitionView : MonoBehaviour
    {
        public IEnumerator Run() => GetRun();

        protected abstract IEnumerator GetRun();
    }
}
