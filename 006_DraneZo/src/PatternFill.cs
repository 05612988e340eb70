/*
 * Models a shading pattern as a style and two colors, which are decoded from a byte record. The
 * style comes from a static table keyed by numeric code. The constructor chooses how to read the
 * bytes from their length, or marks the fill empty. The fill is exposed as named entries through
 * BuildEntries, and as container items through WriteAttributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;

internal sealed class PatternFill : IResources
{
	/// <summary>
	/// Each Description holds the text form of its value; NullValue is the style used when no
	/// record has been decoded.
	/// </summary>
	internal enum WshdValues
	{
		[Description("nil")]
		Nil,
		[Description("clear")]
		Clear,
		[Description("solid")]
		Solid,
		[Description("horzStripe")]
		Horz_stripe,
		[Description("vertStripe")]
		Vert_stripe,
		[Description("reverseDiagStripe")]
		Reverse_diag_stripe,
		[Description("diagStripe")]
		Diag_stripe,
		[Description("horzCross")]
		Horz_cross,
		[Description("diagCross")]
		Diag_cross,
		[Description("thinHorzStripe")]
		Thin_horz_stripe,
		[Description("thinVertStripe")]
		Thin_vert_stripe,
		[Description("thinReverseDiagStripe")]
		Thin_reverse_diag_stripe,
		[Description("thinDiagStripe")]
		Thin_diag_stripe,
		[Description("thinHorzCross")]
		Thin_horz_cross,
		[Description("thinDiagCross")]
		Thin_diag_cross,
		[Description("pct5")]
		Pct5,
		[Description("pct10")]
		Pct10,
		[Description("pct12")]
		Pct12,
		[Description("pct15")]
		Pct15,
		[Description("pct20")]
		Pct20,
		[Description("pct25")]
		Pct25,
		[Description("pct30")]
		Pct30,
		[Description("pct35")]
		Pct35,
		[Description("pct37")]
		Pct37,
		[Description("pct40")]
		Pct40,
		[Description("pct45")]
		Pct45,
		[Description("pct50")]
		Pct50,
		[Description("pct55")]
		Pct55,
		[Description("pct60")]
		Pct60,
		[Description("pct62")]
		Pct62,
		[Description("pct65")]
		Pct65,
		[Description("pct70")]
		Pct70,
		[Description("pct75")]
		Pct75,
		[Description("pct80")]
		Pct80,
		[Description("pct85")]
		Pct85,
		[Description("pct87")]
		Pct87,
		[Description("pct90")]
		Pct90,
		[Description("pct95")]
		Pct95,
		[Description("null value")]
		NullValue
	}
	/// <summary>
	/// A code missing from this map makes the constructor's lookup throw KeyNotFoundException;
	/// codes 26 to 34 and 62 to 65534 are absent. Several codes share a value: for example, 38 and
	/// 39 both give Pct15, and 16 to 18, 22 to 24 and 65535 all give Nil.
	/// </summary>
	internal static Dictionary<Opcode, WshdValues> shadingMap;
	private Color2 foreground;
	private Color2 background;
	/// <summary>
	/// Set only when bytes 4 to 7 of the input are all ones; style and colors then keep their
	/// defaults.
	/// </summary>
	private bool isEmpty;
	/// <summary>
	/// Kept when the parameterless constructor is used or the input is marked empty.
	/// </summary>
	private WshdValues style = WshdValues.NullValue;
	static PatternFill()
	{
		shadingMap = new Dictionary<Opcode, WshdValues>();
		shadingMap.Add((Opcode)0, WshdValues.Clear);
		shadingMap.Add((Opcode)1, WshdValues.Solid);
		shadingMap.Add((Opcode)2, WshdValues.Pct5);
		shadingMap.Add((Opcode)3, WshdValues.Pct10);
		shadingMap.Add((Opcode)4, WshdValues.Pct20);
		shadingMap.Add((Opcode)5, WshdValues.Pct25);
		shadingMap.Add((Opcode)6, WshdValues.Pct30);
		shadingMap.Add((Opcode)7, WshdValues.Pct40);
		shadingMap.Add((Opcode)8, WshdValues.Pct50);
		shadingMap.Add((Opcode)9, WshdValues.Pct60);
		shadingMap.Add((Opcode)10, WshdValues.Pct70);
		shadingMap.Add((Opcode)11, WshdValues.Pct75);
		shadingMap.Add((Opcode)12, WshdValues.Pct80);
		shadingMap.Add((Opcode)13, WshdValues.Pct90);
		shadingMap.Add((Opcode)14, WshdValues.Thin_horz_stripe);
		shadingMap.Add((Opcode)15, WshdValues.Thin_vert_stripe);
		shadingMap.Add((Opcode)16, WshdValues.Nil);
		shadingMap.Add((Opcode)17, WshdValues.Nil);
		shadingMap.Add((Opcode)18, WshdValues.Nil);
		shadingMap.Add((Opcode)19, WshdValues.Thin_diag_cross);
		shadingMap.Add((Opcode)20, WshdValues.Horz_stripe);
		shadingMap.Add((Opcode)21, WshdValues.Vert_stripe);
		shadingMap.Add((Opcode)22, WshdValues.Nil);
		shadingMap.Add((Opcode)23, WshdValues.Nil);
		shadingMap.Add((Opcode)24, WshdValues.Nil);
		shadingMap.Add((Opcode)25, WshdValues.Diag_cross);
		shadingMap.Add((Opcode)35, WshdValues.Pct5);
		shadingMap.Add((Opcode)36, WshdValues.Pct10);
		shadingMap.Add((Opcode)37, WshdValues.Pct12);
		shadingMap.Add((Opcode)38, WshdValues.Pct15);
		shadingMap.Add((Opcode)39, WshdValues.Pct15);
		shadingMap.Add((Opcode)40, WshdValues.Pct20);
		shadingMap.Add((Opcode)41, WshdValues.Pct30);
		shadingMap.Add((Opcode)42, WshdValues.Pct35);
		shadingMap.Add((Opcode)43, WshdValues.Pct35);
		shadingMap.Add((Opcode)44, WshdValues.Pct37);
		shadingMap.Add((Opcode)45, WshdValues.Pct40);
		shadingMap.Add((Opcode)46, WshdValues.Pct45);
		shadingMap.Add((Opcode)47, WshdValues.Pct45);
		shadingMap.Add((Opcode)48, WshdValues.Pct50);
		shadingMap.Add((Opcode)49, WshdValues.Pct55);
		shadingMap.Add((Opcode)50, WshdValues.Pct55);
		shadingMap.Add((Opcode)51, WshdValues.Pct60);
		shadingMap.Add((Opcode)52, WshdValues.Pct65);
		shadingMap.Add((Opcode)53, WshdValues.Pct65);
		shadingMap.Add((Opcode)54, WshdValues.Pct70);
		shadingMap.Add((Opcode)55, WshdValues.Pct75);
		shadingMap.Add((Opcode)56, WshdValues.Pct80);
		shadingMap.Add((Opcode)57, WshdValues.Pct85);
		shadingMap.Add((Opcode)58, WshdValues.Pct87);
		shadingMap.Add((Opcode)59, WshdValues.Pct90);
		shadingMap.Add((Opcode)60, WshdValues.Pct95);
		shadingMap.Add((Opcode)61, WshdValues.Pct95);
		shadingMap.Add((Opcode)65535, WshdValues.Nil);
	}
	internal PatternFill()
	{
	}
	/// <summary>
	/// A 4-byte array is decoded through InstructionDecoder. For any other length, the four bytes
	/// at offset 4 are read first: all ones marks the fill empty, and anything else is read
	/// directly as a TableRecord. An array shorter than 8 bytes, other than exactly 4, makes
	/// BitConverter throw.
	/// </summary>
	internal PatternFill(byte[] data)
	{
		if (data.Length == 4)
		{
			BinaryReader binaryReader = new BinaryReader(new MemoryStream(data));
			// The first byte is skipped in both branches and is not part of the record.
			binaryReader.ReadByte();
			InstructionDecoder wmfSpecialPenStyle = new InstructionDecoder();
			wmfSpecialPenStyle.ReadFrom(binaryReader);
			// The decoder produces the same TableRecord shape as the longer branch, so both
			// branches share the same flag and range handling.
			TableRecord ifc = wmfSpecialPenStyle.BuildInstruction();
			// The record's flags are the shading code, so an unknown code fails here.
			style = shadingMap[ifc.GetFlags()];
			// Each color is built from the three components of one range: the primary range gives
			// the foreground and the secondary range gives the background.
			foreground = new Color2(ifc.GetPrimaryRange().fnzg(), ifc.GetPrimaryRange().fnzi(), ifc.GetPrimaryRange().fnzk());
			background = new Color2(ifc.GetSecondaryRange().fnzg(), ifc.GetSecondaryRange().fnzi(), ifc.GetSecondaryRange().fnzk());
			return;
		}
		// For example, bytes FF FF FF FF at offsets 4 to 7 give uint.MaxValue, so nothing further
		// is parsed.
		if (BitConverter.ToUInt32(data, 4) == uint.MaxValue)
		{
			isEmpty = true;
			return;
		}
		BinaryReader binaryReader2 = new BinaryReader(new MemoryStream(data));
		binaryReader2.ReadByte();
		TableRecord record = new TableRecord();
		record.ReadFrom(binaryReader2);
		style = shadingMap[record.GetFlags()];
		foreground = new Color2(record.GetPrimaryRange().fnzg(), record.GetPrimaryRange().fnzi(), record.GetPrimaryRange().fnzk());
		background = new Color2(record.GetSecondaryRange().fnzg(), record.GetSecondaryRange().fnzi(), record.GetSecondaryRange().fnzk());
	}
	public Color2 GetForeground()
	{
		return foreground;
	}
	public void SetForeground(Color2 color)
	{
		foreground = color;
	}
	public Color2 GetBackground()
	{
		return background;
	}
	public void SetBackground(Color2 color)
	{
		background = color;
	}
	/// <summary>
	/// Reports style, foreground and background in that order; the background is reported under the
	/// name lbHatch. The style is passed through CreateDescribed, while the colors use the plain
	/// constructor.
	/// </summary>
	public ItemDescriptor2[] BuildEntries()
	{
		return new List<ItemDescriptor2>
		{
			ItemDescriptor2.CreateDescribed("lbStyle", style),
			new ItemDescriptor2("lbColor", foreground),
			new ItemDescriptor2("lbHatch", background)
		}.ToArray();
	}
	/// <summary>
	/// This fill has no linked entries, so the result is always empty.
	/// </summary>
	public ItemDescriptor4[] BuildLinkEntries()
	{
		return new ItemDescriptor4[0];
	}
	/// <summary>
	/// Adds one item per non-null color, background first and then foreground. Both items use the
	/// same pair of decoded strings, with the color's text form appended to the second string.
	/// </summary>
	internal void WriteAttributes(RtfContainer container)
	{
		if (GetBackground() != null)
		{
			container.AddItem(new TextDefaults(StringDecoder2.GetString(1580725482), StringDecoder2.GetString(1580711850) + background.ToStr()));
		}
		if (GetForeground() != null)
		{
			container.AddItem(new TextDefaults(StringDecoder2.GetString(1580725482), StringDecoder2.GetString(1580711850) + foreground.ToStr()));
		}
	}
}
