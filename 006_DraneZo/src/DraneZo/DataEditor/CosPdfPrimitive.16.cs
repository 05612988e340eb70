namespace DraneZo.DataEditor
{
    /// <summary>
    /// A base class for PDF types.
    /// </summary>
    public abstract class CosPdfPrimitive : ICosPdfPrimitive
    {
        /// <summary>
        /// Each To* method returns null here, and only the matching subclass overrides it to return
        /// itself, so a null result means the value is of another type. ToNativeObject gives the
        /// element that CosPdfDictionary.Add stores for the given document node.
        /// </summary>
        internal abstract IPdfElement ToNativeObject(IDrawableNode document);

        /// <summary>
        /// Gets if the cast operation succeeded.
        /// </summary>
        /// <returns>The cast primitive as a <see cref="CosPdfNumber"/>.</returns>
        public virtual CosPdfNumber ToCosPdfNumber() { return null; }

        /// <summary>
        /// Gets if the cast operation succeeded.
        /// </summary>
        /// <returns>The cast primitive as a <see cref="CosPdfName"/>.</returns>
        public virtual CosPdfName ToCosPdfName() { return null; }

        /// <summary>
        /// Gets if the cast operation succeeded.
        /// </summary>
        /// <returns>The cast primitive as a <see cref="CosPdfString"/>.</returns>
        public virtual CosPdfString ToCosPdfString() { return null; }

        /// <summary>
        /// Gets if the cast operation succeeded.
        /// </summary>
        /// <returns>The cast primitive as a <see cref="CosPdfBoolean"/>.</returns>
        public virtual CosPdfBoolean ToCosPdfBoolean() { return null; }

        /// <summary>
        /// Gets if the cast operation succeeded.
        /// </summary>
        /// <returns>The cast primitive as a <see cref="CosPdfDictionary"/>.</returns>
        public virtual CosPdfDictionary ToCosPdfDictionary() { return null; }
    }
}
