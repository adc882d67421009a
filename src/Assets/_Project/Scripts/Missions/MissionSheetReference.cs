/*
 * Reference asset fixed to hold a MissionSheet.
 */
using Rentetor.Tools.References;

namespace Rentetor.MetalSlug.Missions
{
    public class MissionSheetReference : ObjectReference<MissionSheet>
    {
    }
}
