/*
 * Abstract boss view storing a sheet and a facing direction; Show activates its GameObject.
 */
using System.Collections;
using Rentetor.MetalSlug.LevelBuilding;
using Rentetor.MetalSlug.Pathfinding;
using UnityEngine;

namespace Rentetor.MetalSlug.Characters
{
    public abstract class BossInstanceView : MonoBehaviour
    {
        [SerializeField] private BossSheet _sheet;
        [SerializeField] private EDirection _direction;

        /// <summary>
        /// An iterator, so nothing is stored until the returned routine runs; calling it without
        /// running it has no effect.
        /// </summary>
        public IEnumerator SetSheet(BossSheet sheet, EDirection direction)
        {
            _sheet = sheet;
            _direction = direction;
            yield break;
        }

        public void Show() => gameObject.SetActive(true);
    }
}
