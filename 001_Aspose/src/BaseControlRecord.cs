/// <summary>
/// Holds a set of assembly-visible fields for a control record. The constructor presets the
/// inherited bord field, and CopyFrom adds nothing beyond the base class copy.
/// </summary>
internal sealed class BaseControlRecord : ControlCommonData
{
	internal int StartRow;

	internal int EndRow;

	internal int[] Indices;

	internal int[] Values;

	internal int Flags2;

	internal byte Alignment;

	internal int FirstColumn;

	internal int LastColumn;

	internal int Index;

	internal byte[] Data;

	internal byte Mode;

	internal BaseControlRecord()
	{
		bord = -2147483630;
	}

	internal override void CopyFrom(ControlCommonData row, Aspose.Cells.CopyOptions op)
	{
		base.CopyFrom(row, op);
	}
}
