using System;

namespace DraneZo.DataEditor
{
	/// <summary>
	/// Set of predefined names are used in DraneZo to represent values.
	/// This type uses DraneZo.ICosPdfPrimitive.ToCosPdfName method.
	/// </summary>
	public sealed class CosPdfName : CosPdfPrimitive
	{
		private readonly string value;

		/// <summary>
		/// Gets the string value of an <see cref="T:DraneZo.DataEditor.CosPdfName" />.
		/// </summary>
		/// <returns>The string value of an <see cref="T:DraneZo.DataEditor.CosPdfName" />.</returns>
		public string Value
		{
			get
			{

				return this.value;
			}
		}

		internal override IPdfObject ToPdfObject(INodeInfo document)
		{
			// The stored string is passed on as given; nothing here adds or strips a leading
			// slash.
			NameObject2 obj = new NameObject2(this.value);

			return obj;
		}

		/// <summary>
		/// Returns this instance.
		/// </summary>
		/// <returns>This instance.</returns>
		public override CosPdfName ToCosPdfName()
		{

			return this;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.DataEditor.CosPdfName" /> class. Predefined names are used in DraneZo to represent values.
		/// </summary>
		/// <param name="value">The string value to use. The length of parameter should be not null or Empty.</param><exception cref="T:System.ArgumentOutOfRangeException">The length of parameter is null or Empty</exception>
		public CosPdfName(string value)
		{
			// Null and empty are both rejected, so value is never null and GetHashCode, Equals and
			// ToString cannot throw on it.
			if (string.IsNullOrEmpty(value))
			{
				throw new ArgumentOutOfRangeException("value", "The value can't be null or Empty");
			}
			this.value = value;
		}

		/// <summary>
		/// Return the textual representation of this instance.
		/// </summary>
		/// <returns>The textual representation of this instance.</returns>
		public override string ToString()
		{

			// Adds a prefix, so "Type" prints as "Name: Type"; use Value for the bare name.
			return string.Format("Name: {0}", this.value);
		}

		/// <summary />
		public override int GetHashCode()
		{

			return this.value.GetHashCode();
		}

		/// <summary />
		public override bool Equals(object obj)
		{
			CosPdfName cosPdfName = obj as CosPdfName;
			if (cosPdfName == null)
			{

				return false;
			}

			// string.Equals compares ordinally and case-sensitively, so "Type" and "type" are
			// different names.
			return this.value.Equals(cosPdfName.value);
		}
	}
}
