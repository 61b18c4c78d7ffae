// Stand-in for TextMesh Pro's TMPro namespace, which no registry serves: a UI text that writes each
// change of its text to standard output instead of drawing it.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        string shown = "";

        public string text
        {
            get => shown;
            set
            {
                if (value == shown) return;
                shown = value;
                PlayerLoop.Print(gameObject.name, "text \"" + value + "\"");
            }
        }
    }
}
