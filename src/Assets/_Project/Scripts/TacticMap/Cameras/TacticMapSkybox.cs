/*
 * Skybox component with no behaviour of its own.
 */
using UnityEngine;

namespace Rentetor.MetalSlug.TacticMap.Cameras
{
    public class TacticMapSkybox : MonoBehaviour
    {
    }
}
