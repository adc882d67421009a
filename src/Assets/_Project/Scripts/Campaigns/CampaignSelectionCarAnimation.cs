/*
 * Orders character sheets by seat and moves this object to its arrival point.
 */
using System.Collections;
using System.Collections.Generic;
using Rentetor.Helpers.Coroutines;
using Rentetor.MetalSlug.Characters;
using UnityEngine;

namespace Rentetor.MetalSlug.Campaigns
{
    public class CampaignSelectionCarAnimation : MonoBehaviour
    {
        [SerializeField] private List<CharacterSheet> _seatOrder;
        [SerializeField] private CharacterSheet[] _passengers;
        [SerializeField] private Vector3 _arrival;
        [SerializeField] private float _driveDuration = 1f;

        /// <summary>
        /// Keys are each sheet's index in _seatOrder, so an unlisted sheet gets -1 and sorts first;
        /// with seat order [C, B, A], [A, B, C] becomes [C, B, A].
        /// </summary>
        public void Sort(List<CharacterSheet> sheets) => sheets.Sort((a, b) => _seatOrder.IndexOf(a).CompareTo(_seatOrder.IndexOf(b)));

        /// <summary>
        /// Not an iterator: the passengers are recorded at the call, before the returned routine
        /// runs.
        /// </summary>
        public IEnumerator ANIntroPlayMove(CharacterSheet driver, CharacterSheet second, CharacterSheet third)
        {
            _passengers = new[] { driver, second, third };
            return transform.MoveTo(_arrival, _driveDuration);
        }
    }
}
