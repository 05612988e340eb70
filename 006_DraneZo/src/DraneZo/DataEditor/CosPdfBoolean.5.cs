using System;

namespace DraneZo.DataEditor
{
	/// <summary>
	/// Represents a Boolean value in a PDF document.
	/// This type uses DraneZo.ICosPdfPrimitive.ToCosPdfBoolean method.
	/// </summary>
	public sealed class CosPdfBoolean : CosPdfPrimitive
	{
		/// <summary>
		/// Equals and GetHashCode both use only this field, so equal instances always hash alike.
		/// </summary>
		private readonly bool value;

		/// <summary>
		/// Gets the Boolean value.
		/// </summary>
		/// <returns>The Boolean value</returns>
		public bool Value
		{
			get
			{

				return this.value;
			}
		}

		internal override IPdfObject ToPdfObject(INodeInfo document)
		{

			// A boolean needs nothing from the document, so the argument is not used.
			return new BooleanObject(this.value);
		}

		/// <summary>
		/// Returns this instance.
		/// </summary>
		/// <returns>This instance.</returns>
		public override CosPdfBoolean ToCosPdfBoolean()
		{

			return this;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.DataEditor.CosPdfBoolean" /> class.
		/// </summary>
		/// <param name="value">The Boolean value to use.</param>
		public CosPdfBoolean(bool value)
		{
			this.value = value;
		}

		/// <summary>
		/// Returns textual representation of this instance.
		/// </summary>
		/// <returns>Textual representation of this instance.</returns>
		public override string ToString()
		{

			// bool.ToString gives "True" or "False", capitalized, unlike the lowercase true and
			// false keywords of PDF syntax.
			return this.value.ToString();
		}

		/// <summary />
		public override int GetHashCode()
		{

			return this.value.GetHashCode();
		}

		/// <summary />
		public override bool Equals(object obj)
		{
			CosPdfBoolean cosPdfBoolean = obj as CosPdfBoolean;
			if (cosPdfBoolean == null)
			{

				return false;
			}

			return this.value == cosPdfBoolean.value;
		}
	}
}
