/*
 * Two facing directions, left and right, used by BossInstanceView.
 */
namespace Rentetor.MetalSlug.Pathfinding
{
    public enum EDirection
    {
        Left,
        Right,
    }
}
