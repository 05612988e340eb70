using System;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represents signature name.
    /// </summary>
    public sealed class SignatureName
    {
        /// <summary>
        /// Simple name.
        /// </summary>
        public readonly string Name;

        /// <summary>
        /// Full name.
        /// </summary>
        public readonly string FullName;

        /// <summary>
        /// Signature field.
        /// </summary>
        private DraneZo.Forms.SignatureField _SignatureField = null;

        internal SignatureName(DraneZo.Forms.SignatureField field)
        {
            // A null field gives empty strings rather than null for both names. The stored field
            // stays null, so HasSignature is false.
            this.Name = (field == null ? string.Empty : field.PartialName);
            if (field!=null)
                this.FullName = field.FullName; 
            else
                this.FullName = string.Empty;
            SetSignatureField(field);
        }

        /// <summary>
        /// This constructor never sets the field, so HasSignature is false and GetSignature returns
        /// null.
        /// </summary>
        internal SignatureName(string name, string fullName)
        {
            this.Name = name;
            this.FullName = fullName;
        }

        /// <summary>
        /// Gets a value indicating whether a digital signature is associated with this name.
        /// </summary>
        public bool HasSignature
        {
            get { return GetSignature() != null; }
        }

        /// <summary>
        /// Returns signature field.
        /// </summary>
        internal DraneZo.Forms.SignatureField GetSignatureField()
        {
            return _SignatureField;
        }

        /// <summary>
        /// Sets signature field.
        /// </summary>
        internal void SetSignatureField(DraneZo.Forms.SignatureField field)
        {
            _SignatureField = field;
        }


        /// <summary>
        /// Returns digital signature associated with this name or null one if there is no signature.
        /// </summary>
        internal DraneZo.Forms.Signature GetSignature()
        {
            Forms.SignatureField outer = this.GetSignatureField();
            if (null == outer)
                return null;
            return outer.Signature;
        }

        internal MetadataDictionary GetSignatureDictionaryEntry()
        {
            var r_signatureform = this.GetSignatureField().GetS_Form();
            // The V entry is returned only when the form exists and contains it. Otherwise the
            // result is null.
            if (r_signatureform != null && r_signatureform.ContainsName(BaseParams.V))
                return r_signatureform[BaseParams.V].ToDictionary();
            return null;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>Signature name.</returns>
        public override string ToString()
        {
            // This returns the partial name, not the full name.
            return this.Name;
        }

        /// <summary>
        /// Determines whether the specified System.Object is equal to the current System.Object.
        /// </summary>
        /// <param name="obj">
        /// The System.Object to compare with the current System.Object.
        /// </param>
        /// <returns>
        /// True if the specified System.Object is equal to the current System.Object; False, otherwise.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (null == obj)
                return false;
            if (this == obj)
                return true;
            if (obj.GetType() != this.GetType())
                return false;
            SignatureName other = (SignatureName)obj;
            // Equality uses only FullName, compared ordinally and ignoring case. Name and the
            // field are ignored, so "Sig1" equals "SIG1".
            return String.Equals(this.FullName, other.FullName, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current System.Object.</returns>
        public override int GetHashCode()
        {
            // This must use the same case-insensitive comparer as Equals, so that "Sig1" and
            // "SIG1" produce the same hash.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(this.FullName);
        }
    }
}
