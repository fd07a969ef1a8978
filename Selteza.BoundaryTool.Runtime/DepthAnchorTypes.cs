/*
 * Puts collider depth centered on the segment line or to either side.
 */
namespace Selteza.BoundaryTool.Runtime
{
    public enum DepthAnchorTypes { Center = 0, Left = 1, Right = 2 }
}
