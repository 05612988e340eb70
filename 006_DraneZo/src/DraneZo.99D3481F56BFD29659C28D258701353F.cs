/*
 * Exposes a CSS style sheet to script under a name taken from StringTable. It registers two
 * read-only properties and two functions. The getters wrap DOM nodes through ValueConverter, and
 * the functions unpack script arguments and call the sheet.
 */
using System;

internal sealed class StyleSheetBindings : BindingBase<CssStyleSheet>
{
	public override string ScriptName()
	{
		return StringTable.xmn(-74622483);
	}

	protected override void RegisterFunctions(BindingContext<CssStyleSheet>.PropertyBuilder builder)
	{
		builder.fazh(StringTable.xmn(-74622703), ValueKind.ReadOnly, new Func<CssStyleSheet, BindingValue>(GetOwnerRule), null);
		builder.fazh(StringTable.xmn(-74799113), ValueKind.ReadOnly, new Func<CssStyleSheet, BindingValue>(GetCssRules), null);
		builder.fazg(StringTable.xmn(-74799130), new Func<CssStyleSheet, BindingValue[], BindingValue>(InsertRule));
		builder.fazg(StringTable.xmn(-74799337), new Action<CssStyleSheet, BindingValue[]>(DeleteRule));
	}

	private BindingValue GetOwnerRule(CssStyleSheet sheet)
	{
		// Returns null when OwnerRule is absent or not a DomNode2, so script gets no value rather
		// than a wrapper.
		DomNode2 node = sheet.OwnerRule as DomNode2;
		if (node == null)
		{
			return null;
		}
		return ValueConverter.cill(node, bybm()).cilj();
	}

	private BindingValue GetCssRules(CssStyleSheet sheet)
	{
		DomNode2 node = sheet.CSSRules as DomNode2;
		if (node == null)
		{
			return null;
		}
		return ValueConverter.cill(node, bybm()).cilj();
	}

	private BindingValue InsertRule(CssStyleSheet sheet, BindingValue[] args)
	{
		// Needs at least two arguments. The first must already be a string, or the cast throws.
		// The second goes through Convert.ChangeType, so 2.0 becomes 2.
		string text = (string)args[0].abcg();
		int index = (int)Convert.ChangeType(args[1].abcg(), typeof(int));
		long num = sheet.bbmk(text, index);
		return fazb(num);
	}

	private void DeleteRule(CssStyleSheet sheet, BindingValue[] args)
	{
		// Only the first argument is read, and it is converted to int as in InsertRule.
		int index = (int)Convert.ChangeType(args[0].abcg(), typeof(int));
		sheet.bbml(index);
	}
}
