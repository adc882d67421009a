/*
 * Unit view whose Reveal, Show and Hide switch its GameObject; Reveal does the same as Show.
 */
using UnityEngine;

namespace Rentetor.MetalSlug.Characters
{
    public class CharacterInstanceView : MonoBehaviour
    {
        public void Reveal() => Show();
        public void Show() => gameObject.SetActive(true);
        public void Hide() => gameObject.SetActive(false);
    }
}
