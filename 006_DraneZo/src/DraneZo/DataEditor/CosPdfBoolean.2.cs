using System;

namespace DraneZo.DataEditor
{
    /// <summary>
    /// Represents a boolean (true or false) PDF object.
    /// </summary>
    public sealed class CosPdfBoolean : CosPdfPrimitive
    {
        /// <summary>
        /// The value never changes after construction, so the hash code stays stable and the object
        /// can serve as a dictionary key.
        /// </summary>
        private readonly bool value;

        /// <summary>
        /// Constructs a PDF boolean object.
        /// </summary>
        /// <param name="value">A value of a PDF boolean object.</param>
        public CosPdfBoolean(bool value)
        {
            this.value = value;
        }

        /// <summary>
        /// Gets a value of a PDF boolean object.
        /// </summary>
        public bool Value { get { return this.value; } }

        /// <summary>
        /// Gets this.
        /// </summary>
        /// <returns>This.</returns>
        public override CosPdfBoolean ToCosPdfBoolean() { return this; }
        
        /// <summary>
        /// Gets string representation of a value of this PDF boolean object.
        /// </summary>
        /// <returns>String representation of a value of this PDF boolean (true or false).</returns>
        public override string ToString()
        {
            // bool.ToString yields "True" or "False" with a capital letter, not the lowercase PDF
            // keywords.
            return this.value.ToString();
        }

        /// <summary>
        /// Gets a hash code of this.
        /// </summary>
        /// <returns>A hashcode for this PDF boolean.</returns>
        public override int GetHashCode()
        {
            return this.value.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified object is equal to this PDF boolean.
        /// </summary>
        /// <param name="obj">The object to compare with this PDF boolean.</param>
        /// <returns>true if the specified object is equal to this PDF boolean; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Equality is by value only: null or any other type gives false, and two separate
            // CosPdfBoolean(true) instances are equal.
            CosPdfBoolean other = obj as CosPdfBoolean;
            if(other == null)
                return false;

            return this.value == other.value;
        }

        internal override PdfObject ToNative(INodeContainer access)
        {
            // A new PdfBoolean is created on every call.
            return new PdfBoolean(this.value);
        }
    }
}
