// Stand-in for the obfuscator's string table (class c, used as c.cu(id)). The real table is not in the code
// and is not decoded: each call returns the id's invariant text, e.g. cu(58915276) == "58915276".
using System.Globalization;

public static class c
{
    #region Methods

    /// <summary>Returns the invariant text of the string id.</summary>
    public static string cu(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }

    #endregion
}
