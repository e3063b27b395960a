// Stand-in for NGUI's NGUIText: the text enums, and the markup rules a label's text follows
// ([rrggbb], [rrggbbaa], [aa] colours, [-], [b] [i] [u] [s] [c] [sub] [sup] [url=..] and their
// closers). StripSymbols gives the text as shown; TypewriterEffect treats each tag as one step.
using System.Text;

public static class NGUIText
{
    public enum Alignment { }
    public enum SymbolStyle { }

    /// <summary>The text without its markup tags.</summary>
    public static string StripSymbols(string text)
    {
        if (string.IsNullOrEmpty(text)) return text;
        StringBuilder sb = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length; )
        {
            int len = SymbolLength(text, i);
            if (len > 0)
            {
                i += len;
                continue;
            }
            sb.Append(text[i]);
            ++i;
        }
        return sb.ToString();
    }

    /// <summary>The length of the markup tag starting at index, or 0 when there is none.</summary>
    internal static int SymbolLength(string text, int index)
    {
        if (text[index] != '[') return 0;
        int close = text.IndexOf(']', index + 1);
        if (close < 0) return 0;
        string inner = text.Substring(index + 1, close - index - 1);
        int len = close - index + 1;
        switch (inner)
        {
            case "-":
            case "b": case "/b":
            case "i": case "/i":
            case "u": case "/u":
            case "s": case "/s":
            case "c": case "/c":
            case "sub": case "/sub":
            case "sup": case "/sup":
            case "/url":
                return len;
        }
        if (inner.StartsWith("url=")) return len;
        if ((inner.Length == 2 || inner.Length == 6 || inner.Length == 8) && IsHex(inner)) return len;
        return 0;
    }

    private static bool IsHex(string s)
    {
        for (int i = 0; i < s.Length; ++i)
        {
            char c = s[i];
            bool hex = (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
            if (!hex) return false;
        }
        return true;
    }
}
