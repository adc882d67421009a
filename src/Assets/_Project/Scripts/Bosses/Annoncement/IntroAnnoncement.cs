/*
 * Raises the static onPlay callback with true on enable and false on disable, one delegate shared
 * by all instances.
 */
using System;
using UnityEngine;

namespace Rentetor.MetalSlug.Bosses.Annoncement
{
    public class IntroAnnoncement : MonoBehaviour
    {
        public static Action<bool> onPlay;

        private void OnEnable() => onPlay?.Invoke(true);
        private void OnDisable() => onPlay?.Invoke(false);
    }
}
