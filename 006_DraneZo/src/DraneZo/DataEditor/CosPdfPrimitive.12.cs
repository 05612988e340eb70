using System;

namespace DraneZo.DataEditor
{
    /// <summary>
    /// Represents a base class for PDF primitives.
    /// </summary>
    public abstract class CosPdfPrimitive : ICosPdfPrimitive
    {
        /// <summary>
        /// Each subclass builds the engine object for the given document. The dictionary's Add
        /// relies on this to store values.
        /// </summary>
        internal abstract PdfObject ToNative(IDocumentNode3 document);

        /// <summary>
        /// Convert CosPdfPrimitive to CosPdfNumber
        /// </summary>
        /// <returns>Returns converted value or null</returns>
        public virtual CosPdfNumber ToCosPdfNumber()
        {
            return null;
        }

        /// <summary>
        /// Convert CosPdfPrimitive to CosPdfName
        /// </summary>
        /// <returns>Returns converted value or null</returns>
        public virtual CosPdfName ToCosPdfName()
        {
            return null;
        }

        /// <summary>
        /// Convert CosPdfPrimitive to CosPdfString
        /// </summary>
        /// <returns>Returns converted value or null</returns>
        public virtual CosPdfString ToCosPdfString()
        {
            return null;
        }

        /// <summary>
        /// Convert CosPdfPrimitive to CosPdfBoolean
        /// </summary>
        /// <returns>Returns converted value or null</returns>
        public virtual CosPdfBoolean ToCosPdfBoolean()
        {
            return null;
        }

        /// <summary>
        /// Convert CosPdfPrimitive to CosPdfDictionary
        /// </summary>
        /// <returns>Returns converted value or null</returns>
        public virtual CosPdfDictionary ToCosPdfDictionary()
        {
            return null;
        }
    }
}
