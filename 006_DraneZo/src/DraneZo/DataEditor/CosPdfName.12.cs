using System;

namespace DraneZo.DataEditor
{
    /// <summary>
    /// Represents a PDF name primitive.
    /// </summary>
    public sealed class CosPdfName : CosPdfPrimitive
    {
        private readonly string _Name;

        /// <summary>
        /// Initializes a new instance of the <see cref="CosPdfName"/> class.
        /// </summary>
        /// <param name="value">The value of the PDF name.</param>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when the value is null or empty.</exception>
        public CosPdfName(string value)
        {
            // Both null and empty are rejected, so _Name is always set. This lets GetHashCode and
            // Equals use it without null checks.
            if (string.IsNullOrEmpty(value))
            {
                throw new ArgumentOutOfRangeException("value", "Value should not be empty");
            }

            this._Name = value;
        }

        /// <summary>
        /// Gets the value of the PDF name.
        /// </summary>
        public string Value
        {
            get { return this._Name; }
        }

        /// <summary>
        /// Convert CosPdfPrimitive to CosPdfName
        /// </summary>
        /// <returns>Returns converted value or null</returns>
        public override CosPdfName ToCosPdfName()
        {
            return this;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // The "Name: " prefix is only for display. ToNative uses _Name alone.
            return "Name: " + this._Name;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            return this._Name.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>True if the specified object is equal to the current object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            CosPdfName name = obj as CosPdfName;
            if (name == null)
            {
                return false;
            }
            // string.Equals(string) is ordinal and case-sensitive, so "Type" and "type" differ.
            return this._Name.Equals(name._Name);
        }

        internal override PdfObject ToNative(IDocumentNode3 document)
        {
            return new NameObject(this._Name);
        }
    }
}
