/*
 * FocusImmediate sets this object's position, z included, and ResetBounds restores the Camera on
 * the same object to _defaultSize, 5.
 */
using UnityEngine;

namespace Rentetor.MetalSlug.TacticMap.Cameras
{
    public class TacticMapCamera : MonoBehaviour
    {
        [SerializeField] private float _defaultSize = 5f;

        public Camera Camera => GetComponent<Camera>();

        public void FocusImmediate(Vector3 position) => transform.position = position;
        public void ResetBounds() => Camera.orthographicSize = _defaultSize;
    }
}
