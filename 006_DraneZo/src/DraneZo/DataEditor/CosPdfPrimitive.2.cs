namespace DraneZo.DataEditor
{
    /// <summary>
    /// Represents an abstract Cos PDF Primitive.
    /// </summary>
    public abstract class CosPdfPrimitive : ICosPdfPrimitive
    {
        #region ICosPdfPrimitive Members

        /// <summary>
        /// Internal and abstract, so only types in this assembly can derive from this class.
        /// </summary>
        internal abstract PdfObject ToNative(INodeContainer sourceDocument);

        /// <summary>
        /// Returns the corresponding <see cref="CosPdfNumber"/> instance.
        /// </summary>
        /// <returns>The corresponding instance or <c>null</c> if not applicable.</returns>
        public virtual CosPdfNumber ToCosPdfNumber()
        {
            // Each base converter returns null; a subclass overrides only its own kind, so callers
            // can test the kind without casting.
            return null;
        }

        /// <summary>
        /// Returns the corresponding <see cref="CosPdfName"/> instance.
        /// </summary>
        /// <returns>The corresponding instance or <c>null</c> if not applicable.</returns>
        public virtual CosPdfName ToCosPdfName()
        {
            return null;
        }

        /// <summary>
        /// Returns the corresponding <see cref="CosPdfString"/> instance.
        /// </summary>
        /// <returns>The corresponding instance or <c>null</c> if not applicable.</returns>
        public virtual CosPdfString ToCosPdfString()
        {
            return null;
        }

        /// <summary>
        /// Returns the corresponding <see cref="CosPdfBoolean"/> instance.
        /// </summary>
        /// <returns>The corresponding instance or <c>null</c> if not applicable.</returns>
        public virtual CosPdfBoolean ToCosPdfBoolean()
        {
            return null;
        }

        /// <summary>
        /// Returns the corresponding <see cref="CosPdfDictionary"/> instance.
        /// </summary>
        /// <returns>The corresponding instance or <c>null</c> if not applicable.</returns>
        public virtual CosPdfDictionary ToCosPdfDictionary()
        {
            return null;
        }
        #endregion
    }
}
