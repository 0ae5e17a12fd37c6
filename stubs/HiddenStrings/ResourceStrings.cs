// Stand-in for the obfuscator's string table (ResourceStrings). The real table is not in the code and is
// not decoded: each call returns the id's invariant text, e.g. acb(-136591954) == "-136591954".
using System.Globalization;

public static class ResourceStrings
{
    #region Methods

    /// <summary>Returns the invariant text of the string id.</summary>
    public static string acb(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>Returns the invariant text of the string id.</summary>
    public static string GetString(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }

    #endregion
}
