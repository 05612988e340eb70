/// <summary>
/// For each configured key the element carries, parses that attribute with the shared color parser.
/// Depending on the parse result, it may set an important style entry under that key, using unit
/// code 2 or 5 according to the visible flag.
/// </summary>
internal sealed class RequiredKeysValidator : AttributeProcessor
{
	private readonly string[] keys;

	public RequiredKeysValidator(params string[] keys)
	{
		this.keys = keys;
	}

	public void Validate(Element6 element, CssStyleDeclaration style)
	{
		string[] array = keys;
		foreach (string key in array)
		{
			if (element.HasAttribute(key))
			{
				Optional2<ValueFlagPair> parsed = FormatterPresets.colorParser.Parse(element.GetAttribute(key));
				if (!parsed.HasValue())
				{
					style.SetImportant(key, parsed.GetValue().GetVisible() ? new CssLength3(parsed.GetValue().GetScale(), 2) : new CssLength3(parsed.GetValue().GetScale(), 5), null);
				}
			}
		}
	}
}
