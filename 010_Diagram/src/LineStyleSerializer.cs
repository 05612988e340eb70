/// <summary>
/// Reads the line properties of a style from its binary record.
/// </summary>
internal sealed class LineStyleSerializer : FormulaRecordReader
{
	private Aspose.Diagram.Line line;
	/// <summary>
	/// The raw record bytes, which the read methods index at fixed offsets.
	/// </summary>
	private byte[] data;
	/// <summary>
	/// Taken from context.wcf() at construction; ReadLineColor uses it to choose between the two
	/// colour layouts.
	/// </summary>
	private int version;

	public LineStyleSerializer(DocumentContext2 context, Aspose.Diagram.Line line, byte[] data)
		: base(context, data, line.Node, 35)
	{
		this.line = line;
		this.data = data;
		version = context.wcf();
	}

	#region ReadSection Implementation
	protected override void OnEndRead()
	{
		// Reads a 32-bit mask at offset 31. Each of the ten cells is given its index 0 to 9 and
		// the bit 1 shifted by that index, for example LineCap gets index 7 and bit 128. The
		// inherited cell is passed when an inherited line exists, and null otherwise.
		int mask = BinaryConverter.ReadInt32(data, 31);
		Aspose.Diagram.Line inherited = GetInheritedLine();
		ResolveUnitFormula(line.LineWeight.Ufe, inherited == null ? null : inherited.LineWeight.Ufe, 0, mask, 1);
		ResolveUnitFormula(line.LineColor.Ufe, inherited == null ? null : inherited.LineColor.Ufe, 1, mask, 2);
		ResolveUnitFormula(line.LinePattern.Ufe, inherited == null ? null : inherited.LinePattern.Ufe, 2, mask, 4);
		ResolveUnitFormula(line.Rounding.Ufe, inherited == null ? null : inherited.Rounding.Ufe, 3, mask, 8);
		ResolveUnitFormula(line.EndArrowSize.Ufe, inherited == null ? null : inherited.EndArrowSize.Ufe, 4, mask, 16);
		ResolveUnitFormula(line.BeginArrow.Ufe, inherited == null ? null : inherited.BeginArrow.Ufe, 5, mask, 32);
		ResolveUnitFormula(line.EndArrow.Ufe, inherited == null ? null : inherited.EndArrow.Ufe, 6, mask, 64);
		ResolveUnitFormula(line.LineCap.Ufe, inherited == null ? null : inherited.LineCap.Ufe, 7, mask, 128);
		ResolveUnitFormula(line.BeginArrowSize.Ufe, inherited == null ? null : inherited.BeginArrowSize.Ufe, 8, mask, 256);
		ResolveUnitFormula(line.LineColorTrans.Ufe, inherited == null ? null : inherited.LineColorTrans.Ufe, 9, mask, 512);
	}
	protected override void __n7fb7938691605ba2e77dbec2()
	{
		// Fills the ten line cells in a fixed order from the record bytes.
		ReadLineWeight();
		ReadLineColor();
		ReadLinePattern();
		ReadRounding();
		ReadEndArrowSize();
		ReadBeginArrow();
		ReadEndArrow();
		ReadLineCap();
		ReadBeginArrowSize();
		ReadLineColorTrans();
	}
	#endregion ReadSection Implementation

	#region inheritance
	/// <summary>
	/// Looks first at the master shape. If its Line is default, the search walks its LineStyle
	/// chain; otherwise its own Line is used. Without a master, it tries waf() and then wad(), each
	/// through FindLine. It returns null when none of these exist.
	/// </summary>
	private Aspose.Diagram.Line GetInheritedLine()
	{
		Aspose.Diagram.Line result = null;
		if (GetMasterShape() != null)
		{
			if (GetMasterShape().Line.IsDefault)
				result = FindLine(GetMasterShape().LineStyle);
			else
				result = GetMasterShape().Line;
		}
		else if (GetShapeState().waf() != null)
		{
			result = FindLine(GetShapeState().waf().LineStyle);
		}
		else if (GetShapeState().wad() != null)
		{
			result = FindLine(GetShapeState().wad().LineStyle);
		}
		return result;
	}
	/// <summary>
	/// Follows LineStyle links and stops at the first Line that is not default. If every Line is
	/// default it returns the last one visited, and a null style gives null.
	/// </summary>
	private Aspose.Diagram.Line FindLine(Aspose.Diagram.StyleSheet style)
	{
		Aspose.Diagram.Line result = null;
		for (; style != null; style = style.LineStyle)
		{
			result = style.Line;
			if (!result.IsDefault)
				break;
		}
		return result;
	}
	#endregion inheritance

	#region read methods
	private void ReadLineWeight()
	{
		ReadValue(line.LineWeight, 1);
	}
	private void ReadLineColor()
	{
		// Records of version 6 or lower keep the colour in the single byte at offset 9, written as
		// an invariant string. Later versions use ReadValue at offset 10.
		if (version <= 6)
		{
			line.LineColor.Value = DataConversionHelper.ByteToInvariantString(data[9]);
			return;
		}
		ReadValue(line.LineColor, 10);
	}
	private void ReadLinePattern()
	{
		// Pattern, the two arrow sizes and the colour transparency come from single bytes at fixed
		// offsets, cast or converted directly.
		line.LinePattern.Value = (Aspose.Diagram.LinePatternValue)data[10];
	}
	private void ReadRounding()
	{
		ReadValue(line.Rounding, 12);
	}
	private void ReadEndArrowSize()
	{
		line.EndArrowSize.Value = (Aspose.Diagram.ArrowSizeValue)data[20];
	}
	private void ReadBeginArrow()
	{
		ReadRawValue(line.BeginArrow, 21);
	}
	private void ReadEndArrow()
	{
		ReadRawValue(line.EndArrow, 22);
	}
	private void ReadLineCap()
	{
		ReadValue(line.LineCap, 23);
	}
	private void ReadBeginArrowSize()
	{
		line.BeginArrowSize.Value = (Aspose.Diagram.ArrowSizeValue)data[28];
	}
	private void ReadLineColorTrans()
	{
		line.LineColorTrans.Value = DiagramValueConverter.NormalizeUnsignedByte(data[9]);
	}
	#endregion read methods
}	// class LineStyleSerializer
