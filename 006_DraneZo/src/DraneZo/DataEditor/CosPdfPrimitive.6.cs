namespace DraneZo.DataEditor
{
    /// <summary>
    /// Represents cos pdf primitive.
    /// </summary>
    public abstract class CosPdfPrimitive : ICosPdfPrimitive
    {
        /// <summary>
        /// Each subclass builds its native counterpart. Strings use the document passed in, while
        /// names and numbers ignore it.
        /// </summary>
        internal abstract IStyleContext2 ToNativePrimitive(IDocumentNode anotherDocument);

        /// <summary>
        /// Converts to CosPdfNumber
        /// </summary>
        /// <returns> null </returns>
        public virtual CosPdfNumber ToCosPdfNumber()
        {
            // Each concrete type overrides only its own conversion, so null means the value is of
            // another kind.
            return null;
        }

        /// <returns>null </returns>
        public virtual CosPdfName ToCosPdfName()
        {
            return null;
        }

        public virtual CosPdfString ToCosPdfString()
        {
            return null;
        }

        public virtual CosPdfBoolean ToCosPdfBoolean()
        {
            return null;
        }

        /// <summary>
        /// Converts to cos pdf dictionary
        /// </summary>
        /// <returns>null</returns>
        public virtual CosPdfDictionary ToCosPdfDictionary()
        {
            return null;
        }


    }
}
