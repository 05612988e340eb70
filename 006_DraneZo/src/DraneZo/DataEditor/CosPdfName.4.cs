using System;
using DraneZo;
using DraneZo.DataEditor;

namespace DraneZo.DataEditor
{
    /// <summary>
    /// Represents a PDF name primitive public API wrapper.
    /// </summary>
    public sealed class CosPdfName : CosPdfPrimitive
    {
        /// <summary>
        /// Stored without the leading slash and never null or empty.
        /// </summary>
        readonly string name;

        /// <summary>
        /// Initializes a new instance of the <see cref="CosPdfName"/> class.
        /// </summary>
        /// <param name="value">The name value. The leading slash must not be included.</param>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="value"/> is <c>null</c> or empty.</exception>
        public CosPdfName(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                // Empty names are rejected because a PDF name needs at least one character after
                // the slash.
                throw new ArgumentOutOfRangeException(nameof(value), "PDF name value is required.");
            }

            name = value;
        }

        /// <summary>
        /// Gets the raw PDF name value without the leading forward slash.
        /// </summary>
        public string Value
        {
            get
            {
                return this.name;
            }
        }

        /// <summary>
        /// Converts this instance to <c>CosPdfName</c>.
        /// </summary>
        /// <returns>The same instance.</returns>
        public override CosPdfName ToCosPdfName()
        {
            return this;
        }

        /// <summary>
        /// Returns a string representation with a leading '/' prefix.
        /// </summary>
        public override string ToString()
        {
            // Example: a name "Type" prints as "/Type".
            return "/" + this.name;
        }

        /// <summary>
        /// Returns a hash code for the name.
        /// </summary>
        public override int GetHashCode()
        {
            return this.name.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as CosPdfName;
            if (other == null)
            {
                return false;
            }

            // Uses an ordinal, case-sensitive comparison, which matches the hash from
            // string.GetHashCode.
            return this.name.Equals(other.name);
        }

        internal override INode2 ToCosObject(IDocumentContext context)
        {
            // Writes the stored text without a slash. PdfName receives the bare value.
            return new PdfName(this.name);
        }
    }
}
