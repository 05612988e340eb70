/*
 * Turns shape sections (event, text block, misc, help, ruler grid, image, group and document
 * properties) into binary chunks, and prepares fill colors before they are written. Each
 * Build*Section method sums a fixed body size, the parser's formula chunks and
 * ShapeRecordFactory's record groups into one length. It writes a BinaryRecord8 header with that
 * length, then a body of the same length, then four zero bytes. Inside the body, cell values go to
 * fixed offsets and flag bytes start with their bits set; a bit is cleared for each cell whose
 * Ufe.F has text. Record groups come after the fixed part, and formula chunks follow them.
 */
using System;
using System.Collections;
using Aspose.Diagram;

/// <summary>
/// This class implements the mechanism of writing certain Visio stream data to Vss file.
/// </summary>
internal sealed partial class DiagramRecordBuilder
{
	/// <summary>
	/// Gathers formula chunks for the fifteen fill cells, each tagged with a fixed position number
	/// from 0 to 14. The list is built the same way as the Collect*Formulas methods used by the
	/// section builders.
	/// </summary>
	private static ArrayList CollectFillFormulas(FormulaParser parser, Fill fill)
	{
		ArrayList formulas = new ArrayList();

		AddFormulaEntry(parser, formulas, fill.FillForegnd.Ufe.F, 0);
		AddFormulaEntry(parser, formulas, fill.FillBkgnd.Ufe.F, 1);
		AddFormulaEntry(parser, formulas, fill.FillPattern.Ufe.F, 2);
		AddFormulaEntry(parser, formulas, fill.ShdwForegnd.Ufe.F, 3);
		AddFormulaEntry(parser, formulas, fill.ShdwBkgnd.Ufe.F, 4);
		AddFormulaEntry(parser, formulas, fill.ShdwPattern.Ufe.F, 5);
		AddFormulaEntry(parser, formulas, fill.FillForegndTrans.Ufe.F, 6);
		AddFormulaEntry(parser, formulas, fill.FillBkgndTrans.Ufe.F, 7);
		AddFormulaEntry(parser, formulas, fill.ShdwForegndTrans.Ufe.F, 8);
		AddFormulaEntry(parser, formulas, fill.ShdwBkgndTrans.Ufe.F, 9);
		AddFormulaEntry(parser, formulas, fill.ShapeShdwType.Ufe.F, 10);
		AddFormulaEntry(parser, formulas, fill.ShapeShdwOffsetX.Ufe.F, 11);
		AddFormulaEntry(parser, formulas, fill.ShapeShdwOffsetY.Ufe.F, 12);
		AddFormulaEntry(parser, formulas, fill.ShapeShdwObliqueAngle.Ufe.F, 13);
		AddFormulaEntry(parser, formulas, fill.ShapeShdwScaleFactor.Ufe.F, 14);
		return formulas;
	}

	/// <summary>
	/// Fills in themed or default fill cells from the style's fill, then turns the four color cells
	/// into resolved strings and palette indexes. Each color's Value must be final before acyt
	/// runs, because ActualIndex is derived from that string.
	/// </summary>
	internal static void ApplyFillThemeDefaults(Fill fill, Fill styleFill, Diagram diagram)
	{
		// A cell that is themed or still default takes both its value and its unit from the style,
		// so the pair stays consistent.
		if (fill.FillForegnd.IsValueThemed || fill.FillForegnd.IsDefault)
		{
			fill.FillForegnd.Value = styleFill.FillForegnd.Value;
			fill.FillForegnd.Ufe.Unit = styleFill.FillForegnd.Ufe.Unit;
		}
		// Color resolution runs whether or not the value came from the style, so a shape's own
		// color is also normalized and indexed.
		fill.FillForegnd.Value = ResolveColorString(fill.FillForegnd.Value, diagram);
		fill.FillForegnd.ActualIndex = diagram.Colors.acyt(fill.FillForegnd.Value);

		if (fill.FillBkgnd.IsValueThemed || fill.FillBkgnd.IsDefault)
		{
			fill.FillBkgnd.Value = styleFill.FillBkgnd.Value;
			fill.FillBkgnd.Ufe.Unit = styleFill.FillBkgnd.Ufe.Unit;
		}
		fill.FillBkgnd.Value = ResolveColorString(fill.FillBkgnd.Value, diagram);
		fill.FillBkgnd.ActualIndex = diagram.Colors.acyt(fill.FillBkgnd.Value);

		// Pattern, offset, angle and scale cells only inherit from the style; they are not colors,
		// so nothing is resolved or indexed for them. ShapeShdwType and the four transparency
		// cells are not touched by this method at all.
		if (fill.FillPattern.IsValueThemed || fill.FillPattern.IsDefault)
		{
			fill.FillPattern.Value = styleFill.FillPattern.Value;
			fill.FillPattern.Ufe.Unit = styleFill.FillPattern.Ufe.Unit;
		}

		if (fill.ShdwForegnd.IsValueThemed || fill.ShdwForegnd.IsDefault)
		{
			fill.ShdwForegnd.Value = styleFill.ShdwForegnd.Value;
			fill.ShdwForegnd.Ufe.Unit = styleFill.ShdwForegnd.Ufe.Unit;
		}
		fill.ShdwForegnd.Value = ResolveColorString(fill.ShdwForegnd.Value, diagram);
		fill.ShdwForegnd.ActualIndex = diagram.Colors.acyt(fill.ShdwForegnd.Value);

		if (fill.ShdwBkgnd.IsValueThemed || fill.ShdwBkgnd.IsDefault)
		{
			fill.ShdwBkgnd.Value = styleFill.ShdwBkgnd.Value;
			fill.ShdwBkgnd.Ufe.Unit = styleFill.ShdwBkgnd.Ufe.Unit;
		}
		// ShdwBkgnd may be unset.
		if (fill.ShdwBkgnd.Value == null || fill.ShdwBkgnd.Value.Length == 0)
		{
			// White is the fallback, so ResolveColorString and acyt are never given a null or
			// empty shadow background, even when the style leaves it unset.
			fill.ShdwBkgnd.Value = "#ffffff";
		}
		fill.ShdwBkgnd.Value = ResolveColorString(fill.ShdwBkgnd.Value, diagram);
		fill.ShdwBkgnd.ActualIndex = diagram.Colors.acyt(fill.ShdwBkgnd.Value);

		if (fill.ShdwPattern.IsValueThemed || fill.ShdwPattern.IsDefault)
		{
			fill.ShdwPattern.Value = styleFill.ShdwPattern.Value;
			fill.ShdwPattern.Ufe.Unit = styleFill.ShdwPattern.Ufe.Unit;
		}

		if (fill.ShapeShdwOffsetX.IsValueThemed || fill.ShapeShdwOffsetX.IsDefault)
		{
			fill.ShapeShdwOffsetX.Value = styleFill.ShapeShdwOffsetX.Value;
			fill.ShapeShdwOffsetX.Ufe.Unit = styleFill.ShapeShdwOffsetX.Ufe.Unit;
		}

		if (fill.ShapeShdwOffsetY.IsValueThemed || fill.ShapeShdwOffsetY.IsDefault)
		{
			fill.ShapeShdwOffsetY.Value = styleFill.ShapeShdwOffsetY.Value;
			fill.ShapeShdwOffsetY.Ufe.Unit = styleFill.ShapeShdwOffsetY.Ufe.Unit;
		}

		if (fill.ShapeShdwObliqueAngle.IsValueThemed || fill.ShapeShdwObliqueAngle.IsDefault)
		{
			fill.ShapeShdwObliqueAngle.Value = styleFill.ShapeShdwObliqueAngle.Value;
			fill.ShapeShdwObliqueAngle.Ufe.Unit = styleFill.ShapeShdwObliqueAngle.Ufe.Unit;
		}

		if (fill.ShapeShdwScaleFactor.IsValueThemed || fill.ShapeShdwScaleFactor.IsDefault)
		{
			fill.ShapeShdwScaleFactor.Value = styleFill.ShapeShdwScaleFactor.Value;
			fill.ShapeShdwScaleFactor.Ufe.Unit = styleFill.ShapeShdwScaleFactor.Ufe.Unit;
		}
	}

	/// <summary>
	/// Resolves and indexes the four fill colors without inheriting anything from a style. Unlike
	/// ApplyFillThemeDefaults, it has no white fallback for an empty ShdwBkgnd.
	/// </summary>
	internal static void ResolveFillColors(Fill fill, Diagram diagram)
	{
		fill.FillForegnd.Value = ResolveColorString(fill.FillForegnd.Value, diagram);
		fill.FillForegnd.ActualIndex = diagram.Colors.acyt(fill.FillForegnd.Value);

		fill.FillBkgnd.Value = ResolveColorString(fill.FillBkgnd.Value, diagram);
		fill.FillBkgnd.ActualIndex = diagram.Colors.acyt(fill.FillBkgnd.Value);

		fill.ShdwForegnd.Value = ResolveColorString(fill.ShdwForegnd.Value, diagram);
		fill.ShdwForegnd.ActualIndex = diagram.Colors.acyt(fill.ShdwForegnd.Value);

		fill.ShdwBkgnd.Value = ResolveColorString(fill.ShdwBkgnd.Value, diagram);
		fill.ShdwBkgnd.ActualIndex = diagram.Colors.acyt(fill.ShdwBkgnd.Value);
	}

	/// <summary>
	/// Builds the event section: a 17-byte fixed part holding one byte per event cell, followed by
	/// record groups and then formula chunks. If TheData and EventDrop have formulas and the rest
	/// do not, the flag byte at offset 13 is 0x2e.
	/// </summary>
	internal static BinaryChunk2 BuildEventSection(Shape shape, Event evt, int index, short level, FormulaParser parser)
	{
		int offset;
		byte[] data;
		int length;
		BinaryChunk2 chunk = new BinaryChunk2();

		length = 17;
		ArrayList formulas = CollectEventFormulas(parser, evt);
		ArrayList records = ShapeRecordFactory.BuildRecordGroups(evt.adqp);
		// The header written next and the body array both use this single length, so the sum must
		// cover every chunk that CopyChunks appends later.
		length += SumChunkLengths(formulas);
		length += SumChunkLengths(records);

		chunk.aclm(new BinaryRecord8(index, length, 0x84, 0, level, 85));

		data = new byte[length];
		offset = 0;

		// Each event value is cut to one byte. Bytes 0 to 4 hold the first five cells, and
		// EventMultiDrop jumps to offset 8, so bytes 5 to 7 stay zero.
		data[offset] = (byte)evt.TheData.Value;
		offset = 1;
		data[offset] = (byte)evt.TheText.Value;
		offset = 2;
		data[offset] = (byte)evt.EventDblClick.Value;
		offset = 3;
		data[offset] = (byte)evt.EventXFMod.Value;
		offset = 4;
		data[offset] = (byte)evt.EventDrop.Value;
		offset = 8;
		data[offset] = (byte)evt.EventMultiDrop.Value;
		// Byte 12 is always 1 and byte 13 holds the formula-presence flags. Every section follows
		// this pattern: a constant 1 comes just before its first flag byte.
		data[12] = 1;
		data[13] = BuildEventFlags(evt);
		offset = 17;

		// Record groups are copied before formulas. Each CopyChunks call returns the next free
		// offset, which the following call uses.
		offset = CopyChunks(data, offset, records);
		offset = CopyChunks(data, offset, formulas);

		chunk.aclm(data);
		// Four zero bytes go through aclp after the body. The same trailer closes every section
		// built here.
		chunk.aclp(new byte[4]);

		return chunk;
	}

	/// <summary>
	/// Starts with the six low bits set, one per event cell, and clears a cell's bit when its Ufe.F
	/// has text. For example, TheData and EventDrop present gives 0x3f &amp; 0xfe &amp; 0xef =
	/// 0x2e.
	/// </summary>
	private static byte BuildEventFlags(Event evt)
	{
		byte flags = 0x3f;

		bool hasData = HasText(evt.TheData.Ufe.F);
		bool hasText = HasText(evt.TheText.Ufe.F);
		bool hasDblClick = HasText(evt.EventDblClick.Ufe.F);
		bool hasXFMod = HasText(evt.EventXFMod.Ufe.F);
		bool hasDrop = HasText(evt.EventDrop.Ufe.F);
		bool hasMultiDrop = HasText(evt.EventMultiDrop.Ufe.F);

		if (hasData)
		{
			flags &= 0xfe;
		}
		if (hasText)
		{
			flags &= 0xfd;
		}
		if (hasDblClick)
		{
			flags &= 0xfb;
		}
		if (hasXFMod)
		{
			flags &= 0xf7;
		}
		if (hasDrop)
		{
			flags &= 0xef;
		}
		if (hasMultiDrop)
		{
			flags &= 0xdf;
		}

		return flags;
	}

	/// <summary>
	/// Tags each event formula with its cell position. EventMultiDrop uses 22 rather than 5, so
	/// positions are not consecutive.
	/// </summary>
	private static ArrayList CollectEventFormulas(FormulaParser parser, Event evt)
	{
		ArrayList formulas = new ArrayList();

		AddFormulaEntry(parser, formulas, evt.TheData.Ufe.F, 0);
		AddFormulaEntry(parser, formulas, evt.TheText.Ufe.F, 1);
		AddFormulaEntry(parser, formulas, evt.EventDblClick.Ufe.F, 2);
		AddFormulaEntry(parser, formulas, evt.EventXFMod.Ufe.F, 3);
		AddFormulaEntry(parser, formulas, evt.EventDrop.Ufe.F, 4);
		AddFormulaEntry(parser, formulas, evt.EventMultiDrop.Ufe.F, 22);

		return formulas;
	}

	/// <summary>
	/// Builds a fixed 16-byte record. Bytes 0 to 3 hold the length 16, byte 4 is 3, byte 5 is
	/// typeCode, bytes 6 to 9 and 10 to 13 hold the two ints, byte 14 is 1 and byte 15 is lastByte.
	/// BitConverter writes the ints in the machine's byte order, and typeCode and lastByte are cut
	/// to their low byte.
	/// </summary>
	internal static byte[] MakeFormulaRecord(int typeCode, int firstValue, int secondValue, int lastByte)
	{
		byte[] record = new byte[16];

		Array.Copy(BitConverter.GetBytes(16), 0, record, 0, 4);
		record[4] = 3;
		record[5] = (byte)typeCode;
		Array.Copy(BitConverter.GetBytes(firstValue), 0, record, 6, 4);
		Array.Copy(BitConverter.GetBytes(secondValue), 0, record, 10, 4);
		record[14] = 1;
		record[15] = (byte)lastByte;

		return record;
	}

	/// <summary>
	/// Builds the text block section, with a 92-byte fixed part followed by record groups and then
	/// formulas. The four margins are written at offsets 1, 10, 19 and 28, nine bytes apart, and
	/// DefaultTabStop at 43.
	/// </summary>
	internal static BinaryChunk2 BuildTextBlockSection(TextBlock textBlock, int index, short level, FormulaParser parser)
	{
		BinaryChunk2 chunk = new BinaryChunk2();

		ArrayList formulas = CollectTextBlockFormulas(parser, textBlock);
		ArrayList records = ShapeRecordFactory.BuildRecordGroups(textBlock.afyp);
		int length = 92 + SumChunkLengths(formulas) + SumChunkLengths(records);

		chunk.aclm(new BinaryRecord8(index, length, 0x87, 0, level, 85));

		byte[] data = new byte[length];
		int offset;
		WriteMeasure(data, 1, textBlock.LeftMargin.Ufe.Unit, textBlock.LeftMargin.Value, MeasureConst.DP);
		WriteMeasure(data, 10, textBlock.RightMargin.Ufe.Unit, textBlock.RightMargin.Value, MeasureConst.DP);
		WriteMeasure(data, 19, textBlock.TopMargin.Ufe.Unit, textBlock.TopMargin.Value, MeasureConst.DP);
		WriteMeasure(data, 28, textBlock.BottomMargin.Ufe.Unit, textBlock.BottomMargin.Value, MeasureConst.DP);
		offset = 36;
		data[offset] = (byte)(int)textBlock.VerticalAlign.Value;
		// A numeric TextBkgnd is stored as a one-byte value at offset 37. Any other value is
		// treated as a color: its bytes go from offset 38, and the transparency byte goes at 41.
		if (IsNumericCode(textBlock.TextBkgnd.Value))
		{
			offset = 37;
			data[offset] = (byte)ValueFormatter.ParseIntStrict(textBlock.TextBkgnd.Value);
		}
		else
		{
			offset = 38;
			byte[] colorBytes = BinaryConverter.ColorToBytes(textBlock.TextBkgnd.Value);
			Array.Copy(colorBytes, 0, data, offset, colorBytes.Length);

			offset = 41;
			// Transparency is scaled from the 0 to 1 range to a byte. For example, 0.5 becomes
			// 127.5, and the cast truncates it to 127.
			data[offset] = (byte)(textBlock.TextBkgndTrans.Value * 255);
		}
		WriteMeasure(data, 43, textBlock.DefaultTabStop.Ufe.Unit, textBlock.DefaultTabStop.Value, MeasureConst.DP);
		offset = 63;
		data[offset] = (byte)(int)textBlock.TextDirection.Value;

		// Offset 87 holds the constant 1, and offsets 88 and 89 hold two flag bytes, because the
		// nine formula cells do not fit in one byte.
		data[87] = 1;
		data[88] = BuildTextBlockFlags(textBlock);
		data[89] = BuildTextDirectionFlags(textBlock);

		offset = 92;
		offset = CopyChunks(data, offset, records);
		CopyChunks(data, offset, formulas);

		chunk.aclm(data);
		chunk.aclp(new byte[4]);
		return chunk;
	}

	/// <summary>
	/// Seven low bits, one each for the margins, VerticalAlign, TextBkgnd and DefaultTabStop. A bit
	/// is cleared when that cell's Ufe.F has text.
	/// </summary>
	private static byte BuildTextBlockFlags(TextBlock textBlock)
	{
		byte flags = 0x7f;

		bool hasLeftMargin = HasText(textBlock.LeftMargin.Ufe.F);
		bool hasRightMargin = HasText(textBlock.RightMargin.Ufe.F);
		bool hasTopMargin = HasText(textBlock.TopMargin.Ufe.F);
		bool hasBottomMargin = HasText(textBlock.BottomMargin.Ufe.F);
		bool hasVerticalAlign = HasText(textBlock.VerticalAlign.Ufe.F);
		bool hasTextBkgnd = HasText(textBlock.TextBkgnd.Ufe.F);
		bool hasDefaultTabStop = HasText(textBlock.DefaultTabStop.Ufe.F);

		if (hasLeftMargin)
		{
			flags &= 0xfe;
		}
		if (hasRightMargin)
		{
			flags &= 0xfd;
		}
		if (hasTopMargin)
		{
			flags &= 0xfb;
		}
		if (hasBottomMargin)
		{
			flags &= 0xf7;
		}
		if (hasVerticalAlign)
		{
			flags &= 0xef;
		}
		if (hasTextBkgnd)
		{
			flags &= 0xdf;
		}
		if (hasDefaultTabStop)
		{
			flags &= 0xbf;
		}

		return flags;
	}

	/// <summary>
	/// Only bits 2 and 3 start set (0x0c). TextDirection clears bit 2 and TextBkgndTrans clears bit
	/// 3, so with both present the byte is 0.
	/// </summary>
	private static byte BuildTextDirectionFlags(TextBlock textBlock)
	{
		byte flags = 0x0c;

		bool hasTextDirection = HasText(textBlock.TextDirection.Ufe.F);
		bool hasTextBkgndTrans = HasText(textBlock.TextBkgndTrans.Ufe.F);

		if (hasTextDirection)
		{
			flags &= 0xfb;
		}
		if (hasTextBkgndTrans)
		{
			flags &= 0xf7;
		}
		return flags;
	}

	/// <summary>
	/// TextDirection and TextBkgndTrans take positions 10 and 11, so 7 to 9 are skipped.
	/// </summary>
	private static ArrayList CollectTextBlockFormulas(FormulaParser parser, TextBlock textBlock)
	{
		ArrayList formulas = new ArrayList();

		AddFormulaEntry(parser, formulas, textBlock.LeftMargin.Ufe.F, 0);
		AddFormulaEntry(parser, formulas, textBlock.RightMargin.Ufe.F, 1);
		AddFormulaEntry(parser, formulas, textBlock.TopMargin.Ufe.F, 2);
		AddFormulaEntry(parser, formulas, textBlock.BottomMargin.Ufe.F, 3);
		AddFormulaEntry(parser, formulas, textBlock.VerticalAlign.Ufe.F, 4);
		AddFormulaEntry(parser, formulas, textBlock.TextBkgnd.Ufe.F, 5);
		AddFormulaEntry(parser, formulas, textBlock.DefaultTabStop.Ufe.F, 6);
		AddFormulaEntry(parser, formulas, textBlock.TextDirection.Ufe.F, 10);
		AddFormulaEntry(parser, formulas, textBlock.TextBkgndTrans.Ufe.F, 11);
		return formulas;
	}

	/// <summary>
	/// Builds the misc section, with a 45-byte fixed part, then record groups, then formulas. Four
	/// flag bytes at offsets 41 to 44 cover the many misc cells, and offset 40 holds the constant 1
	/// before them.
	/// </summary>
	internal static BinaryChunk2 BuildMiscSection(Shape shape, Misc thisT, int index, short level, FormulaParser parser)
	{
		BinaryChunk2 chunk = new BinaryChunk2();

		ArrayList formulas = CollectMiscFormulas(parser, thisT);
		ArrayList records = ShapeRecordFactory.BuildRecordGroups(thisT.aekz);
		int length = 45 + SumChunkLengths(formulas) + SumChunkLengths(records);

		chunk.aclm(new BinaryRecord8(index, length, 0xa4, 0, level, 85));

		byte[] data = new byte[length];
		int offset;
		// Bytes 0 and 16 come from ComputeMiscFlags and ComputeMiscSourceFlags. Bytes 1 to 6 take
		// one truncated byte per enum or trigger cell.
		data[0] = ComputeMiscFlags(thisT);
		data[1] = (byte)(int)thisT.DynFeedback.Value;
		data[2] = (byte)(int)thisT.GlueType.Value;
		data[3] = (byte)(int)thisT.WalkPreference.Value;
		data[4] = (byte)thisT.BegTrigger.Value;
		data[5] = (byte)thisT.EndTrigger.Value;
		data[6] = (byte)(int)thisT.ObjType.Value;

		// The int -3 is written at offsets 12 and 20; BitConverter gives its four-byte form.
		Array.Copy(BitConverter.GetBytes(-3), 0, data, 12, 4);

		data[16] = ComputeMiscSourceFlags(thisT);
		data[17] = (byte)(int)thisT.Calendar.Value;
		// LangID is cut to a two-byte short at offset 18.
		Array.Copy(BitConverter.GetBytes((short)thisT.LangID.Value), 0, data, 18, 2);
		Array.Copy(BitConverter.GetBytes(-3), 0, data, 20, 4);
		offset = 24;
		// DropOnPageScale is encoded by BinaryConverter starting at offset 24, ahead of the flag
		// area at 40.
		byte[] outb = BinaryConverter.CreateDoubleBytes(thisT.DropOnPageScale.Value);
		Array.Copy(outb, 0, data, offset, outb.Length);
		data[40] = 1;
		data[41] = BuildMiscFlags(thisT);
		data[42] = BuildWalkFlags(thisT);
		data[43] = BuildDropFlags(thisT);
		data[44] = BuildCalendarFlags(thisT);

		offset = 45;
		offset = CopyChunks(data, offset, records);
		CopyChunks(data, offset, formulas);

		chunk.aclm(data);
		chunk.aclp(new byte[4]);
		return chunk;
	}

	/// <summary>
	/// Six low bits for the handle, printing, align box and HideText cells. A bit is cleared when
	/// that cell has formula text.
	/// </summary>
	private static byte BuildMiscFlags(Misc thisT)
	{
		byte flags = 0x3f;

		bool objHandle = HasText(thisT.NoObjHandles.Ufe.F);
		bool nonPrinting = HasText(thisT.NonPrinting.Ufe.F);
		bool noCtlHandle = HasText(thisT.NoCtlHandles.Ufe.F);
		bool noAlignblk = HasText(thisT.NoAlignBox.Ufe.F);
		bool updateAlignblk = HasText(thisT.UpdateAlignBox.Ufe.F);
		bool hideText = HasText(thisT.HideText.Ufe.F);

		if (objHandle)
		{
			flags &= 0xfe;
		}
		if (nonPrinting)
		{
			flags &= 0xfd;
		}
		if (noCtlHandle)
		{
			flags &= 0xfb;
		}
		if (noAlignblk)
		{
			flags &= 0xf7;
		}
		if (updateAlignblk)
		{
			flags &= 0xef;
		}
		if (hideText)
		{
			flags &= 0xdf;
		}

		return flags;
	}

	/// <summary>
	/// Covers the six cells whose values sit at bytes 1 to 6, using the same six-bit clearing
	/// scheme.
	/// </summary>
	private static byte BuildWalkFlags(Misc thisT)
	{
		byte flags = 0x3f;

		bool dynfld = HasText(thisT.DynFeedback.Ufe.F);
		bool glue = HasText(thisT.GlueType.Ufe.F);
		bool walkpre = HasText(thisT.WalkPreference.Ufe.F);
		bool begtrigger = HasText(thisT.BegTrigger.Ufe.F);
		bool endtrigger = HasText(thisT.EndTrigger.Ufe.F);
		bool objType = HasText(thisT.ObjType.Ufe.F);

		if (dynfld)
		{
			flags &= 0xfe;
		}
		if (glue)
		{
			flags &= 0xfd;
		}
		if (walkpre)
		{
			flags &= 0xfb;
		}
		if (begtrigger)
		{
			flags &= 0xf7;
		}
		if (endtrigger)
		{
			flags &= 0xef;
		}
		if (objType)
		{
			flags &= 0xdf;
		}

		return flags;
	}

	/// <summary>
	/// Bits 1 to 3 start set (0x0e) and bit 0 stays zero. IsDropSource, NoLiveDynamics and
	/// LocalizeMerge clear bits 1, 2 and 3 in that order.
	/// </summary>
	private static byte BuildDropFlags(Misc thisT)
	{
		byte flags = 0x0e;

		bool dropSrc = HasText(thisT.IsDropSource.Ufe.F);
		bool noLiveDyna = HasText(thisT.NoLiveDynamics.Ufe.F);
		bool localizeMerge = HasText(thisT.LocalizeMerge.Ufe.F);

		if (dropSrc)
		{
			flags &= 0xfd;
		}
		if (noLiveDyna)
		{
			flags &= 0xfb;
		}
		if (localizeMerge)
		{
			flags &= 0xf7;
		}

		return flags;
	}

	/// <summary>
	/// The start value 0x16 sets bits 1, 2 and 4. Calendar clears bit 1, LangID bit 2 and
	/// DropOnPageScale bit 4, so all three present gives 0.
	/// </summary>
	private static byte BuildCalendarFlags(Misc thisT)
	{
		byte flags = 0x16;

		bool calendar = HasText(thisT.Calendar.Ufe.F);
		bool langid = HasText(thisT.LangID.Ufe.F);
		bool dropOnPg = HasText(thisT.DropOnPageScale.Ufe.F);

		if (calendar)
		{
			flags &= 0xfd;
		}
		if (langid)
		{
			flags &= 0xfb;
		}
		if (dropOnPg)
		{
			flags &= 0xef;
		}

		return flags;
	}

	/// <summary>
	/// Returns null unless the shape, its page and a non-empty connect collection for its ID all
	/// exist. Otherwise it returns 138 bytes made of three 46-byte blocks.
	/// </summary>
	private static byte[] BuildConnectRecords(Shape thisT, Misc misc)
	{
		byte[] records = null;

		int offset;
		int pass, shapeId;
		ConnectCollection connects = null;
		// The nested checks stop a null shape or page from reaching Page.Connects.
		if (thisT != null)
			if (thisT.Page != null)
				connects = thisT.Page.Connects.adai(thisT.ID);
		if (connects != null)
		{
			if (connects.Count > 0)
			{
				records = new byte[138];
				offset = 0;
				shapeId = (int)thisT.ID;
				// Each pass writes a 6-byte header (46 in byte 0, 3, then a pass code of 11, 12 or
				// 10), then four 10-byte segments: 6 + 4 × 10 = 46, and 46 × 3 = 138.
				for (pass = 0; pass < 3; pass++)
				{
					//the 1st segment
					records[offset] = 46;
					offset += 4;
					records[offset] = 3;
					offset++;
					if (pass == 0)
					{
						records[offset] = 11;
					}
					else if (pass == 1)
					{
						records[offset] = 12;
					}
					else
					{
						records[offset] = 10;
					}
					offset++;
					// The shape ID is stored as its low byte only, and the rest of the four-byte
					// slot stays zero.
					records[offset] = (byte)shapeId;
					offset += 4;
					records[offset] = 4;
					offset += 4;
					records[offset] = 1;
					offset++;
					records[offset] = 0;
					offset++;

					//the 2nd segment
					records[offset] = (byte)shapeId;
					offset += 4;
					records[offset] = 4;
					offset += 4;
					records[offset] = 1;
					offset++;
					records[offset] = 1;
					offset++;

					//the 3rd segment
					records[offset] = (byte)shapeId;
					offset += 4;
					records[offset] = 4;
					offset += 4;
					records[offset] = 1;
					offset++;
					records[offset] = 2;
					offset++;

					//the 4th segment
					records[offset] = (byte)shapeId;
					offset += 4;
					records[offset] = 4;
					offset += 4;
					records[offset] = 1;
					offset++;
					records[offset] = 3;
					offset++;
				}
			}
		}
		return records;
	}

	/// <summary>
	/// Positions jump, for example from 5 to 8 and from 19 to 25, so each cell keeps a fixed number
	/// even though some numbers are unused.
	/// </summary>
	private static ArrayList CollectMiscFormulas(FormulaParser parser, Misc misc)
	{
		ArrayList formulas = new ArrayList();

		AddFormulaEntry(parser, formulas, misc.NoObjHandles.Ufe.F, 0);
		AddFormulaEntry(parser, formulas, misc.NonPrinting.Ufe.F, 1);
		AddFormulaEntry(parser, formulas, misc.NoCtlHandles.Ufe.F, 2);
		AddFormulaEntry(parser, formulas, misc.NoAlignBox.Ufe.F, 3);
		AddFormulaEntry(parser, formulas, misc.UpdateAlignBox.Ufe.F, 4);
		AddFormulaEntry(parser, formulas, misc.HideText.Ufe.F, 5);
		AddFormulaEntry(parser, formulas, misc.DynFeedback.Ufe.F, 8);
		AddFormulaEntry(parser, formulas, misc.GlueType.Ufe.F, 9);
		AddFormulaEntry(parser, formulas, misc.WalkPreference.Ufe.F, 10);
		AddFormulaEntry(parser, formulas, misc.BegTrigger.Ufe.F, 11);
		AddFormulaEntry(parser, formulas, misc.EndTrigger.Ufe.F, 12);
		AddFormulaEntry(parser, formulas, misc.ObjType.Ufe.F, 13);
		AddFormulaEntry(parser, formulas, misc.Comment.Ufe.F, 16);
		AddFormulaEntry(parser, formulas, misc.IsDropSource.Ufe.F, 17);
		AddFormulaEntry(parser, formulas, misc.NoLiveDynamics.Ufe.F, 18);
		AddFormulaEntry(parser, formulas, misc.LocalizeMerge.Ufe.F, 19);
		AddFormulaEntry(parser, formulas, misc.Calendar.Ufe.F, 25);
		AddFormulaEntry(parser, formulas, misc.LangID.Ufe.F, 26);
		AddFormulaEntry(parser, formulas, misc.ShapeKeywords.Ufe.F, 27);
		AddFormulaEntry(parser, formulas, misc.DropOnPageScale.Ufe.F, 28);
		return formulas;
	}

	internal static BinaryChunk2 BuildHelpSection(Help help, int index, short level)
	{
		int length;
		BinaryChunk2 chunk = new BinaryChunk2();

		ArrayList records = ShapeRecordFactory.BuildRecordGroups(help.aeaf);

		length = 30;
		byte[] topictmp = null;
		// A null or empty string adds no bytes and leaves its flag bit set. The length is the sum
		// of 30, each encoded string and the record groups.
		if (help.HelpTopic.Value != null && help.HelpTopic.Value.Length > 0)
		{
			topictmp = EncodeStringField(help.HelpTopic.Value, 0);
			length += topictmp.Length;
		}
		byte[] copytmp = null;
		if (help.Copyright.Value != null && help.Copyright.Value.Length > 0)
		{
			copytmp = EncodeStringField(help.Copyright.Value, 1);
			length += copytmp.Length;
		}
		length += SumChunkLengths(records);

		chunk.aclm(new BinaryRecord8(index, length, 0xa3, 0, level, 85));

		byte[] data = new byte[length];
		int offset;
		WriteStrValue(data, 0, help.HelpTopic);
		WriteStrValue(data, 4, help.Copyright);
		Array.Copy(BitConverter.GetBytes(-2), 0, data, 8, 4);
		Array.Copy(BitConverter.GetBytes(-2), 0, data, 12, 4);

		data[28] = 1;
		data[29] = 3;

		offset = 30;
		offset = CopyChunks(data, offset, records);
		// The strings are copied after the record groups, topic first. The length computed above
		// counted exactly these encoded arrays.
		if (topictmp != null)
		{
			Array.Copy(topictmp, 0, data, offset, topictmp.Length);
			offset += topictmp.Length;
			data[29] &= 0xfe;
		}
		if (copytmp != null)
		{
			Array.Copy(copytmp, 0, data, offset, copytmp.Length);
			offset += copytmp.Length;
			data[29] &= 0xfd;
		}
		chunk.aclm(data);
		chunk.aclp(new byte[4]);
		return chunk;
	}

	/// <summary>
	/// Builds the ruler and grid section. It has a 79-byte fixed part and formulas, but no record
	/// groups. The measures start at 21, 30, 41, 50, 59 and 68, again nine bytes apart.
	/// </summary>
	internal static BinaryChunk2 BuildRulerGridSection(RulerGrid rulerGrid, int index, short level, FormulaParser parser)
	{
		BinaryChunk2 chunk = new BinaryChunk2();

		ArrayList formulas = CollectRulerGridFormulas(parser, rulerGrid);
		int length = 79 + SumChunkLengths(formulas);

		chunk.aclm(new BinaryRecord8(index, length, 0xb7, 0, level, 85));

		byte[] data = new byte[length];
		int offset;
		offset = 0;
		// The two ruler densities fill bytes 0 and 1, and the grid densities fill bytes 38 and 39,
		// each cut to one byte.
		data[offset] = (byte)(int)rulerGrid.XRulerDensity.Value;
		offset = 1;
		data[offset] = (byte)(int)rulerGrid.YRulerDensity.Value;
		WriteMeasure(data, 21, rulerGrid.XRulerOrigin.Ufe.Unit, rulerGrid.XRulerOrigin.Value, MeasureConst.DL);
		WriteMeasure(data, 30, rulerGrid.YRulerOrigin.Ufe.Unit, rulerGrid.YRulerOrigin.Value, MeasureConst.DL);
		offset = 38;
		data[offset] = (byte)(int)rulerGrid.XGridDensity.Value;
		offset = 39;
		data[offset] = (byte)(int)rulerGrid.YGridDensity.Value;
		WriteMeasure(data, 41, rulerGrid.XGridSpacing.Ufe.Unit, rulerGrid.XGridSpacing.Value, MeasureConst.DL);
		WriteMeasure(data, 50, rulerGrid.YGridSpacing.Ufe.Unit, rulerGrid.YGridSpacing.Value, MeasureConst.DL);
		WriteMeasure(data, 59, rulerGrid.XGridOrigin.Ufe.Unit, rulerGrid.XGridOrigin.Value, MeasureConst.DL);
		WriteMeasure(data, 68, rulerGrid.YGridOrigin.Ufe.Unit, rulerGrid.YGridOrigin.Value, MeasureConst.DL);
		// The constant 1 sits at offset 76. This section writes no flag byte, so 77 and 78 stay
		// zero before the formulas at 79.
		data[76] = 1;

		offset = 79;
		CopyChunks(data, offset, formulas);

		chunk.aclm(data);
		chunk.aclp(new byte[4]);

		return chunk;
	}

	private static ArrayList CollectRulerGridFormulas(FormulaParser parser, RulerGrid rulerGrid)
	{
		ArrayList formulas = new ArrayList();
		AddFormulaEntry(parser, formulas, rulerGrid.XRulerDensity.Ufe.F, 0);
		AddFormulaEntry(parser, formulas, rulerGrid.YRulerDensity.Ufe.F, 1);
		AddFormulaEntry(parser, formulas, rulerGrid.XRulerOrigin.Ufe.F, 4);
		AddFormulaEntry(parser, formulas, rulerGrid.YRulerOrigin.Ufe.F, 5);
		AddFormulaEntry(parser, formulas, rulerGrid.XGridDensity.Ufe.F, 6);
		AddFormulaEntry(parser, formulas, rulerGrid.YGridDensity.Ufe.F, 7);
		AddFormulaEntry(parser, formulas, rulerGrid.XGridSpacing.Ufe.F, 8);
		AddFormulaEntry(parser, formulas, rulerGrid.YGridSpacing.Ufe.F, 9);
		AddFormulaEntry(parser, formulas, rulerGrid.XGridOrigin.Ufe.F, 10);
		AddFormulaEntry(parser, formulas, rulerGrid.YGridOrigin.Ufe.F, 11);

		return formulas;
	}

	/// <summary>
	/// Builds the image section, with a 45-byte fixed part followed only by formulas. Gamma is a
	/// double at offset 0, and the six adjustments are two-byte shorts from offset 8.
	/// </summary>
	internal static BinaryChunk2 BuildImageSection(Image image, int index, short level, FormulaParser parser)
	{
		BinaryChunk2 chunk = new BinaryChunk2();

		ArrayList formulas = CollectImageFormulas(parser, image);
		int length = 45 + SumChunkLengths(formulas);

		chunk.aclm(new BinaryRecord8(index, length, 0xbd, 0, level, 85));

		byte[] data = new byte[length];
		byte[] gammaBytes = BinaryConverter.CreateDoubleBytes(image.Gamma.Value);
		Array.Copy(gammaBytes, 0, data, 0, gammaBytes.Length);
		// Each adjustment is scaled by 10000 and cast to short. For example, a contrast of 0.25 is
		// stored as 2500, so a value must lie within about ±3.2767 to fit.
		Array.Copy(BitConverter.GetBytes((short)(image.Contrast.Value * 10000)), 0, data, 8, 2);
		Array.Copy(BitConverter.GetBytes((short)(image.Brightness.Value * 10000)), 0, data, 10, 2);
		Array.Copy(BitConverter.GetBytes((short)(image.Sharpen.Value * 10000)), 0, data, 12, 2);
		Array.Copy(BitConverter.GetBytes((short)(image.Blur.Value * 10000)), 0, data, 14, 2);
		Array.Copy(BitConverter.GetBytes((short)(image.Denoise.Value * 10000)), 0, data, 16, 2);
		Array.Copy(BitConverter.GetBytes((short)(image.Transparency.Value * 10000)), 0, data, 18, 2);
		data[40] = 1;
		data[41] = BuildImageFlags(image);

		// The formulas start at 45, after the constant 1 at 40 and the flag byte at 41.
		CopyChunks(data, 45, formulas);

		chunk.aclm(data);
		chunk.aclp(new byte[4]);
		return chunk;
	}

	/// <summary>
	/// Seven low bits, one for each image cell in the order they are written. A bit is cleared when
	/// that cell's Ufe.F has text.
	/// </summary>
	private static byte BuildImageFlags(Image image)
	{
		byte flags = 0x7f;

		bool hasGamma = HasText(image.Gamma.Ufe.F);
		bool hasContrast = HasText(image.Contrast.Ufe.F);
		bool hasBrightness = HasText(image.Brightness.Ufe.F);
		bool hasSharpen = HasText(image.Sharpen.Ufe.F);
		bool hasBlur = HasText(image.Blur.Ufe.F);
		bool hasDenoise = HasText(image.Denoise.Ufe.F);
		bool hasTransparency = HasText(image.Transparency.Ufe.F);

		if (hasGamma)
		{
			flags &= 0xfe;
		}
		if (hasContrast)
		{
			flags &= 0xfd;
		}
		if (hasBrightness)
		{
			flags &= 0xfb;
		}
		if (hasSharpen)
		{
			flags &= 0xf7;
		}
		if (hasBlur)
		{
			flags &= 0xef;
		}
		if (hasDenoise)
		{
			flags &= 0xdf;
		}
		if (hasTransparency)
		{
			flags &= 0xbf;
		}

		return flags;
	}

	private static ArrayList CollectImageFormulas(FormulaParser parser, Image image)
	{
		ArrayList formulas = new ArrayList();

		AddFormulaEntry(parser, formulas, image.Gamma.Ufe.F, 0);
		AddFormulaEntry(parser, formulas, image.Contrast.Ufe.F, 1);
		AddFormulaEntry(parser, formulas, image.Brightness.Ufe.F, 2);
		AddFormulaEntry(parser, formulas, image.Sharpen.Ufe.F, 3);
		AddFormulaEntry(parser, formulas, image.Blur.Ufe.F, 4);
		AddFormulaEntry(parser, formulas, image.Denoise.Ufe.F, 5);
		AddFormulaEntry(parser, formulas, image.Transparency.Ufe.F, 6);

		return formulas;
	}

	/// <summary>
	/// Builds the group section, with a 25-byte fixed part, then record groups, then formulas.
	/// </summary>
	internal static BinaryChunk2 BuildGroupSection(Group group, int index, short level, FormulaParser parser)
	{
		int offset;

		BinaryChunk2 chunk = new BinaryChunk2();

		ArrayList formulas = CollectGroupFormulas(parser, group);
		ArrayList records = ShapeRecordFactory.BuildRecordGroups(group.adyn);
		int length = 25 + SumChunkLengths(formulas) + SumChunkLengths(records);

		chunk.aclm(new BinaryRecord8(index, length, 0xbe, 0, level, 85));

		byte[] data = new byte[length];

		offset = 0;
		// SelectMode and DisplayMode are one byte each, and byte 2 comes from ComputeGroupFlags.
		// Byte 20 holds the constant 1, and byte 21 holds the formula flags.
		data[offset] = (byte)(int)group.SelectMode.Value;
		offset = 1;
		data[offset] = (byte)(int)group.DisplayMode.Value;
		offset = 2;
		data[offset] = ComputeGroupFlags(group);
		data[20] = 1;
		data[21] = BuildGroupFlags(group);

		offset = 25;
		offset = CopyChunks(data, offset, records);
		CopyChunks(data, offset, formulas);

		chunk.aclm(data);
		chunk.aclp(new byte[4]);

		return chunk;
	}

	/// <summary>
	/// Six low bits for the six group cells, in the same order that CollectGroupFormulas gives them
	/// positions 0 to 5.
	/// </summary>
	private static byte BuildGroupFlags(Group group)
	{
		byte flags = 0x3f;

		bool hasSelectMode = HasText(group.SelectMode.Ufe.F);
		bool hasDisplayMode = HasText(group.DisplayMode.Ufe.F);
		bool hasDropTarget = HasText(group.IsDropTarget.Ufe.F);
		bool hasSnapTarget = HasText(group.IsSnapTarget.Ufe.F);
		bool hasTextEditTarget = HasText(group.IsTextEditTarget.Ufe.F);
		bool hasDontMoveChildren = HasText(group.DontMoveChildren.Ufe.F);

		if (hasSelectMode)
		{
			flags &= 0xfe;
		}
		if (hasDisplayMode)
		{
			flags &= 0xfd;
		}
		if (hasDropTarget)
		{
			flags &= 0xfb;
		}
		if (hasSnapTarget)
		{
			flags &= 0xf7;
		}
		if (hasTextEditTarget)
		{
			flags &= 0xef;
		}
		if (hasDontMoveChildren)
		{
			flags &= 0xdf;
		}

		return flags;
	}

	private static ArrayList CollectGroupFormulas(FormulaParser parser, Group group)
	{
		ArrayList formulas = new ArrayList();

		AddFormulaEntry(parser, formulas, group.SelectMode.Ufe.F, 0);
		AddFormulaEntry(parser, formulas, group.DisplayMode.Ufe.F, 1);
		AddFormulaEntry(parser, formulas, group.IsDropTarget.Ufe.F, 2);
		AddFormulaEntry(parser, formulas, group.IsSnapTarget.Ufe.F, 3);
		AddFormulaEntry(parser, formulas, group.IsTextEditTarget.Ufe.F, 4);
		AddFormulaEntry(parser, formulas, group.DontMoveChildren.Ufe.F, 5);

		return formulas;
	}

	/// <summary>
	/// Builds a fixed 43-byte document properties section, with no formulas and no record groups.
	/// The header length is the constant 43, which must match the array below.
	/// </summary>
	internal static BinaryChunk2 BuildDocPropsSection(DocProps docProps, int index, short level)
	{
		BinaryChunk2 chunk = new BinaryChunk2();

		chunk.aclm(new BinaryRecord8(index, 43, 0xbc, 0, level, 85));

		byte[] data = new byte[43];
		data[0] = (byte)(int)docProps.OutputFormat.Value;
		data[1] = ComputeDocPropsFlags(docProps);
		WriteBool(data, 2, docProps.PreviewQuality.Value);
		data[3] = (byte)(int)docProps.PreviewScope.Value;
		// DocLangID is written as a four-byte value at offset 5, so byte 4 stays zero.
		Array.Copy(BitConverter.GetBytes(docProps.DocLangID.Value), 0, data, 5, 4);
		// Bytes 38 to 41 are constants written after the constant 1, in the same layout the other
		// sections use before their flag bytes.
		data[38] = 1;
		data[39] = 255;
		data[40] = 6;
		data[41] = 8;

		chunk.aclm(data);
		chunk.aclp(new byte[4]);

		return chunk;
	}
}
