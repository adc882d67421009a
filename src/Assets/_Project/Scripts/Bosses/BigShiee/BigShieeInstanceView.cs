/*
 * Boss view subtype that adds nothing to BossInstanceView.
 */
using Rentetor.MetalSlug.Characters;

namespace Rentetor.MetalSlug.Bosses.BigShiee
{
    public class BigShieeInstanceView : BossInstanceView
    {
    }
}
