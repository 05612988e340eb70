/// <summary>
/// Parses a property of kind Overflow as a list of one or two values. Its initial value is a
/// one-item list, and a single value is duplicated when resolving, so resolution always sees a
/// pair.
/// </summary>
internal sealed class SingleListProperty : ValueParserBase
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKeyName()
	{
		return StringDecoder2.GetString(1580376436);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.Overflow;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsInherited()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return new CssValueList(new CssValue3[] { ValueCatalog.Palette.Standard2 });
	}

	public override CssValue3 ComputeValue(IMeasurement a, StyleEngine b)
	{
		CssValueList list = new CssValueList();
		// Each token in the Floor chain is computed by the base parser until the chain ends in
		// null. A third value makes the list too long, and it throws an error built from the
		// list's text.
		while (a != null)
		{
			list.AddItem(base.ComputeValue(a, b));
			a = a.Floor();
		}
		if (list.Length > 2)
		{
			throw CharUtils.DuplicateName(list.CSSText);
		}
		return list;
	}

	public override CssValue3 ResolveValue(Element6 a, StyleEngine b, TextBoundary c, CssStyleDeclaration d, CssValue3 e, int f)
	{
		CssValueList list = (CssValueList)e;
		if (list.Length == 1)
		{
			// For example, a list holding one value becomes a list holding that value twice.
			list.AddItem(list[0]);
		}
		return base.ResolveValue(a, b, c, d, list, f);
	}
}
