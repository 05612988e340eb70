using DraneZo.DataEditor;

namespace DraneZo.DataEditor
{
    /// <summary>
    /// Represents a base PDF primitive public API wrapper.
    /// </summary>
    public abstract class CosPdfPrimitive : ICosPdfPrimitive
    {
        /// <summary>
        /// Being internal and abstract, this method cannot be overridden outside the assembly. Add
        /// depends on every value being a CosPdfPrimitive.
        /// </summary>
        internal abstract INode2 ToCosObject(IDocumentContext context);

        /// <summary>
        /// Converts this object to <c>CosPdfNumber</c> if possible.
        /// </summary>
        /// <returns>The converted value or <c>null</c>.</returns>
        public virtual CosPdfNumber ToCosPdfNumber()
        {
            // Each sealed subclass overrides only its own conversion. A null result tells the
            // caller the value is of a different type.
            return null;
        }

        /// <summary>
        /// Converts this object to <c>CosPdfName</c> if possible.
        /// </summary>
        /// <returns>The converted value or <c>null</c>.</returns>
        public virtual CosPdfName ToCosPdfName()
        {
            return null;
        }

        /// <summary>
        /// Converts this object to <c>CosPdfString</c> if possible.
        /// </summary>
        /// <returns>The converted value or <c>null</c>.</returns>
        public virtual CosPdfString ToCosPdfString()
        {
            return null;
        }

        /// <summary>
        /// Converts this object to <c>CosPdfBoolean</c> if possible.
        /// </summary>
        /// <returns>The converted value or <c>null</c>.</returns>
        public virtual CosPdfBoolean ToCosPdfBoolean()
        {
            return null;
        }

        /// <summary>
        /// Converts this object to <c>CosPdfDictionary</c> if possible.
        /// </summary>
        /// <returns>The converted value or <c>null</c>.</returns>
        public virtual CosPdfDictionary ToCosPdfDictionary()
        {
            return null;
        }
    }
}
