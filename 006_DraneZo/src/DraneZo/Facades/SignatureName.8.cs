using System;
using DraneZo.Forms;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represents helper class for the signature name, excluding document and/or data.
    /// </summary>
    public sealed class SignatureName
    {
        /// <summary>
        /// The pdf signature's name.
        /// </summary>
        /// <seealso cref="FullName"/>
        public readonly string Name;

        /// <summary>
        /// The pdf signature's full name.
        /// </summary>
        /// <seealso cref="Name"/>
        public readonly string FullName;

        private SignatureField _field;

        /// <summary>
        /// A null field gives empty names and no attached field, so HasSignature is false.
        /// </summary>
        internal SignatureName(SignatureField field)
        {
            Name = field == null ? string.Empty : field.PartialName;
            FullName = field == null ? string.Empty : field.FullName;
            SetSignatureField(field);
        }

        /// <summary>
        /// An instance built from names alone has no field, so HasSignature is false until
        /// SetSignatureField attaches one.
        /// </summary>
        internal SignatureName(string name, string fullName)
        {
            Name = name;
            FullName = fullName;
        }

        /// <summary>
        /// Determines whether this document signature contains signature data.
        /// </summary>
        public bool HasSignature
        {
            get { return GetSignature() != null; }
        }

        internal SignatureField GetSignatureField()
        {
            return _field;
        }

        internal void SetSignatureField(SignatureField field)
        {
            _field = field;
        }

        internal Signature GetSignature()
        {
            // Without an attached field there is no signature, and null is returned instead of
            // throwing.
            if (GetSignatureField() == null) return null;
            return GetSignatureField().Signature;
        }

        internal SignatureValueMap GetSignatureData()
        {
            SignatureValueMap dictionary = GetSignatureField().ValueOrDefault;
            // Returns null when the field has no value map or the map has no V entry.
            if (dictionary == null || !dictionary.ContainsKey(Signature.V)) return null;
            return dictionary[Signature.V].ToDictionary();
        }

        /// <summary>
        /// Returns the name of the signature.
        /// </summary>
        /// <returns>The name of the signature.</returns>
        /// <seealso cref="SignatureName.FullName"/>
        /// <seealso cref="SignatureName.GetHashCode"/>
        /// <seealso cref="SignatureName.Equals"/>
        public override string ToString()
        {
            // ToString returns the partial Name. Two instances can print the same text yet be
            // unequal when their FullName values differ.
            return Name;
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="object"/>. For more information about implementing the <see cref="object.Equals(object)"/> method.
        /// </summary>
        /// <param name="obj">The <see cref="SignatureName"/> to compare with the current <see cref="object"/>.</param>
        /// <returns>true if the specified <see cref="object"/> is equal to the current <see cref="object"/>, false otherwise.</returns>
        /// <seealso cref="SignatureName.FullName"/>
        /// <seealso cref="Equals(Object)"/>
        /// <seealso cref="SignatureName.ToString"/>
        public override bool Equals(object obj)
        {
            // Equality depends only on FullName, compared ordinally and ignoring case, e.g.
            // "Form.Sig1" equals "form.sig1". Name and the attached field play no part.
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required. The class is sealed, so only other SignatureName
            // instances can compare equal.
            if (obj.GetType() != GetType()) return false;

            SignatureName value = (SignatureName)obj;
            return String.Equals(FullName, value.FullName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Serves as a hash function for the SignatureName type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="object"/>.</returns>
        /// <seealso cref="SignatureName.FullName"/>
        /// <seealso cref="SignatureName.GetHashCode"/>
        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(FullName);
        }
    }
}
