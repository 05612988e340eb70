using DraneZo.Forms;
using Signature = DraneZo.Forms.Signature;

namespace DraneZo.Facades
{
    /// <summary>
    /// Provides information about signature name for <see cref="PdfFileSignature"/> class
    /// </summary>
    public sealed class SignatureName
    {
        private SignatureField signatureField;

        /// <summary>
        /// Signature name
        /// </summary>
        public readonly string Name;

        /// <summary>
        /// Full name of the signature
        /// </summary>
        public readonly string FullName;

        /// <summary>
        /// A null field gives empty Name and FullName and no attached field, so HasSignature is
        /// false.
        /// </summary>
        internal SignatureName(SignatureField signatureField)
        {
            this.Name = signatureField != null ? signatureField.PartialName : string.Empty;
            this.FullName = signatureField != null ? signatureField.FullName : string.Empty;
            this.SetSignatureField(signatureField);
        }

        /// <summary>
        /// No field is attached, so HasSignature stays false until SetSignatureField is called.
        /// </summary>
        internal SignatureName(string name, string fullName)
        {
            this.Name = name;
            this.FullName = fullName;
        }

        /// <summary>
        /// Determines whether the current signature has signature
        /// </summary>
        public bool HasSignature
        {
            get { return this.GetSignature() != null; }
        }

        internal SignatureField GetSignatureField()
        {
            return this.signatureField;
        }

        internal void SetSignatureField(SignatureField value)
        {
            this.signatureField = value;
        }

        internal Signature GetSignature()
        {
            // No attached field means no signature. A field with no signature also yields null.
            if (this.GetSignatureField() == null)
            {
                return null;
            }
            return this.GetSignatureField().Signature;
        }

        internal IMutableDictionary GetSignatureDictionary()
        {
            // Returns the root of the annotation's AP entry, or null when there is no annotation
            // or it has no AP entry.
            IMutableDictionary dictionary = this.GetSignatureField().GetAnnotation();
            if (dictionary == null || !dictionary.ContainsKey(Constants.AP))
            {
                return null;
            }
            return dictionary[Constants.AP].GetRoot();
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// 
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override string ToString()
        {
            return this.Name;
        }

        #region Overrides of Object

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj)
        {
            // Equality depends only on FullName, compared ordinally and ignoring case: "Sig1"
            // equals "sig1", while Name is never compared. GetHashCode uses the same comparer and
            // must stay consistent with this.
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact runtime type, so objects of any other type are never equal.
            if (obj.GetType() != this.GetType()) return false;
            var other = (SignatureName)obj;
            return string.Equals(this.FullName, other.FullName, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            return System.StringComparer.OrdinalIgnoreCase.GetHashCode(this.FullName);
        }

        #endregion
    }
}
