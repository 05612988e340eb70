/*
 * Keeps PDF string text together with a flag for hexadecimal form; both take part in equality and
 * in the StringObject built for the engine.
 */
namespace DraneZo.DataEditor
{
	public sealed class CosPdfString : CosPdfPrimitive
	{
		private readonly bool isHexadecimal;

		private readonly string value;

		public bool IsHexadecimal => isHexadecimal;

		public string Value => value;

		public CosPdfString(string value, bool isHexadecimal)
		{
			this.value = value;
			this.isHexadecimal = isHexadecimal;
		}

		public override CosPdfString ToCosPdfString()
		{
			return this;
		}

		public override string ToString()
		{
			return value;
		}

		public override int GetHashCode()
		{
			return value.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			CosPdfString cosPdfString = obj as CosPdfString;
			if (cosPdfString == null)
			{
				return false;
			}
			// The same text in different forms is unequal: hexadecimal AB does not equal literal
			// AB.
			return isHexadecimal == cosPdfString.IsHexadecimal && value.Equals(cosPdfString.value);
		}

		internal override IDomNode ToNativeObject(IExtendedNode node)
		{
			// Unlike names and numbers, the engine object is built with the owner node that the
			// dictionary passes in.
			return new StringObject(node, value, isHexadecimal);
		}
	}
}
