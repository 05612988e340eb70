using System;
using DraneZo.Forms;

namespace DraneZo.Facades
{
	/// <summary>
	/// Signature associated with the field.
	/// </summary>
	public sealed class SignatureName
	{
		private SignatureField signatureField;

		/// <summary>
		/// Relative name of the signature.
		/// </summary>
		public readonly string Name;
		/// <summary>
		/// The full name of the signature.
		/// </summary>
		public readonly string FullName;

		internal SignatureName(SignatureField field)
		{
			// A null field gives empty names, and HasSignature is then false.
			Name = field != null ? field.PartialName : string.Empty;
			FullName = field != null ? field.FullName : string.Empty;

			SetSignatureField(field);
		}

		internal SignatureName(string name, string fullName)
		{
			// Built this way, the object has no field, so GetSignature returns null and
			// HasSignature is false.
			Name = name;
			FullName = fullName;
		}

		/// <summary>
		/// Have signature in field?
		/// </summary>
		public bool HasSignature => GetSignature() != null;

		internal SignatureField GetSignatureField()
		{
			return signatureField;
		}

		internal void SetSignatureField(SignatureField field)
		{
			this.signatureField = field;
		}

		internal Signature GetSignature()
		{
			return GetSignatureField()?.Signature;
		}

		internal BorderStyle2 GetSignatureDictionary()
		{
			var sigDict = GetSignatureField().GetTerminalFieldHighLevelDict();

			// A missing FT entry, or one that is not a string, is treated as a non-signature
			// field.
			if (sigDict == null || !sigDict.IsString("FT"))
				return null;

			var ftps = sigDict["FT"].GetString();

			// V is read only when FT equals "Sig" exactly.
			return ftps == "Sig" ? sigDict["V"].GetDict() : null;
		}

		/// <summary>
		/// Relative name
		/// </summary>
		/// <returns>Relative name</returns>
		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Simple test of equals
		/// </summary>
		/// <param name="obj">Object for the test</param>
		/// <returns>Result of test</returns>
		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != GetType()) return false;

			var p = (SignatureName)obj;
			// Equality uses FullName alone, compared ordinally and ignoring case, so "Sig1" and
			// "SIG1" are equal whatever Name holds.
			return string.Equals(FullName, p.FullName, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Own implementation of GetHashCode
		/// </summary>
		/// <returns>Hash of object</returns>
		public override int GetHashCode()
		{
			// This must use the same comparer as Equals so that equal instances hash alike in
			// dictionaries and sets.
			return StringComparer.OrdinalIgnoreCase.GetHashCode(FullName);
		}
	}
}
