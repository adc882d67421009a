/*
 * Unit component holding its sheet, equipped weapon and an animation string, with its view fetched
 * from the same object on each access.
 */
using System.Collections;
using UnityEngine;

namespace Rentetor.MetalSlug.Characters
{
    public class CharacterInstance : MonoBehaviour
    {
        [SerializeField] private CharacterSheet _sheet;
        [SerializeField] private WeaponSheet _equippedWeapon;
        [SerializeField] private string _animation;

        public CharacterSheet Sheet => _sheet;
        public WeaponSheet EquippedWeapon => _equippedWeapon;
        public CharacterInstanceView View => GetComponent<CharacterInstanceView>();

        /// <summary>
        /// An iterator: the sheet is written only when the routine runs, unlike SetWeapon, which
        /// writes at once.
        /// </summary>
        public IEnumerator SetSheet(CharacterSheet sheet)
        {
            _sheet = sheet;
            yield break;
        }

        public void SetWeapon(WeaponSheet weapon) => _equippedWeapon = weapon;
        public void SetPosition(Vector3 position) => transform.position = position;
        public void CopyAnims(CharacterInstance other) => _animation = other._animation;
    }
}
