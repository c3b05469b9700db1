// Stand-in simple de TextMeshPro, pas le paquet : le texte d'interface que lisent et écrivent les scripts.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
        public Color color = Color.white;
    }
}
