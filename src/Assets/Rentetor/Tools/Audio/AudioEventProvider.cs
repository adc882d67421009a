/*
 * Asset holding one AudioEvent, handed out through TryGetEvent, which reports false when none is
 * set.
 */
using UnityEngine;

namespace Rentetor.Tools.Audio
{
    public class AudioEventProvider : ScriptableObject
    {
        [SerializeField] private AudioEvent _event;

        public bool TryGetEvent(out AudioEvent audioEvent)
        {
            audioEvent = _event;
            return audioEvent != null;
        }
    }
}
