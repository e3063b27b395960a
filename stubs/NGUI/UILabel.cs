// Stand-in for NGUI's UILabel: keeps the text exactly as set (colour markup such as [ff6060]..[-]
// included; NGUIText.StripSymbols gives the shown text); null is kept as an empty string.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect { }
    public enum Overflow { }
    public enum Crispness { }

    [SerializeField] private string mText = "";

    public string text { get { return mText; } set { mText = value ?? ""; } }
}
