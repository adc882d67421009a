/*
 * Empty asset type; AudioPlayer tells events apart only by identity.
 */
using UnityEngine;

namespace Rentetor.Tools.Audio
{
    public class AudioEvent : ScriptableObject
    {
    }
}
