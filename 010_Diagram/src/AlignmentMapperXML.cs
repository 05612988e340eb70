using System;

using Aspose.Diagram;

/// <summary>
/// This class encapsulates alignment property of a shape
/// @since 1.0.7.310
/// </summary>
internal sealed class AlignmentMapperXML : FormulaRecordReader
{
	/// <summary>
	/// Align Object </summary>
	private readonly Aspose.Diagram.Align align;
	/// <summary>
	/// Align data block </summary>
	private readonly byte[] data;

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="context"> Drawing collections </param>
	/// <param name="align"> Align object </param>
	/// <param name="segment"> data block </param>
	public AlignmentMapperXML(DocumentContext2 context, Aspose.Diagram.Align align, BlockSegment segment) : base(context, segment.GetData(), align.actj(), 56)
	{
		this.align = align;
		data = segment.GetData();
	}

	/// <summary>
	/// Compare align to the master's align and read the block state
	/// @since 1.0.7.310
	/// </summary>
	protected override void OnEndRead()
	{
		// Byte 55 of the block holds the per-property flags; bits 1,2,4,8,16,32 cover left,
		// center, right, top, middle and bottom in turn.
		int flags = data[55];
		Align master = this.GetMasterShape() == null ? null : this.GetMasterShape().Align;
		ResolveUnitFormula(align.AlignLeft.Ufe, master == null ? null : master.AlignLeft.Ufe, 0, flags, 1);
		ResolveUnitFormula(align.AlignCenter.Ufe, master == null ? null : master.AlignCenter.Ufe, 1, flags, 2);
		ResolveUnitFormula(align.AlignRight.Ufe, master == null ? null : master.AlignRight.Ufe, 2, flags, 4);
		ResolveUnitFormula(align.AlignTop.Ufe, master == null ? null : master.AlignTop.Ufe, 3, flags, 8);
		ResolveUnitFormula(align.AlignMiddle.Ufe, master == null ? null : master.AlignMiddle.Ufe, 4, flags, 16);
		ResolveUnitFormula(align.AlignBottom.Ufe, master == null ? null : master.AlignBottom.Ufe, 5, flags, 32);
	}

	/// <summary>
	/// Have data block re-written
	/// @since 1.1.0
	/// </summary>
	protected override void __n7fb7938691605ba2e77dbec2()
	{
		// Each property spans 9 bytes: its formula at a multiple of 9 and its value one byte
		// later, for example 18 and 19 for AlignRight.
		UpdateAlignLeft();
		UpdateAlignCenter();
		UpdateAlignRight();
		UpdateAlignTop();
		UpdateAlignMiddle();
		UpdateAlignBottom();
	}

	private void UpdateAlignLeft()
	{
		ReadValue(align.AlignLeft.Ufe, 0);
		ReadValue(align.AlignLeft, 1);
	}

	private void UpdateAlignCenter()
	{
		ReadValue(align.AlignCenter.Ufe, 9);
		ReadValue(align.AlignCenter, 10);
	}

	private void UpdateAlignRight()
	{
		ReadValue(align.AlignRight.Ufe, 18);
		ReadValue(align.AlignRight, 19);
	}

	private void UpdateAlignTop()
	{
		ReadValue(align.AlignTop.Ufe, 27);
		ReadValue(align.AlignTop, 28);
	}

	private void UpdateAlignMiddle()
	{
		ReadValue(align.AlignMiddle.Ufe, 36);
		ReadValue(align.AlignMiddle, 37);
	}

	private void UpdateAlignBottom()
	{
		ReadValue(align.AlignBottom.Ufe, 45);
		ReadValue(align.AlignBottom, 46);
	}
}
