using System;
using DraneZo;
using DraneZo.Forms;

namespace DraneZo.Facades
{
    /// <summary>
    /// Facade class for signature name. Contains reference on <see cref="SignatureField"/>.
    /// </summary>
    public sealed class SignatureName
    {
        /// <summary>
        /// Signature name.
        /// </summary>
		public readonly string Name;
        /// <summary>
        /// Signature fully qualified name.
        /// </summary>
		public readonly string FullName;

        private SignatureField sigField;

        /// <summary>
        /// A null field gives empty Name and FullName, and HasSignature is then false.
        /// </summary>
        internal SignatureName(SignatureField sigField)
        {
            Name = sigField == null ? string.Empty : sigField.PartialName;
            FullName = sigField == null ? string.Empty : sigField.FullName;
            SetSignatureField(sigField);
        }

        /// <summary>
        /// No field is attached here, so HasSignature is false for names built this way.
        /// </summary>
        internal SignatureName(string name, string value)
        {
            Name = name;
            FullName = value;
        }

        /// <summary>
        /// Determines that signature is actually present.
        /// </summary>
        public bool HasSignature
        {
            get
            {
                // This is true only when a field is attached and that field's Signature is not
                // null.
                return GetSignature() != null;
            }
        }

        internal SignatureField GetSignatureField()
        {
            return sigField;
        }

        internal void SetSignatureField(SignatureField field)
        {
            sigField = field;
        }

        internal Signature GetSignature()
        {
            return GetSignatureField() != null ? GetSignatureField().Signature : null;
        }
		
        /// <summary>
        /// Returns the dictionary stored under the V key of the field. It returns null when the
        /// field has no dictionary or no V entry.
        /// </summary>
        internal IAttributeTable GetSignatureDictionary()
        {
            var sig = GetSignatureField().GetPdfDictionary();

            if (sig == null || !sig.ContainsKey(DraneZo.Constants.V))
                return null;

            return sig[DraneZo.Constants.V].ReleasePdfDictionary();
        }
        /// <summary>
        /// ToString method.
        /// </summary>
        public override string ToString()
        {
            // Returns the partial name, so two different fields can print the same text.
            return Name;
        }

        /// <summary>
        /// Equals method.
        /// </summary>
        /// <param name="obj">Specifies a Object to compare with current SignatureName instance.</param>
        /// <returns>
        /// Boolean value, where True is returned if compared objects are equal and False is returned if Specifies Object type is 
        /// different with current type or Specifies Object doesn't equal to current SignatureName instance.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
				return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (obj.GetType() != GetType())
                return false;

            var other = (SignatureName)obj;

            // Equality uses only FullName, ignoring case. Name is not compared, and the runtime
            // types must match exactly.
            return string.Equals(FullName, other.FullName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// GetHasCode method.
        /// </summary>
        /// <returns>Object hash code.</returns>
        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(FullName);
        }
    }
}
