// Stand-in for the obfuscator's string table (EncodedStrings). The real table is not in the code and is
// not decoded: each call returns the id's invariant text, e.g. Get(58915276) == "58915276".
using System.Globalization;

public static class EncodedStrings
{
    #region Methods

    /// <summary>Returns the invariant text of the string id.</summary>
    public static string Get(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }

    #endregion
}
