using System;
using DraneZo.Forms;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represents the signature name.
    /// </summary>
    public sealed class SignatureName
    {
        private SignatureField _signatureField;

        /// <summary>
        /// Gets the partial name of the signature.
        /// </summary>
        public readonly string Name;

        /// <summary>
        /// Gets the full signature name, including all parent fields.
        /// </summary>
        public readonly string FullName;

        internal SignatureName(SignatureField signatureField)
        {
            // A null field yields empty Name and FullName instead of throwing, and leaves no field
            // attached.
            Name = signatureField == null ? string.Empty : signatureField.PartialName;
            FullName = signatureField == null ? string.Empty : signatureField.FullName;
            SetSignatureField(signatureField);
        }

        /// <summary>
        /// No field is attached here, so GetSignature returns null and HasSignature is false for
        /// names built this way.
        /// </summary>
        internal SignatureName(string name, string fullName)
        {
            Name = name;
            FullName = fullName;
        }

        /// <summary>
        /// Gets a value indicating whether this signature name has an associated digital signature.
        /// </summary>
        public bool HasSignature
        {
            get
            {
                // True only when a field is attached and that field reports a signature.
                return GetSignature() != null;
            }
        }

        internal SignatureField GetSignatureField()
        {
            return _signatureField;
        }

        internal void SetSignatureField(SignatureField signatureField)
        {
            _signatureField = signatureField;
        }

        internal Signature GetSignature()
        {
            if (GetSignatureField() != null)
                return GetSignatureField().Signature;
            return null;
        }

        internal INodeCollection GetSignatureDictionary()
        {
            // Expects an attached field, which only the SignatureField constructor or
            // SetSignatureField provides.
            var value = GetSignatureField().GetValue();
            // The signature dictionary lives under the field's V entry. A field without a value or
            // without V yields null.
            if (value == null || !value.ContainsKey("V"))
                return null;
            return value["V"].AsCollection();
        }

        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        /// <returns>
        /// A string representation of this object.
        /// </returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// true if the specified object is equal to the current object; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            // Only exact SignatureName instances compare equal; a subclass or other type returns
            // false before any cast.
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            var other = (SignatureName)obj;
            // Identity is the full name with case ignored. Two fields with the same partial name
            // under different parents are therefore distinct.
            return string.Equals(FullName, other.FullName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current object.
        /// </returns>
        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(FullName);
        }
    }
}
