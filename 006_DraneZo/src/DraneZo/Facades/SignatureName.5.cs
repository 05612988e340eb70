/*
 * Identifies a form signature field by its partial name and its full name, and can keep the field
 * itself to reach its signature and signature dictionary. Two instances are equal when their full
 * names match ignoring case. The hash code uses the same comparer, so equal instances behave
 * consistently as dictionary keys.
 */
using System;
using DraneZo.Forms;

namespace DraneZo.Facades
{
	public sealed class SignatureName
	{
		public readonly string Name;

		public readonly string FullName;

		private SignatureField _signatureField;

		public bool HasSignature => GetSignature() != null;

		internal SignatureName(SignatureField signatureField)
		{
			// A null field leaves both names empty, and HasSignature then returns false.
			Name = ((signatureField != null) ? signatureField.PartialName : string.Empty);
			FullName = ((signatureField != null) ? signatureField.FullName : string.Empty);
			SetSignatureField(signatureField);
		}

		/// <summary>
		/// Attaches no field, so GetSignature returns null until SetSignatureField is called.
		/// </summary>
		internal SignatureName(string name, string fullName)
		{
			Name = name;
			FullName = fullName;
		}

		internal SignatureField GetSignatureField()
		{
			return _signatureField;
		}

		internal void SetSignatureField(SignatureField signatureField)
		{
			_signatureField = signatureField;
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
		/// Needs an attached field; returns null when the field's dictionary is missing or does not
		/// contain the looked-up entry.
		/// </summary>
		internal INamedNodeCollection GetSignatureDictionary()
		{
			INamedNodeCollection dictionary = GetSignatureField().hbkl();
			if (dictionary == null || !dictionary.Contains(StringTable.bcuv(516134104)))
			{
				return null;
			}
			return dictionary[StringTable.bcuv(516134104)].GetOwner2();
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
			if (this == obj)
			{
				return true;
			}
			if (obj.GetType() != GetType())
			{
				return false;
			}
			SignatureName signatureName = (SignatureName)obj;
			// Name plays no part; only FullName decides equality.
			return string.Equals(FullName, signatureName.FullName, StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode()
		{
			return StringComparer.OrdinalIgnoreCase.GetHashCode(FullName);
		}
	}
}
