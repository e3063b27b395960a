// Stand-in for NGUI's UIInput: keeps the text value (never null) and the character limit; the
// host sets value to stand for typing.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public enum InputType { }
    public enum KeyboardType { }
    public enum OnReturnKey { }
    public enum Validation { }

    /// <summary>The most characters typing may enter; 0 for no limit.</summary>
    public int characterLimit;

    [SerializeField] private string mValue = "";

    public string value { get { return mValue; } set { mValue = value ?? ""; } }
}
