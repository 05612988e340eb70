using DraneZo.Forms;
using System;

namespace DraneZo.Facades
{
    /// <summary>
    /// signature object name as well as original
    /// field part
    /// </summary>
    public sealed class SignatureName
    {
        /// <summary>
        /// full name on signature
        /// </summary>
        public readonly string Name;

        /// <summary>
        /// full tree name of signature
        /// </summary>
        public readonly string FullName;

        private SignatureField _field;

        internal SignatureName(SignatureField field)
        {
            // A null field gives empty strings rather than null, so ToString and equality work on
            // such an instance. HasSignature is false for it.
            Name = ((field == null) ? string.Empty : field.PartialName);
            FullName = ((field == null) ? string.Empty : field.FullName);
            _field = field;
        }

        /// <summary>
        /// No field is attached here, so HasSignature stays false until SetSignatureField is
        /// called. GetSignatureDictionary needs a field to be set.
        /// </summary>
        internal SignatureName(string partialName, string fullName)
        {
            Name = partialName;
            FullName = fullName;
        }

        /// <summary>
        /// indicates if signature name is the name of signature
        /// and not of the field
        /// </summary>
        public bool HasSignature => GetSignature() != null;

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
            // Null when no field is attached or the field holds no signature.
            return GetSignatureField()?.Signature;
        }

        internal IPdfDictionary GetSignatureDictionary()
        {
            IPdfDictionary dedict = GetSignatureField().GetFieldDediction();
            // The entry is looked up by a key from ResourceStrings. The method returns null when
            // the field dictionary or that entry is missing.
            if (dedict == null || !dedict.ContainsKey(ResourceStrings.GetString(643999203)))
            {
                return null;
            }
            return dedict[ResourceStrings.GetString(643999203)].ToMarkup();
        }

        /// <summary>Returns a <see cref="T:System.String" /> that represents this instance.</summary>
        /// <returns>
        ///   <see cref="T:System.String" />
        /// </returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>Determines whether the specified <see cref="T:System.Object" />, is equal to this instance.</summary>
        /// <param name="obj">The <see cref="T:System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="T:System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Equality depends only on FullName compared ordinally and ignoring case. Name and the
            // attached field are ignored, so names from different field objects with the same full
            // name are equal.
            if (obj == null)
            {
                return false;
            }
            if (this == obj)
            {
                return true;
            }
            // Requires the exact runtime type, not a subtype.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            SignatureName signatureName = (SignatureName)obj;
            return string.Equals(FullName, signatureName.FullName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Serves as a hash function for a particular type.</summary>
        /// <returns>
        ///   <see cref="T:System.Int32" />
        /// </returns>
        public override int GetHashCode()
        {
            // Uses the same case-insensitive comparer as Equals, so equal instances hash alike.
            // Change both methods together.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(FullName);
        }
    }
}
