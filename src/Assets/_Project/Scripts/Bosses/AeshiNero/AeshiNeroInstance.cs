/*
 * Routine that, once run, puts the boss at the node's position and activates it, then keeps
 * running for _exitDuration seconds, 0.5 by default, only when animate is set.
 */
using System.Collections;
using Pathfinding;
using Rentetor.Helpers.Coroutines;
using Rentetor.MetalSlug.Characters;
using UnityEngine;

namespace Rentetor.MetalSlug.Bosses.AeshiNero
{
    public class AeshiNeroInstance : BossInstance
    {
        [SerializeField] private float _exitDuration = .5f;

        public IEnumerator ExitSand(TacticMap.TacticMap map, GraphNode node, bool animate)
        {
            transform.position = node.position;
            Show();
            if (animate)
                yield return new RentetorWaitForSeconds(_exitDuration);
        }
    }
}
