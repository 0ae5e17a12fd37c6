using System.Reflection;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer
{
    /// <summary>
    /// Copies of entity objects made through their public properties.
    /// </summary>
    public static class CLS_Reflection
    {
        #region Metodos
        /// <summary>
        /// A new object of the source's type whose public read/write properties hold the source's
        /// values (a shallow copy: referenced objects are shared). Null gives null.
        /// </summary>
        public static object CopyPropertyValues(object Source)
        {
            if (Source == null)
            {
                return null;
            }
            object copy = System.Activator.CreateInstance(Source.GetType());
            foreach (PropertyInfo property in Source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                {
                    property.SetValue(copy, property.GetValue(Source, null), null);
                }
            }
            return copy;
        }
        #endregion
    }
}
