/*
 * Carries a signature form field's partial and full names and can also hold the field, giving
 * access to its signature and its dictionary. Equality and hashing look only at FullName, ignoring
 * case. ToString returns Name.
 */
using System;
using DraneZo.Forms;

namespace DraneZo.Facades
{
	public sealed class SignatureName
	{
		public readonly string Name;

		public readonly string FullName;

		private SignatureField m_signatureField;

		internal SignatureName(SignatureField signatureField)
		{
			// A null field gives empty names instead of nulls.
			Name = ((signatureField != null) ? signatureField.PartialName : string.Empty);
			FullName = ((signatureField != null) ? signatureField.FullName : string.Empty);
			SetSignatureField(signatureField);
		}

		/// <summary>
		/// This constructor leaves the field unset, so HasSignature stays false until
		/// SetSignatureField is called.
		/// </summary>
		internal SignatureName(string name, string fullName)
		{
			Name = name;
			FullName = fullName;
		}

		public bool HasSignature => GetSignature() != null;

		internal SignatureField GetSignatureField()
		{
			return m_signatureField;
		}

		internal void SetSignatureField(SignatureField field)
		{
			m_signatureField = field;
		}

		internal Signature GetSignature()
		{
			if (GetSignatureField() != null)
			{
				return GetSignatureField().Signature;
			}
			return null;
		}

		/// <summary>
		/// Returns the field dictionary's "M" entry as a named collection. It returns null when the
		/// dictionary is missing or has no "M" key.
		/// </summary>
		internal INamedNodeCollection GetSignatureContents()
		{
			INamedNodeCollection dictionary = GetSignatureField().GetDictionary();
			if (dictionary == null || !dictionary.Contains("M"))
			{
				return null;
			}
			return dictionary["M"].AsNamedCollection();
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
			if (obj.GetType() != this.GetType())
			{
				return false;
			}
			SignatureName signatureName = (SignatureName)obj;
			// Ordinal, case-insensitive comparison: names "Sig1" and "SIG1" are equal, whatever
			// Name or the field holds.
			return string.Equals(FullName, signatureName.FullName, StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode()
		{
			// Uses the same case-insensitive comparer as Equals, so instances that are equal also
			// get the same hash code.
			return StringComparer.OrdinalIgnoreCase.GetHashCode(FullName);
		}
	}
}
