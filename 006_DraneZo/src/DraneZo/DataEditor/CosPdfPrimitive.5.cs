#pragma warning disable 1591


namespace DraneZo.DataEditor
{
    /// <summary>
    /// Base type for all wrappers. ToPdfObject is internal abstract, so only types in this assembly
    /// can derive from this class, and CosPdfDictionary.Add relies on that cast.
    /// </summary>
    public abstract class CosPdfPrimitive : ICosPdfPrimitive
    {
        internal abstract IDocumentNode2 ToPdfObject(IDocumentNode docEditor);

        /// <summary>
        /// Converts the current pdf object to pdf number.
        /// </summary>
        /// <returns>Returns number if the current pdf object represents one, for other cases returns null.</returns>
        public virtual CosPdfNumber ToCosPdfNumber()
        {
            // Each To* method returns null here, and the matching subclass overrides it to return
            // itself. Callers can test the kind by checking for null instead of casting.
            return null;
        }

        /// <summary>
        /// Converts the current pdf object to pdf name.
        /// </summary>
        /// <returns>Returns name if the current pdf object represents one, for other cases returns null.</returns>
        public virtual CosPdfName ToCosPdfName()
        {
            return null;
        }

        /// <summary>
        /// Converts the current pdf object to pdf string.
        /// </summary>
        /// <returns>Returns string if the current pdf object represents one, for other cases returns null.</returns>
        public virtual CosPdfString ToCosPdfString()
        {
            return null;
        }

        /// <summary>
        /// Converts the current pdf object to pdf boolean.
        /// </summary>
        /// <returns>Returns boolean if the current pdf object represents one, for other cases returns null.</returns>
        public virtual CosPdfBoolean ToCosPdfBoolean()
        {
            return null;
        }

        /// <summary>
        /// Converts the current pdf object to pdf dictionary.
        /// </summary>
        /// <returns>Returns dictionary if the current pdf object represents one, for other cases returns null.</returns>
        public virtual CosPdfDictionary ToCosPdfDictionary()
        {
            return null;
        }
    }
}
