// Stand-in for TextMesh Pro: a text prints "OBJECT NAME: TEXT" to standard output when it changes; that is the screen.
using System;
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        string shown = "";
        public bool richText = true;

        public string text {
            get { return shown; }
            set {
                if (value != shown) {
                    shown = value;
                    Console.WriteLine(gameObject.name + ": " + value);
                }
            }
        }
    }

    public class TMP_InputField : MonoBehaviour
    {
        public string text = "";

        public void Select() { }

        public void ActivateInputField() { }
    }
}
