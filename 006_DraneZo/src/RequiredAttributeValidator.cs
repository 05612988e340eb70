/// <summary>
/// For each configured attribute name that is present on the element, parses its value with
/// FormatterPresets.Dimension and may set an important CssLength3 on the output declaration, with
/// unit code 2 or 5 chosen by GetVisible; absent attributes are skipped.
/// </summary>
internal sealed class RequiredAttributeValidator : AttributeProcessor
{
	private readonly string[] attributeNames;

	public RequiredAttributeValidator(params string[] fonts)
	{
		attributeNames = fonts;
	}

	public void ValidateRequiredAttributes(Element6 sig, CssStyleDeclaration output)
	{
		string[] array = attributeNames;
		foreach (string key in array)
		{
			if (!sig.HasAttribute(key))
			{
				continue;
			}
			Optional2<ValueFlagPair> parsed = FormatterPresets.Dimension.Parse(sig.GetAttribute(key));
			if (!parsed.HasValue())
			{
				if (parsed.GetValue().GetVisible())
				{
					output.SetImportant(key, new CssLength3(parsed.GetValue().GetScale(), 2), null);
				}
				else
				{
					output.SetImportant(key, new CssLength3(parsed.GetValue().GetScale(), 5), null);
				}
			}
		}
	}
}
