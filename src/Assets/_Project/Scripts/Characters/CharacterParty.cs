/*
 * Party asset: serialized members plus a runtime list of unit instances, which both lookups filter
 * by sheet identity and IsNotNull.
 */
using System;
using System.Collections.Generic;
using Rentetor.Tools;
using UnityEngine;

namespace Rentetor.MetalSlug.Characters
{
    [Serializable]
    public class PartyMember
    {
        public CharacterSheet character;
    }

    public class CharacterParty : ScriptableObject
    {
        [SerializeField] private List<PartyMember> _members = new();

        public List<PartyMember> GetValue => _members;
        public List<CharacterInstance> Instances { get; } = new();

        /// <summary>
        /// Fills a pooled list with every matching instance in list order; the caller must dispose
        /// the handle, which clears the list and returns it to the pool.
        /// </summary>
        public IDisposable PoolUnitsAliveWithSheet(CharacterSheet sheet, out List<CharacterInstance> units)
        {
            var pool = PoolableList<CharacterInstance>.Pool(out units);
            units.AddRange(Instances.FindAll(unit => unit.IsNotNull() && unit.Sheet == sheet));
            return pool;
        }

        public bool TryGetUnit(CharacterSheet sheet, out CharacterInstance unit)
        {
            // First matching instance, or null with false when none matches.
            unit = Instances.Find(instance => instance.IsNotNull() && instance.Sheet == sheet);
            return unit != null;
        }
    }
}
