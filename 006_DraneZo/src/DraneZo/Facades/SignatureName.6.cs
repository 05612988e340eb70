using System;
using DraneZo.Forms;

namespace DraneZo.Facades
{
	/// <summary>
	/// Represents signature name.
	/// </summary>
	public sealed class SignatureName
    {
        /// <summary>
        /// Stays null when built from names only, until SetSignatureField is called.
        /// </summary>
        SignatureField _signatureField;
        /// <summary>
        /// Represents name of signature field.
        /// </summary>
        public readonly string Name;

        /// <summary>
        /// Represents full name of signature field.
        /// </summary>
        public readonly string FullName;

        /// <summary>
        /// Initializes instance of the <see cref="SignatureName"/> class.
        /// </summary>
        /// <param name="signatureField">The signature field instance.</param>
        internal SignatureName(SignatureField signatureField)
        {
            // A null field gives empty strings, not null, so ToString and equality work on an
            // empty name.
            Name = signatureField != null ? signatureField.PartialName : string.Empty;
            FullName = signatureField != null ? signatureField.FullName : string.Empty;
            SetSignatureField(signatureField);
        }

        /// <summary>
        /// Initializes instance of the <see cref="SignatureName"/> class.
        /// </summary>
        /// <param name="name">Represents short.</param>
        /// <param name="fullName">Represents full name.</param>
        internal SignatureName(string name, string fullName)
        {
            // No field is attached here, so HasSignature is false until SetSignatureField is
            // called.
            Name = name;
            FullName = fullName;
        }

        /// <summary>
        /// Gets a value indicating whether this instance has signature.
        /// </summary>
        /// <value><see cref="bool"/> value. The result of check.</value>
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
            {
                return GetSignatureField().Signature;
            }
            return null;
        }

        /// <summary>
        /// Returns null when there is no sign text or it lacks a "Reason" entry. Otherwise it
        /// returns that entry's canvas.
        /// </summary>
        internal PdfDictionary GetSignatureDictionary()
        {
            PdfDictionary result = GetSignatureField().GetSignText();
            if (result != null && result.ContainsKey("Reason"))
            {
                return result["Reason"].GetCanvas();
            }
            return null;
        }

        /// <summary>
        /// Returns the name.
        /// </summary>
        /// <returns>Current name.</returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Compares with given object.
        /// </summary>
        /// <param name="obj"><see cref="object"/> value.Object to compare.</param>
        /// <returns><see cref="bool"/> value. True is full names are equal.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The class is sealed, so this accepts only another SignatureName.
            if (obj.GetType() != GetType())
                return false;
            SignatureName p = (SignatureName) obj;
            // Equality uses FullName only, ignoring Name and the field, with case-insensitive
            // ordinal comparison. For example, "Form.Sig1" equals "form.sig1". Two null full names
            // are equal.
            return String.Equals(FullName, p.FullName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gets hashcode.
        /// </summary>
        /// <returns><see cref="System.Int32"/>value. Hashcode</returns>
        public override int GetHashCode()
        {
            // Uses the same case-insensitive comparer as Equals, so names that differ only by case
            // hash alike. A null FullName hashes to 0.
            return FullName != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(FullName) : 0;
        }
    }
}
