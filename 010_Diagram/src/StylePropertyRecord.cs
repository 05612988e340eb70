/*
 * Reads a StyleProp's three enable values and resolves their formulas against an inherited
 * StyleProp, using byte 4 as a mask with bits 1, 2 and 4 for line, fill and text.
 */
using Aspose.Diagram;

internal sealed class StylePropertyRecord : FormulaRecordReader
{
	private StyleProp styleProp;
	private byte[] data;

	public StylePropertyRecord(DocumentContext2 context, StyleProp styleProp, byte[] data) : base(context, data, styleProp.afue(), 5)
	{
		this.styleProp = styleProp;
		this.data = data;
	}

	protected override void OnEndRead()
	{
		int flags = data[4];
		StyleProp inherited = FindInheritedStyleProp();
		ResolveUnitFormula(styleProp.EnableLineProps.Ufe, inherited == null ? null : inherited.EnableLineProps.Ufe, 0, flags, 1);
		ResolveUnitFormula(styleProp.EnableFillProps.Ufe, inherited == null ? null : inherited.EnableFillProps.Ufe, 1, flags, 2);
		ResolveUnitFormula(styleProp.EnableTextProps.Ufe, inherited == null ? null : inherited.EnableTextProps.Ufe, 2, flags, 4);
	}

	protected override void __n7fb7938691605ba2e77dbec2()
	{
		ReadEnableLineProps();
		ReadEnableFillProps();
		ReadEnableTextProps();
	}

	private StyleProp FindInheritedStyleProp()
	{
		StyleProp result = null;
		// Walks the FillStyle chain from the shape state's wad() and stops at the first StyleProp
		// whose afug() is false. If all are true, the last one is used; with no chain the result
		// is null.
		for (StyleSheet sheet = GetShapeState().wad() == null ? null : GetShapeState().wad().FillStyle; sheet != null; sheet = sheet.FillStyle)
		{
			result = sheet.StyleProp;
			if (!result.afug())
			{
				break;
			}
		}
		return result;
	}

	private void ReadEnableLineProps()
	{
		ReadValue(styleProp.EnableLineProps, 0);
	}

	private void ReadEnableFillProps()
	{
		ReadValue(styleProp.EnableFillProps, 1);
	}

	private void ReadEnableTextProps()
	{
		ReadValue(styleProp.EnableTextProps, 2);
	}
}
