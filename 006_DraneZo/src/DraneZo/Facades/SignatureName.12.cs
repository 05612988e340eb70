using System;
using DraneZo.Forms;

namespace DraneZo.Facades
{
    /// <summary>
    /// This object represents the name of a signature but also holds
    /// a reference to the actual <see cref="T:DraneZo.Forms.SignatureField" /> object (which may not yet exist).
    /// </summary>
    public sealed class SignatureName
    {
      public readonly string Name;
      public readonly string FullName;
      private SignatureField signatureField;

      /// <summary>
      /// Creates a new instance that contains a reference to the specified field.
      /// </summary>
      /// <param name="field">The signature field.</param>
      internal SignatureName(SignatureField field)
      {
        // A null field gives empty names rather than null.
        this.Name = field == null ? string.Empty : field.PartialName;
        this.FullName = field != null ? field.FullName : string.Empty;
        this.SetSignatureField(field);
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="T:DraneZo.Facades.SignatureName" /> class.
      /// </summary>
      /// <param name="partialName">The name.</param>
      /// <param name="fullName">The full name.</param>
      internal SignatureName(string partialName, string fullName)
      {
        // The field reference is left unset, so HasSignature stays false until SetSignatureField
        // is called.
        this.Name = partialName;
        this.FullName = fullName;
      }

      /// <summary>Test if the underlying field contains a signature.</summary>
      public bool HasSignature => this.GetSignature() != null;

      internal SignatureField GetSignatureField() => this.signatureField;

      internal void SetSignatureField(SignatureField value) => this.signatureField = value;

      internal Signature GetSignature() => this.GetSignatureField() != null ? this.GetSignatureField().Signature : (Signature) null;

      /// <summary>
      /// Requires a field to be set. Returns the "n" entry of the field's appearance dictionary, or
      /// null when there is no appearance dictionary or no "n" entry.
      /// </summary>
      internal IAttributeMap4 GetSignatureDictionary()
      {
        IAttributeMap4 Collection = this.GetSignatureField().GetAppearanceDictionary();
        return Collection == null || !Collection.ContainsKey("n") ? (IAttributeMap4) null : Collection["n"].ToDictionary();
      }

      /// <summary>
      /// Returns the partial name, not FullName.
      /// </summary>
      public override string ToString() => this.Name;

      public override bool Equals(object obj)
      {
        if (obj == null)
          return false;
        if (object.ReferenceEquals((object) this, obj))
          return true;
        // Equality requires the exact same type and compares FullName ignoring case.
        return obj.GetType() == this.GetType() && string.Equals(this.FullName, ((SignatureName) obj).FullName, StringComparison.OrdinalIgnoreCase);
      }

      public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(this.FullName);
    }
}
