/*
 * Empty weapon sheet asset type with no data of its own.
 */
using UnityEngine;

namespace Rentetor.MetalSlug.Characters
{
    public class WeaponSheet : ScriptableObject
    {
    }
}
