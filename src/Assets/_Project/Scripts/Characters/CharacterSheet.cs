/*
 * Empty character sheet asset, compared by identity where used.
 */
using UnityEngine;

namespace Rentetor.MetalSlug.Characters
{
    public class CharacterSheet : ScriptableObject
    {
    }
}
