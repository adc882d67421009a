/*
 * Boss component holding its sheet and current graph node; Show and Hide switch its whole
 * GameObject on or off.
 */
using Pathfinding;
using Rentetor.MetalSlug.LevelBuilding;
using UnityEngine;

namespace Rentetor.MetalSlug.Characters
{
    public class BossInstance : MonoBehaviour
    {
        [SerializeField] private BossSheet _sheet;

        public BossSheet Sheet => _sheet;
        public GraphNode CurrentNode { get; set; }

        public void Show() => gameObject.SetActive(true);
        public void Hide() => gameObject.SetActive(false);
    }
}
