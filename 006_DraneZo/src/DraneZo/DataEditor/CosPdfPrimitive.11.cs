namespace DraneZo.DataEditor
{
    /// <summary>
    /// Represents a primitive.
    /// </summary>
    public abstract class CosPdfPrimitive : ICosPdfPrimitive
    {
        /// <summary>
        /// Each subclass turns itself into the native form that CosPdfDictionary.Add stores, using
        /// the given document as context.
        /// </summary>
        internal abstract IPage ToNativeObject(IContentNode2 document);

        /// <summary>
        /// Converts this instance to <see cref="CosPdfNumber"/>.
        /// </summary>
        /// <returns></returns>
        public virtual CosPdfNumber ToCosPdfNumber()
        {
            // Each To* method returns null by default. A subclass overrides only the one matching
            // its own type and returns itself, so callers test for null to learn the type.
            return null;
        }
        /// <summary>
        /// Converts this instance to <see cref="CosPdfName"/>.
        /// </summary>
        /// <returns></returns>
        public virtual CosPdfName ToCosPdfName()
        {
            return null;
        }
        /// <summary>
        /// Converts this instance to <see cref="CosPdfString"/>.
        /// </summary>
        /// <returns></returns>
        public virtual CosPdfString ToCosPdfString()
        {
            return null;
        }
        /// <summary>
        /// Converts this instance to <see cref="CosPdfBoolean"/>.
        /// </summary>
        /// <returns></returns>
        public virtual CosPdfBoolean ToCosPdfBoolean()
        {
            return null;
        }
        /// <summary>
        /// Converts this instance to <see cref="CosPdfDictionary"/>.
        /// </summary>
        /// <returns></returns>
        public virtual CosPdfDictionary ToCosPdfDictionary()
        {
            return null;
        }
    }
}
