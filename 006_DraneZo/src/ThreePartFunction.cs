/// <summary>
/// A primitive value with type code 25 that holds an identifier, an optional list-style value and a
/// separator. It is exposed as a CounterDefinition and as function-style text. Assigning CSSText
/// always throws.
/// </summary>
internal sealed class ThreePartFunction : NotSupportedWriter
{
	private CssPrimitiveValue identifier;

	private CssPrimitiveValue listStyle;

	private CssPrimitiveValue separator;

	internal ThreePartFunction(CssPrimitiveValue identifier, CssPrimitiveValue listStyle, CssPrimitiveValue separator)
		: base(25)
	{
		this.identifier = identifier;
		this.listStyle = listStyle;
		this.separator = separator;
	}

	public override CounterDefinition GetCounterValue()
	{
		// A null list style is passed through as null. The identifier and separator must be
		// non-null.
		return new CounterDefinition(identifier.GetStringValue(), ((CssValue3)listStyle != (CssValue3)null) ? listStyle.GetStringValue() : null, separator.GetStringValue());
	}

	public override string CSSText
	{
		get
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			stringBuilder.Append(StringDecoder2.GetString(1580381721));
			stringBuilder.Append(identifier.GetStringValue());
			stringBuilder.Append(StringDecoder2.GetString(1580704150));
			// The text writes the separator before the list style, the opposite of the
			// constructor's argument order. When the list style is null, the text ends after the
			// separator and is then closed with ')'.
			stringBuilder.Append(separator.GetStringValue());
			if ((CssValue3)listStyle != (CssValue3)null)
			{
				stringBuilder.Append(StringDecoder2.GetString(1580704150));
				stringBuilder.Append(listStyle.GetStringValue());
			}
			stringBuilder.Append(')');
			return stringBuilder.ToString();
		}
		set
		{
			ThrowHelper.ThrowError15();
		}
	}
}
