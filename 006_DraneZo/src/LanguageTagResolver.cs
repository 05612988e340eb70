/// <summary>
/// Splits a hyphenated tag: id 134 yields the part before the first hyphen, and id 81 the part
/// between the first hyphen and any second one, so "zh-Hans-CN" gives "zh" and "Hans". Id 134 with
/// no hyphen returns the input unchanged, and every other case returns null.
/// </summary>
internal sealed class LanguageTagResolver : StyleResolverBase
{
	public override IBlendResult ResolveLanguage(int propertyId, IBlendResult value, FactoryBase2 factory, ChainedScope scope)
	{
		string text = value.GetText();
		int num = text.IndexOf('-');
		if (propertyId == 134)
		{
			if (num == -1)
			{
				return value;
			}
			return IGlyphSource2.Create(StringHelper.SubstringBetween(text, 0, num));
		}
		if (propertyId == 81 && num != -1)
		{
			int num2 = text.IndexOf('-', num + 1);
			if (num2 != -1)
			{
				return IGlyphSource2.Create(StringHelper.SubstringBetween(text, num + 1, num2));
			}
			return IGlyphSource2.Create(text.Substring(num + 1));
		}
		return null;
	}
}
