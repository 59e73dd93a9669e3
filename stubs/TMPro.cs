// Stand-in for TextMeshPro (TMPro), not the real package: a text that is set goes to standard output with its object's name.
using UnityEngine;

namespace TMPro;

public class TextMeshProUGUI : Component
{
    string value;

    public string text
    {
        get => value;
        set
        {
            this.value = value;
            Engine.Log(this, value);
        }
    }
}
