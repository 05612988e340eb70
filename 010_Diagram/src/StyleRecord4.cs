/*
 * Holds a style record's flag byte, name, fill and line style headers and arrays of both. IsHidden
 * tests bit 0 of the flags and IsLocked tests bit 1. The arrays start empty rather than null.
 */
using System;

internal sealed class StyleRecord4 : FileHeader3
{
	private byte flags;

	private RecordHeader fillStyle;

	private string name;

	private RecordHeader lineStyle;

	private RecordHeader[] fillStyles = new RecordHeader[0];

	private RecordHeader[] lineStyles = new RecordHeader[0];

	public byte Flags()
	{
		return flags;
	}

	public void SetFlags(byte value)
	{
		flags = value;
	}

	public bool IsHidden()
	{
		// Flags 3 make both this and IsLocked true; flags 2 make only IsLocked true.
		return (byte)(Flags() & 1) != 0;
	}

	public bool IsLocked()
	{
		return (byte)(Flags() & 2) != 0;
	}

	public RecordHeader FillStyle()
	{
		return fillStyle;
	}

	public void SetFillStyle(RecordHeader value)
	{
		fillStyle = value;
	}

	public string Name()
	{
		return name;
	}

	public void SetName(string value)
	{
		name = value;
	}

	public RecordHeader[] FillStyles()
	{
		return fillStyles;
	}

	public void SetFillStyles(RecordHeader[] value)
	{
		fillStyles = value;
	}

	public RecordHeader[] LineStyles()
	{
		return lineStyles;
	}

	public void SetLineStyles(RecordHeader[] value)
	{
		lineStyles = value;
	}

	public RecordHeader LineStyle()
	{
		return lineStyle;
	}

	public void SetLineStyle(RecordHeader value)
	{
		lineStyle = value;
	}

	public override byte __n73ecadbeecc9f8d092c2ae6f()
	{
		return 0;
	}
}
