/*
 * Map holding its boss and the list of revealed rooms.
 */
using System.Collections.Generic;
using Rentetor.MetalSlug.Characters;
using Rentetor.MetalSlug.LevelBuilding;
using UnityEngine;

namespace Rentetor.MetalSlug.TacticMap
{
    public class TacticMap : MonoBehaviour
    {
        [SerializeField] private BossInstance _boss;

        public RevealedRoomsContext RevealedRoomsContext { get; } = new();

        /// <summary>
        /// The as cast gives null for no boss or a boss of another type, and both report false.
        /// </summary>
        public bool TryGetBoss<T>(out T boss) where T : BossInstance
        {
            boss = _boss as T;
            return boss != null;
        }

        /// <summary>
        /// Compares sheets by identity; false when there is no boss.
        /// </summary>
        public bool HasBoss(BossSheet sheet) => _boss != null && _boss.Sheet == sheet;
    }

    public class RevealedRoomsContext
    {
        public List<TacticMapRoom> RevealedRooms { get; } = new();
    }
}
