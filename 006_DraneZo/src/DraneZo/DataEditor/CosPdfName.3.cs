using System;

namespace DraneZo.DataEditor
{
	/// <summary> Represents a name object of PDF.</summary>
	public sealed class CosPdfName : CosPdfPrimitive
	{
		/// <summary>
		/// Never null or empty, which GetHashCode and Equals depend on.
		/// </summary>
		private readonly string _content;

		/// <summary>
		///   Initializes a new instance of the <see cref="T:DraneZo.DataEditor.CosPdfName" /> class.
		///     </summary>
		/// <param name="value">The value of the element.</param>
		public CosPdfName(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				throw new ArgumentOutOfRangeException("value", "The name can't be null or empty.");
			}
			_content = value;
		}

		/// <summary>
		///   Gets the value of the <see cref="T:DraneZo.DataEditor.CosPdfName" /> .
		///     </summary>
		/// <returns>
		///   An string that represents the value of the  <see cref="T:DraneZo.DataEditor.CosPdfName" />.
		///     </returns>
		public string Value
		{
			get
			{
				return _content;
			}
		}

		/// <summary>Gets the <see cref="T:DraneZo.DataEditor.CosPdfName" />.</summary>
		/// <returns>The <see cref="T:DraneZo.DataEditor.CosPdfName" />.</returns>
		public override CosPdfName ToCosPdfName()
		{
			return this;
		}

		/// <summary>Returns the name of the PDF dictionary entry.</summary> <returns>Name of the PDF dictionary entry.</returns>
		public override string ToString()
		{
			// Writes the name with a leading slash, e.g. "Type" becomes "/Type".
			return "/" + _content;
		}

		/// <summary>
		/// Returns the hash code for the current <see cref="T:DraneZo.DataEditor.CosPdfName" />.
		/// </summary>
		/// <returns>
		/// The hash code for the current <see cref="T:DraneZo.DataEditor.CosPdfName" />.
		/// </returns>
		public override int GetHashCode()
		{
			return _content.GetHashCode();
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current <see cref="T:DraneZo.DataEditor.CosPdfName" />.
		/// </summary>
		/// <param name="obj">The object to compare with the current <see cref="T:DraneZo.DataEditor.CosPdfName" />.</param>
		/// <returns>
		///     <see langword="true" /> if the specified object is equal to the  <see cref="T:DraneZo.DataEditor.CosPdfName" />; otherwise, <see langword="false" />.
		///     </returns>
		public override bool Equals(object obj)
		{
			if (!(obj is CosPdfName cosPdfName))
			{
				return false;
			}
			// Ordinal, case-sensitive comparison, so "Type" and "type" differ.
			return _content.Equals(cosPdfName._content);
		}

		internal override IDocumentObject ToNativeObject(INodeBase infrastructure)
		{
			return new PdfName(_content);
		}
	}
}
