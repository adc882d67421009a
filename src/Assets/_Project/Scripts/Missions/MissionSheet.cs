/*
 * Empty mission sheet asset; instances are told apart by identity.
 */
using UnityEngine;

namespace Rentetor.MetalSlug.Missions
{
    public class MissionSheet : ScriptableObject
    {
    }
}
