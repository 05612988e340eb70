/*
 * Names a signature field by its partial and full names and can optionally hold the field itself.
 * Equality and hashing use only FullName, compared without regard to case. Two instances for the
 * same field are therefore equal whether or not either one holds the field. HasSignature and
 * GetSignature read through the stored field and report no signature when none is held.
 */
using System;
using DraneZo.Forms;

namespace DraneZo.Facades
{
    public sealed class SignatureName
    {
        public readonly string Name;
        public readonly string FullName;
        private SignatureField signatureField;

        /// <summary>
        /// A null field yields two empty names and stores null, so HasSignature is false.
        /// </summary>
        internal SignatureName(SignatureField field)
        {
            Name = field == null ? string.Empty : field.PartialName;
            FullName = field == null ? string.Empty : field.FullName;
            SetSignatureField(field);
        }

        /// <summary>
        /// Leaves the field unset, so HasSignature stays false until SetSignatureField is called.
        /// </summary>
        internal SignatureName(string name, string fullName)
        {
            Name = name;
            FullName = fullName;
        }

        public bool HasSignature
        {
            get { return GetSignature() != null; }
        }

        internal SignatureField GetSignatureField()
        {
            return signatureField;
        }

        internal void SetSignatureField(SignatureField field)
        {
            signatureField = field;
        }

        internal Signature GetSignature()
        {
            if (GetSignatureField() == null)
            {
                return null;
            }
            return GetSignatureField().Signature;
        }

        /// <summary>
        /// Requires a stored field. It returns null when the field's map is missing or lacks the
        /// looked-up key, and otherwise returns the value under that key converted to a map.
        /// </summary>
        internal INameValueMap GetSignatureDictionary()
        {
            INameValueMap map = GetSignatureField().hbvu();
            if (map == null || !map.__nb94a0d23bf64166ccedf2baf(StringTable3.fnyf(-1480041120)))
            {
                return null;
            }
            return map[StringTable3.fnyf(-1480041120)].__n1fc074184ec6d0c8d1fa7a2c();
        }

        public override string ToString()
        {
            return Name;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if ((object)this == obj)
            {
                return true;
            }
            if (obj.GetType() != GetType())
            {
                return false;
            }
            SignatureName other = (SignatureName)obj;
            return string.Equals(FullName, other.FullName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Uses the same ordinal, case-insensitive rule as Equals, so full names "Sig1" and "SIG1"
        /// both compare equal and hash the same.
        /// </summary>
        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(FullName);
        }
    }
}
