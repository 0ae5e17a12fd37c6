/// <summary>
/// The hash that the C# compiler uses to dispatch a switch on strings (32-bit FNV-1a over the UTF-16
/// code units); a switch on the hash of a text picks the case whose constant was computed from that text.
/// </summary>
public static class StringHasher
{
    #region Methods

    public static uint ComputeFnvHash(string text)
    {
        uint hash = 2166136261u;
        if (text != null)
        {
            for (int i = 0; i < text.Length; i++)
            {
                hash = (text[i] ^ hash) * 16777619u;
            }
        }
        return hash;
    }

    #endregion
}
