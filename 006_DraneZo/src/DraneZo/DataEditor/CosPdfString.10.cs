using System;

namespace DraneZo.DataEditor
{
	/// <summary>
	/// Represents the string object in the PDF document.
	/// This type uses DraneZo.ICosPdfPrimitive.ToCosPdfString method;
	/// </summary>
	public sealed class CosPdfString : CosPdfPrimitive
	{
		private readonly bool isHexadecimal;

		private readonly string value;

		/// <summary>
		/// Gets the actual formatted value of a CosPdfString.
		/// </summary>
		/// <returns>true if the CosPdfString in hexadecimal format; otherwise, false.</returns>
		public bool IsHexadecimal
		{
			get
			{

				return this.isHexadecimal;
			}
		}

		/// <summary>
		/// Gets the actual value of a CosPdfString.
		/// </summary>
		/// <returns>The actual value of a CosPdfString instance.</returns>
		public string Value
		{
			get
			{

				return this.value;
			}
		}

		internal override IPdfObject ToPdfObject(INodeInfo document)
		{
			// Unlike the other primitives, a string needs the document to build its PDF object.
			PdfString obj = new PdfString(document, this.value, this.isHexadecimal);

			return obj;
		}

		/// <summary>
		/// Returns this instance.
		/// </summary>
		/// <returns>This instance.</returns>
		public override CosPdfString ToCosPdfString()
		{

			return this;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.DataEditor.CosPdfString" /> class.
		/// </summary>
		/// <param name="value">The string value to use.</param><param name="isHexadecimal">If set to true then value is assumed to be in hexadecimal format.</param>
		public CosPdfString(string value, bool isHexadecimal)
		{
			// The value is stored as given; for hex strings it is neither checked for hex digits
			// nor converted here.
			this.value = value;
			this.isHexadecimal = isHexadecimal;
		}

		/// <summary>
		/// Converts the value of this instance to a corresponding <see cref="T:System.String" /> value.
		/// </summary>
		/// <returns>A corresponding <see cref="T:System.String" /> value.</returns>
		public override string ToString()
		{

			return this.value;
		}

		/// <summary />
		public override int GetHashCode()
		{

			// Hashes the text only. Equals also checks the hex flag, so equal instances still hash
			// alike.
			return this.value.GetHashCode();
		}

		/// <summary />
		public override bool Equals(object obj)
		{
			CosPdfString cosPdfString = obj as CosPdfString;
			if (cosPdfString == null)
			{

				return false;
			}

			// The same text in hex and in literal form counts as two different strings.
			return this.isHexadecimal == cosPdfString.IsHexadecimal && this.value.Equals(cosPdfString.value);
		}
	}
}
