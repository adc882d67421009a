/*
 * Room component storing an alpha value set through SetAlpha.
 */
using UnityEngine;

namespace Rentetor.MetalSlug.LevelBuilding
{
    public class Room : MonoBehaviour
    {
        public float Alpha { get; private set; }

        public void SetAlpha(float alpha) => Alpha = alpha;
    }
}
