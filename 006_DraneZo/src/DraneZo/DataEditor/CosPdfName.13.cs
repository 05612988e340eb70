using System;

namespace DraneZo.DataEditor
{
	/// <summary>
	/// Represents a PDF name object.
	/// </summary>
	public sealed class CosPdfName : CosPdfPrimitive
	{
		private readonly string name;

		/// <summary>Initializes a new CosPdfName instance for the specified name.</summary>
		/// <param name="value">The name.</param>
		public CosPdfName(string value)
		{
			// Null and empty are rejected, so name is never null and Equals, GetHashCode and
			// ToString cannot fail on it.
			if (string.IsNullOrEmpty(value))
			{
				throw new ArgumentOutOfRangeException("value", "The name cannot be empty");
			}
			name = value;
		}

		/// <summary>
		/// Represents a string of the name.
		/// </summary>
		public string Value
		{
			get
			{
				return name;
			}
		}

		/// <summary>
		/// Returns the current CosPdfName object.
		/// </summary>
		/// <returns></returns>
		public override CosPdfName ToCosPdfName()
		{
			return this;
		}

		/// <summary>
		/// Returns a string of the current instance in the PDF format.
		/// </summary>
		/// <returns>Returns a string of the current instance in the PDF instance.</returns>
		public override string ToString()
		{
			// For example, a name "Type" is written as "/Type".
			return "/" + name;
		}

		/// <summary>Serves as a hash function for current instance.</summary>
		/// <returns>A hash code for the current CosPdfName instance.</returns>
		public override int GetHashCode()
		{
			return name.GetHashCode();
		}

		/// <summary>Determines whether the specified object is equal to the current instance.</summary>
		/// <param name="obj">The object with which the comparison is done.</param>
		/// <returns>True if the current instance is equal to the parameter else false.</returns>
		public override bool Equals(object obj)
		{
			if (!(obj is CosPdfName cosPdfName))
			{
				return false;
			}
			// string.Equals is ordinal, so names differing only in case are different.
			return name.Equals(cosPdfName.name);
		}

		internal override IPdfObject CreateCosObject(IKeyedSource value)
		{
			// Unlike CosPdfString, the name object does not depend on the source argument.
			CosNameObject cosNameObject = new CosNameObject(name);
			return cosNameObject;
		}
	}
}
