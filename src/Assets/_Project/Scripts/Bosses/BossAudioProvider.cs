/*
 * AudioEventProvider subtype for boss audio that adds nothing.
 */
using Rentetor.Tools.Audio;

namespace Rentetor.MetalSlug.Bosses
{
    public class BossAudioProvider : AudioEventProvider
    {
    }
}
