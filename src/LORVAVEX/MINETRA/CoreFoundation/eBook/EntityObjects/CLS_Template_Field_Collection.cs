using System.Collections.Generic;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects
{
    /// <summary>
    /// The fields of a template, in the order the form shows them.
    /// </summary>
    public class CLS_Template_Field_Collection : List<CLS_Template_Fields>
    {
    }
}
