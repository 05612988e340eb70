using System;
using DraneZo.Annotations;
using DraneZo.Forms;

namespace DraneZo.Facades
{
    /// <summary>
    /// Specifies a signature name within <see cref="PdfFileSignature"/> facade.
    /// </summary>
    public sealed class SignatureName
    {
        /// <summary>
        /// Gets an unqualified, vacant signature name. In PDF such a name is called <i>signature field name</i>.
        /// </summary>
        public readonly string Name;

        /// <summary>
        /// Gets the fully qualified signature name. In PDF such a name is called <i>signature field name</i>.
        /// </summary>
        public readonly string FullName;

        DraneZo.Forms.SignatureField field;

        /// <summary>
        /// A null field yields an empty Name and FullName and no attached field, so HasSignature is
        /// false.
        /// </summary>
        internal SignatureName(SignatureField field)
        {
            Name = field == null ? string.Empty : field.PartialName;
            FullName = field != null ? field.FullName : string.Empty;
            SetSignatureField(field);
        }

        /// <summary>
        /// No field is attached here, so HasSignature stays false until SetSignatureField supplies
        /// one.
        /// </summary>
        internal SignatureName(string name, string fullName)
        {
            Name = name;
            FullName = fullName;
        }

        /// <summary>
        /// Gets a value indicating whether this signature contains a digital signature.
        /// </summary>
        public bool HasSignature
        {
            get { return GetSignature() != null; }
        }

        internal SignatureField GetSignatureField()
        {
            return field;
        }

        internal void SetSignatureField(SignatureField value)
        {
            this.field = value;
        }

        internal DraneZo.Forms.Signature GetSignature()
        {
            return GetSignatureField() == null ? null : GetSignatureField().Signature;
        }

        internal IAttributeMap3 GetSignatureEntry()
        {
            IAttributeMap3 widget = GetSignatureField().GetWidget();
            // A missing widget, or a widget without a V entry, means there is no signature value,
            // which is reported as null.
            if (widget == null || !widget.Contains(PdfName.V))
            {
                return null;
            }
            return widget[PdfName.V].GetStreamData();
        }

        /// <summary>
        /// Returns the signature's name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The class is sealed, so this exact type test admits only SignatureName instances.
            if (obj.GetType() != GetType()) return false;
            var other = (SignatureName)obj;
            // Equality uses only FullName, compared ordinally and ignoring case, so "Form.Sig1"
            // equals "form.sig1" whatever Name or the field hold. GetHashCode uses the same
            // comparer so that equal names hash alike.
            return string.Equals(FullName, other.FullName, StringComparison.OrdinalIgnoreCase);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(FullName);
        }
    }
}
