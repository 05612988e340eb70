/*
 * Holds a non-empty PDF name string as an immutable value that compares by its text and converts
 * back to an engine NameObject.
 */
namespace DraneZo.DataEditor
{
	public sealed class CosPdfName : CosPdfPrimitive
	{
		private readonly string value;

		public string Value => value;

		public CosPdfName(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				// Null and empty names are rejected with ArgumentOutOfRangeException.
				throw new System.ArgumentOutOfRangeException(StringTable.GetString(-701849121), StringTable.GetString(-701849134));
			}
			this.value = value;
		}

		public override CosPdfName ToCosPdfName()
		{
			return this;
		}

		public override string ToString()
		{
			// Prefixes the name with a fixed table string.
			return StringTable.GetString(-702301834) + value;
		}

		public override int GetHashCode()
		{
			// Hashing the same text that Equals compares keeps the two consistent.
			return value.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			CosPdfName cosPdfName = obj as CosPdfName;
			if (cosPdfName == null)
			{
				return false;
			}
			return value.Equals(cosPdfName.value);
		}

		internal override IDomNode ToNativeObject(IExtendedNode node)
		{
			return new NameObject(value);
		}
	}
}
