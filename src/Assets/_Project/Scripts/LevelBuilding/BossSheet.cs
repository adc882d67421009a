/*
 * Empty boss sheet asset; TacticMap.HasBoss compares sheets by identity.
 */
using UnityEngine;

namespace Rentetor.MetalSlug.LevelBuilding
{
    public class BossSheet : ScriptableObject
    {
    }
}
