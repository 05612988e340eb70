/// <summary>
/// Turns a measurement into a CSS value. Kind 35 looks its label up in GetKeywords, and kind 36
/// parses it as a color. Any other kind, or an unknown label, throws.
/// </summary>
internal abstract class CssValueReader : NamedValueParser
{
	#region Methods
	public override CssValue3 ComputeValue(IMeasurement reader, StyleEngine contentCache)
	{
		switch (reader.GetInt16())
		{
			case 35:
				CssValue3 cssValue = GetKeywords().Find(reader.GetLabel());
				if (cssValue == null)
					throw PropertyHandlerBase.CreateIdent(reader.GetLabel());
				return cssValue;
			case 36:
				return ColorParser.Parse(reader.GetLabel());
			default:
				throw PropertyHandlerBase.CreateShort(reader.GetInt16());
		}
	}
	#endregion
}
