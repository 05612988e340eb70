/// <summary>
/// Parses floats by walking the tokens of an input's source into a FloatBuilder. The overloads
/// without a mode use mode 1, and mode 1 rejects marker tokens.
/// </summary>
internal sealed class FloatValueFactory : ObjectFactoryBase<float>
{
	public override Builder<float> CreateReader(CreationContext context)
	{
		FloatBuilder reader = new FloatBuilder(context);
		return reader;
	}

	public override float ParseValue(CreationContext context, string text)
	{
		return ParseValue(context, text, 1);
	}

	public float ParseValue(CreationContext context, string text, int mode)
	{
		return ParseValue(context, CreateInput(text), mode);
	}

	public override float ParseValue(CreationContext context, ParseInput input)
	{
		return ParseValue(context, input, 1);
	}

	public float ParseValue(CreationContext context, ParseInput input, int mode)
	{
		SourceNode aSource = input.GetSource();
		// An input with no source raises error code 12 before any builder is made.
		if (aSource == null)
		{
			ErrorHelper.ThrowErrorCode12();
		}
		FloatBuilder builder = (FloatBuilder)CreateReader(context);
		ValueAdapter adapter = ValueAdapter.Wrap(aSource);
		// The do-while runs the first token before checking IsResolved, so there is always at
		// least one token to check.
		do
		{
			int tokenType = adapter.GetTarget().GetTokenType();
			switch (tokenType)
			{
				case 15:
					// The first character of the token text is dropped, and the rest is parsed as
					// a long with CultureHolder2.Culture.
					builder.AddRelative(long.Parse(adapter.GetTarget().GetText2().Substring(1), CultureHolder2.Culture));
					break;
				case 17:
					builder.Add(float.Parse(adapter.GetTarget().GetText2(), CultureHolder2.Culture));
					break;
				case 24:
					builder.Add(long.Parse(adapter.GetTarget().GetText2(), CultureHolder2.Culture));
					break;
				// Token type 39 is an error in mode 1; in any other mode it adds a marker. Any
				// token type not listed also raises error code 12.
				case 39:
					if (mode == 1)
					{
						ErrorHelper.ThrowErrorCode12();
					}
					builder.AddMarker();
					break;
				default:
					ErrorHelper.ThrowErrorCode12();
					break;
			}
		}
		while (adapter.IsResolved());
		return builder.GetResult();
	}
}
