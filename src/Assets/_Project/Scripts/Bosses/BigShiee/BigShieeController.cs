/*
 * ArrivalRoutine passes MoveTo the node of the BossInstance on the same object and
 * _arrivalDuration, 1 second by default; that node must be set first.
 */
using System.Collections;
using Rentetor.Helpers.Coroutines;
using Rentetor.MetalSlug.Characters;
using UnityEngine;

namespace Rentetor.MetalSlug.Bosses.BigShiee
{
    public class BigShieeController : MonoBehaviour
    {
        [SerializeField] private float _arrivalDuration = 1f;

        public IEnumerator ArrivalRoutine() => transform.MoveTo(GetComponent<BossInstance>().CurrentNode.position, _arrivalDuration);
    }
}
