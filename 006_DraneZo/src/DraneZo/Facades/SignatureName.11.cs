using System;
using DraneZo.Forms;

namespace DraneZo.Facades
{
    /// <summary>
    /// Class contain signature name.
    /// </summary>
    public sealed class SignatureName
    {
        /// <summary>
        /// Name of signature.
        /// Maybe duplicate in Document.
        /// </summary>
        public readonly string Name;

        /// <summary>
        /// FullSignatureName of field.
        /// </summary>
        public readonly string FullName;

        /// <summary>
        /// Stays null when the object is built from names alone.
        /// </summary>
        private SignatureField _signatureField;
        
        /// <summary>
        /// Create an object of SignatureName.
        /// </summary>
        /// <param name="field">Signature field.</param>
        internal SignatureName(SignatureField field)
        {
            // A null field gives empty names instead of null, so ToString and GetHashCode still
            // have a string to work with.
            Name = field == null ? string.Empty : field.PartialName;
            FullName = field == null ? string.Empty : field.FullName;
            SetSignatureField(field);
        }

        /// <summary>
        /// This constructor attaches no field, so HasSignature is false until SetSignatureField is
        /// called.
        /// </summary>
        internal SignatureName(string name, string fullName)
        {
            Name = name;
            FullName = fullName;
        }

        /// <summary>
        /// Returns "true" if is have a signature.
        /// </summary>
        public bool HasSignature
        {
            get
            {
                return GetSignature() != null;
            }
        }

        internal SignatureField GetSignatureField()
        {
            return _signatureField;
        }
        
        internal void SetSignatureField(SignatureField field)
        {
            _signatureField = field;
        }

        internal Signature GetSignature()
        {
            if (GetSignatureField() != null)
            {
                return GetSignatureField().Signature;
            }

            return null;            
        }

        internal IDictionaryNode GetSignatureProperties()
        {
            IDictionaryNode vDict = GetSignatureField().WidgetDictionary;
            // Returns the parent of the V entry. It returns null when the widget dictionary is
            // missing or has no V key.
            if (vDict != null && vDict.ContainsKey(PdfName.V))
                return vDict[PdfName.V].GetParent();
            return null;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>SignatureName.Name</returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>Result of comparison.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The runtime types must match exactly before the cast below.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            var other = (SignatureName)obj;
            // Only FullName takes part, and case is ignored, so "Form.Sig1" equals "form.sig1".
            // Name and the attached field are not compared.
            return string.Equals(this.FullName, other.FullName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(this.FullName);
        }
    }
}
