using System;
using DraneZo.Forms;
using Form = DraneZo.Forms.Form;

namespace DraneZo.Facades
{
    /// <summary>
    /// Describes the name of signature.
    /// </summary>
    public sealed class SignatureName
    {
        /// <summary>
        /// The name of signature. Same that in form field name (partialname).
        /// </summary>
        public readonly string Name;
        /// <summary>
        /// The full signature name.
        /// </summary>
        public readonly string FullName;

        private SignatureField _field;

        /// <summary>
        /// A null field gives an empty Name and FullName and no linked signature.
        /// </summary>
        internal SignatureName(SignatureField field)
        {
            Name = field == null ? string.Empty : field.PartialName;
            FullName = field != null ? field.FullName : string.Empty;
            SetSignatureField(field);
        }

        /// <summary>
        /// Builds a name without a field, so HasSignature stays false until SetSignatureField links
        /// one.
        /// </summary>
        internal SignatureName(string name, string fullName)
        {
            Name = name;
            FullName = fullName;
        }

        /// <summary>
        /// True, if this name is linked to signature.
        /// </summary>
        public bool HasSignature
        {
            get { return GetSignature() != null; }
        }

        /// <summary>
        /// The field of this signature.
        /// </summary>
        internal SignatureField GetSignatureField()
        {
            return _field;
        }

        internal void SetSignatureField(SignatureField value)
        {
            _field = value;
        }

        /// <summary>
        /// The signature object.
        /// </summary>
        internal Signature GetSignature()
        {
            return GetSignatureField() != null ? GetSignatureField().Signature : null;
        }

        /// <summary>
        /// A field must be linked before calling. Returns null when the field has no
        /// "Adobe.PPKLite" entry.
        /// </summary>
        internal IDomCollection GetSignatureEntry()
        {
            var schema = GetSignatureField().gvrv();
            if (schema == null || !schema.ContainsKey("Adobe.PPKLite"))
                return null;

            return schema["Adobe.PPKLite"].Classes();
        }

        /// <summary>
        /// The name of signature.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Two names are equal when their full names match ignoring case. Name plays no part, and
        /// objects of any other type are never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != this.GetType())
                return false;
            SignatureName name = (SignatureName)obj;
            return string.Equals(this.FullName, name.FullName, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(this.FullName);
        }
    }
}
