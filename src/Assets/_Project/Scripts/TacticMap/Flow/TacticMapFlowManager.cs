/*
 * Ties a tactic map to its camera: FocusFirstRoomImmediate snaps the camera to the first revealed
 * room, and FocusRoom returns a MoveTo routine toward a room over _focusDuration, 0.5 seconds by
 * default.
 */
using System.Collections;
using Rentetor.Helpers.Coroutines;
using Rentetor.MetalSlug.TacticMap.Cameras;
using UnityEngine;

namespace Rentetor.MetalSlug.TacticMap.Flow
{
    public class TacticMapFlowManager : MonoBehaviour
    {
        [SerializeField] private TacticMap _tacticMap;
        [SerializeField] private TacticMapCamera _camera;
        [SerializeField] private float _focusDuration = .5f;

        public TacticMap TacticMap => _tacticMap;
        public TacticMapCamera Camera => _camera;

        /// <summary>
        /// Throws ArgumentOutOfRangeException when no room has been revealed.
        /// </summary>
        public void FocusFirstRoomImmediate() => Camera.FocusImmediate(TacticMap.RevealedRoomsContext.RevealedRooms[0].transform.position);
        public IEnumerator FocusRoom(TacticMapRoom room) => Camera.transform.MoveTo(room.transform.position, _focusDuration);
    }
}
