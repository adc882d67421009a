/*
 * Boss instance subtype that adds nothing to BossInstance.
 */
using Rentetor.MetalSlug.Characters;

namespace Rentetor.MetalSlug.Bosses.DragonNosuke
{
    public class DragonNosukeInstance : BossInstance
    {
    }
}
