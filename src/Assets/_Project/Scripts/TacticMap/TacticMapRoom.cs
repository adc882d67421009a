/*
 * Room holding its units and vehicles. The reveal routines show them one at a time, waiting
 * _revealInterval (0.2 seconds by default) after each, unless a ForceInstantRevealScope is open.
 * The scope count is static, so an open scope affects every room until its handle is disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Rentetor.Helpers.Coroutines;
using Rentetor.MetalSlug.Characters;
using Rentetor.Tools;
using UnityEngine;

namespace Rentetor.MetalSlug.TacticMap
{
    public class TacticMapRoom : MonoBehaviour
    {
        private static int _instantRevealScopes;

        [SerializeField] private List<CharacterInstance> _units;
        [SerializeField] private List<CharacterInstance> _vehicles;
        [SerializeField] private float _revealInterval = .2f;

        public static IDisposable ForceInstantRevealScope()
        {
            _instantRevealScopes++;
            return new DisposableAction(() => _instantRevealScopes--);
        }

        /// <summary>
        /// Only units are hidden; vehicles are left as they are.
        /// </summary>
        public void HideUnits() => _units.ForEach(unit => unit.View.Hide());
        public IEnumerator RevealUnits() => Reveal(_units);
        public IEnumerator RevealVehicles() => Reveal(_vehicles);
        public void Hide() => gameObject.SetActive(false);
        public void Show(bool toggle) => gameObject.SetActive(toggle);

        private IEnumerator Reveal(List<CharacterInstance> units)
        {
            foreach (var unit in units)
            {
                unit.View.Reveal();
                // Checked per unit, so a scope opened mid-reveal drops the remaining waits. Three
                // units with no scope take 0.6 seconds, since a wait follows the last unit too.
                if (_instantRevealScopes == 0)
                    yield return new RentetorWaitForSeconds(_revealInterval);
            }
        }
    }
}
