/*
 * Turns in-memory page, shape, layer, property, control, transform and embedded-object data into
 * fixed-layout binary records, each returned as a BinaryChunk2. Each Create method first works out
 * the total body length, because BinaryRecord8 takes that length up front and the body array is
 * allocated from the same number. It then fills fixed fields at set offsets and copies variable
 * parts, such as encoded strings, record groups and formula chunks, in a fixed order after them.
 * The Compute helpers derive bitmasks from which cells carry formula text, and the Collect helpers
 * gather per-cell formula entries through a FormulaParser. Every builder except the raw
 * foreign-data and id-list builders ends its chunk with a four-byte zero block passed to aclp.
 */
using System;
using System.Collections;
using Aspose.Diagram;

internal sealed partial class DiagramRecordBuilder
{
	/// <summary>
	/// Builds a 28-byte body whose first byte holds its own length and whose bytes 8 to 11 hold
	/// value. An eight-byte trailer follows with trailerId in its first four bytes. trailerId also
	/// goes into the BinaryRecord8 header, so the same id appears in both places.
	/// </summary>
	internal static BinaryChunk2 CreateHeaderRecord(int recordId, short level, int value, int trailerId)
	{
		BinaryChunk2 chunk = new BinaryChunk2();
		chunk.aclm(new BinaryRecord8(recordId, 28, 13, trailerId, level, 84));
		byte[] data = new byte[28];
		data[0] = 28;
		Array.Copy(BitConverter.GetBytes(value), 0, data, 8, 4);
		chunk.aclm(data);
		byte[] trailer = new byte[8];
		Array.Copy(BitConverter.GetBytes(trailerId), 0, trailer, 0, 4);
		chunk.aclq(trailer);
		chunk.aclp(new byte[4]);
		return chunk;
	}

	/// <summary>
	/// Takes the largest id, counting from zero so negative ids never win, and adds one. For
	/// example, {3, 7, 5} gives 8, an empty array gives 1, and a null array throws when enumerated.
	/// The result goes both into the header and into the first four bytes of the trailer.
	/// </summary>
	internal static BinaryChunk2 CreateNextIdRecord(int recordId, short level, int[] ids)
	{
		int nextId = 0;
		int[] array = ids;
		foreach (int id in array)
		{
			if (id > nextId)
			{
				nextId = id;
			}
		}
		// If the largest id is int.MaxValue, the increment wraps to int.MinValue, because C#
		// arithmetic is unchecked by default.
		nextId++;
		BinaryChunk2 chunk = new BinaryChunk2();
		chunk.aclm(new BinaryRecord8(recordId, 24, 109, nextId, level, 84));
		byte[] data = new byte[24];
		data[0] = 24;
		chunk.aclm(data);
		byte[] trailer = new byte[8];
		Array.Copy(BitConverter.GetBytes(nextId), 0, trailer, 0, 4);
		chunk.aclq(trailer);
		chunk.aclp(new byte[4]);
		return chunk;
	}

	/// <summary>
	/// Lays out a 36-byte fixed block. After it come the record groups built from aexa, then the
	/// encoded Prompt, Label, Format and SortKey strings with field indexes 1 to 4. Each string is
	/// included only when its text is non-empty, and the copy order below decides where each part
	/// sits.
	/// </summary>
	internal static BinaryChunk2 CreatePropRecord(Prop prop, int recordId, short level)
	{
		BinaryChunk2 chunk = new BinaryChunk2();
		// Worked example: a 20-byte encoded prompt, no other strings and no record groups give a
		// length of 36 + 20 = 56.
		int length = 36;
		ArrayList records = ShapeRecordFactory.BuildRecordGroups(prop.aexa);
		byte[] promptBytes = null;
		if (prop.Prompt.Value != null && prop.Prompt.Value.Length > 0)
		{
			promptBytes = EncodeStringField(prop.Prompt.Value, 1);
			length += promptBytes.Length;
		}
		byte[] labelBytes = null;
		if (prop.Label.Value != null && prop.Label.Value.Length > 0)
		{
			labelBytes = EncodeStringField(prop.Label.Value, 2);
			length += labelBytes.Length;
		}
		byte[] formatBytes = null;
		if (prop.Format.Value != null && prop.Format.Value.Length > 0)
		{
			formatBytes = EncodeStringField(prop.Format.Value, 3);
			length += formatBytes.Length;
		}
		byte[] sortKeyBytes = null;
		if (prop.SortKey.Value != null && prop.SortKey.Value.Length > 0)
		{
			sortKeyBytes = EncodeStringField(prop.SortKey.Value, 4);
			length += sortKeyBytes.Length;
		}
		length += SumChunkLengths(records);
		chunk.aclm(new BinaryRecord8(recordId, length, 182, 0, level, 84));
		byte[] data = new byte[length];
		// Fixed fields sit at set offsets. Value is at 1, the four string cells at 9, 13, 17 and
		// 21 (four bytes apart), the type byte at 25, and the Invisible and Verify booleans at 26
		// and 27.
		WriteValue(data, 1, prop.Value);
		WriteStrValue(data, 9, prop.Prompt);
		WriteStrValue(data, 13, prop.Label);
		WriteStrValue(data, 17, prop.Format);
		WriteStrValue(data, 21, prop.SortKey);
		data[25] = (byte)prop.Type.Value;
		WriteBool(data, 26, prop.Invisible.Value);
		WriteBool(data, 27, prop.Verify.Value);
		Array.Copy(BitConverter.GetBytes(prop.LangID.Value), 0, data, 28, 4);
		data[30] = (byte)prop.Calendar.Value;
		data[31] = 1;
		data[32] = 160;
		data[33] = 64;
		// Variable parts start right after the fixed 36 bytes. CopyChunks returns the offset past
		// the last copied group, so each following string lands directly after the previous part.
		int offset = 36;
		offset = CopyChunks(data, offset, records);
		if (promptBytes != null)
		{
			Array.Copy(promptBytes, 0, data, offset, promptBytes.Length);
			offset += promptBytes.Length;
		}
		if (labelBytes != null)
		{
			Array.Copy(labelBytes, 0, data, offset, labelBytes.Length);
			offset += labelBytes.Length;
		}
		if (formatBytes != null)
		{
			Array.Copy(formatBytes, 0, data, offset, formatBytes.Length);
			offset += formatBytes.Length;
		}
		if (sortKeyBytes != null)
		{
			Array.Copy(sortKeyBytes, 0, data, offset, sortKeyBytes.Length);
			offset += sortKeyBytes.Length;
		}
		chunk.aclm(data);
		chunk.aclp(new byte[4]);
		return chunk;
	}

	/// <summary>
	/// Same layout and max-plus-one id rule as CreateNextIdRecord, but with record type 112 instead
	/// of 109.
	/// </summary>
	internal static BinaryChunk2 CreateSequenceRecord(int recordId, short level, int[] ids)
	{
		int nextId = 0;
		int[] array = ids;
		foreach (int id in array)
		{
			if (id > nextId)
			{
				nextId = id;
			}
		}
		nextId++;
		BinaryChunk2 chunk = new BinaryChunk2();
		chunk.aclm(new BinaryRecord8(recordId, 24, 112, nextId, level, 84));
		byte[] data = new byte[24];
		data[0] = 24;
		chunk.aclm(data);
		byte[] trailer = new byte[8];
		Array.Copy(BitConverter.GetBytes(nextId), 0, trailer, 0, 4);
		chunk.aclq(trailer);
		chunk.aclp(new byte[4]);
		return chunk;
	}

	/// <summary>
	/// Serializes a control row as a 47-byte fixed block. Then come the record groups from addm,
	/// the encoded Prompt (field index 8) when it has text, and last the formula chunks from addl.
	/// The record type is 170, or 162 when addj is -1.
	/// </summary>
	internal static BinaryChunk2 CreateControlRecord(Control control, int recordId, short level, FormulaParser parser)
	{
		int recordType = 170;
		if (control.addj == -1)
		{
			recordType = 162;
		}
		ArrayList formulas = control.addl;
		ArrayList records = ShapeRecordFactory.BuildRecordGroups(control.addm);
		// The length is 47 plus the summed lengths of both chunk lists, plus any prompt bytes
		// added below. It must be complete before the header is built, since the data array is
		// allocated from it.
		int length = 47 + SumChunkLengths(formulas) + SumChunkLengths(records);
		byte[] promptBytes = null;
		if (control.Prompt.Value != null && control.Prompt.Value.Length > 0)
		{
			promptBytes = EncodeStringField(control.Prompt.Value, 8);
			length += promptBytes.Length;
		}
		BinaryChunk2 chunk = new BinaryChunk2();
		chunk.aclm(new BinaryRecord8(recordId, length, recordType, 0, level, 84));
		byte[] data = new byte[length];
		// The four measures sit nine bytes apart at 1, 10, 19 and 28. XCon and YCon follow as
		// single bytes, and CanGlue as a boolean at 38.
		WriteMeasure(data, 1, control.X.Ufe.Unit, control.X.Value, MeasureConst.DL);
		WriteMeasure(data, 10, control.Y.Ufe.Unit, control.Y.Value, MeasureConst.DL);
		WriteMeasure(data, 19, control.XDyn.Ufe.Unit, control.XDyn.Value, MeasureConst.DL);
		WriteMeasure(data, 28, control.YDyn.Ufe.Unit, control.YDyn.Value, MeasureConst.DL);
		data[36] = (byte)control.XCon.Value;
		data[37] = (byte)control.YCon.Value;
		WriteBool(data, 38, control.CanGlue.Value);
		// The int at 40 becomes -2 when the Prompt formula equals a string from the string table.
		// Otherwise it is -3, which includes the case where Prompt has no formula.
		if (control.Prompt.Ufe.F != null && control.Prompt.Ufe.F.Equals(StringTable.GetString2(-231420791)))
		{
			Array.Copy(BitConverter.GetBytes(-2), 0, data, 40, 4);
		}
		else
		{
			Array.Copy(BitConverter.GetBytes(-3), 0, data, 40, 4);
		}
		data[44] = 1;
		// Byte 45 holds the mask from ComputeControlFlags, where a cleared bit marks a cell that
		// has a formula.
		data[45] = ComputeControlFlags(control);
		int offset = 47;
		offset = CopyChunks(data, offset, records);
		if (promptBytes != null)
		{
			Array.Copy(promptBytes, 0, data, offset, promptBytes.Length);
			offset += promptBytes.Length;
		}
		// Formulas go last; their end offset is not kept because the array was sized to end
		// exactly after them.
		CopyChunks(data, offset, formulas);
		chunk.aclm(data);
		chunk.aclp(new byte[4]);
		return chunk;
	}

	/// <summary>
	/// Wraps text in a StringRecord3 and serializes it with a ByteWriter. The bytes and fieldIndex
	/// then go to BuildFormulaBlock, and callers add the length of the returned array to their
	/// record lengths.
	/// </summary>
	private static byte[] EncodeStringField(string text, int fieldIndex)
	{
		ByteWriter writer = new ByteWriter();
		writer.jtd(new StringRecord3(text));
		return BuildFormulaBlock(writer.jti(), fieldIndex);
	}

	/// <summary>
	/// Builds a fixed 38-byte block. Its first four bytes hold its own length, byte 5 the field
	/// index, and bytes 22 to 37 the 16 bytes of the parsed GUID. Guid's string constructor throws
	/// on null or malformed text. ToByteArray stores the first three GUID groups in little-endian
	/// order, so the bytes do not follow the character order of the text.
	/// </summary>
	private static byte[] CreateGuidRecord(string guidText, int fieldIndex)
	{
		byte[] array = new byte[38];
		Array.Copy(BitConverter.GetBytes(38), 0, array, 0, 4);
		array[4] = 4;
		array[5] = (byte)fieldIndex;
		array[6] = 132;
		array[7] = 1;
		array[8] = 208;
		array[14] = 192;
		array[21] = 70;
		byte[] byteArray = new Guid(guidText).ToByteArray();
		Array.Copy(byteArray, 0, array, 22, 16);
		return array;
	}

	/// <summary>
	/// Starts with all eight bits set and clears one bit for each cell carrying formula text: X bit
	/// 0, Y bit 1, XDyn bit 2, YDyn bit 3, XCon bit 4, YCon bit 5, CanGlue bit 6, Prompt bit 7. For
	/// example, formulas on X and Prompt only give 255 &amp; 254 &amp; 127 = 126.
	/// </summary>
	private static byte ComputeControlFlags(Control control)
	{
		byte flags = byte.MaxValue;
		bool hasX = HasText(control.X.Ufe.F);
		bool hasY = HasText(control.Y.Ufe.F);
		bool hasXDyn = HasText(control.XDyn.Ufe.F);
		bool hasYDyn = HasText(control.YDyn.Ufe.F);
		bool hasXCon = HasText(control.XCon.Ufe.F);
		bool hasYCon = HasText(control.YCon.Ufe.F);
		bool hasCanGlue = HasText(control.CanGlue.Ufe.F);
		bool hasPrompt = HasText(control.Prompt.Ufe.F);
		// Prompt also clears its bit when it has a literal value but no formula. The other cells
		// look only at formula text.
		if (!hasPrompt && control.Prompt.Value != null && control.Prompt.Value.Length > 0)
		{
			hasPrompt = true;
		}
		if (hasX)
		{
			flags &= 254;
		}
		if (hasY)
		{
			flags &= 253;
		}
		if (hasXDyn)
		{
			flags &= 251;
		}
		if (hasYDyn)
		{
			flags &= 247;
		}
		if (hasXCon)
		{
			flags &= 239;
		}
		if (hasYCon)
		{
			flags &= 223;
		}
		if (hasCanGlue)
		{
			flags &= 191;
		}
		if (hasPrompt)
		{
			flags &= 127;
		}
		return flags;
	}

	/// <summary>
	/// Gathers formula entries for the seven control cells through AddFormulaEntry, tagged with
	/// indexes 0 to 6. These indexes match bits 0 to 6 of ComputeControlFlags; Prompt has no entry
	/// here.
	/// </summary>
	private static ArrayList CollectControlIds(FormulaParser parser, Control control)
	{
		ArrayList arrayList = new ArrayList();
		AddFormulaEntry(parser, arrayList, control.X.Ufe.F, 0);
		AddFormulaEntry(parser, arrayList, control.Y.Ufe.F, 1);
		AddFormulaEntry(parser, arrayList, control.XDyn.Ufe.F, 2);
		AddFormulaEntry(parser, arrayList, control.YDyn.Ufe.F, 3);
		AddFormulaEntry(parser, arrayList, control.XCon.Ufe.F, 4);
		AddFormulaEntry(parser, arrayList, control.YCon.Ufe.F, 5);
		AddFormulaEntry(parser, arrayList, control.CanGlue.Ufe.F, 6);
		return arrayList;
	}

	/// <summary>
	/// Returns null for an empty list, so callers receive no record rather than an empty one. The
	/// list body is added before the header, and the header length is read back from chunk.aclm()
	/// afterwards.
	/// </summary>
	internal static BinaryChunk2 CreateIdListRecord(int recordId, short level, ArrayList items)
	{
		if (items.Count == 0)
		{
			return null;
		}
		BinaryChunk2 chunk = new BinaryChunk2();
		chunk.aclm(SerializeItemList(items));
		chunk.aclm(new BinaryRecord8(recordId, chunk.aclm().Length, 201, 0, level, 80));
		return chunk;
	}

	/// <summary>
	/// Each item must be an RgbColor, or the cast throws InvalidCastException. The layout is a
	/// four-byte count, then 13 bytes per color: green, blue and red as four-byte ints in that
	/// order, plus one zero byte. Two colors give 4 + 2 × 13 = 30 bytes.
	/// </summary>
	internal static byte[] SerializeItemList(ArrayList items)
	{
		int num = 4 + items.Count * 13;
		byte[] array = new byte[num];
		Array.Copy(BitConverter.GetBytes(items.Count), 0, array, 0, 4);
		int num2 = 4;
		for (int i = 0; i < items.Count; i++)
		{
			RgbColor color = (RgbColor)items[i];
			Array.Copy(BitConverter.GetBytes(color.GetGreen()), 0, array, num2, 4);
			num2 += 4;
			Array.Copy(BitConverter.GetBytes(color.GetBlue()), 0, array, num2, 4);
			num2 += 4;
			Array.Copy(BitConverter.GetBytes(color.GetRed()), 0, array, num2, 4);
			num2 += 4;
			num2++;
		}
		return array;
	}

	/// <summary>
	/// Builds 33 fixed bytes, followed by the encoded Name (field index 0) and NameUniv (field
	/// index 10) when each has text.
	/// </summary>
	internal static BinaryChunk2 CreateLayerRecord(Layer layer, int recordId, short level)
	{
		BinaryChunk2 chunk = new BinaryChunk2();
		int num = 33;
		byte[] array = null;
		if (layer.Name != null && layer.Name.Value.Length > 0)
		{
			array = EncodeStringField(layer.Name.Value, 0);
			num += array.Length;
		}
		byte[] array2 = null;
		if (layer.NameUniv != null && layer.NameUniv.Value.Length > 0)
		{
			array2 = EncodeStringField(layer.NameUniv.Value, 10);
			num += array2.Length;
		}
		chunk.aclm(new BinaryRecord8(recordId, num, 168, 0, level, 85));
		byte[] array3 = new byte[num];
		// The int at 0 records whether an encoded Name follows (-3) or not (-2). The int at 20
		// does the same for NameUniv.
		if (array != null)
		{
			Array.Copy(BitConverter.GetBytes(-3), 0, array3, 0, 4);
		}
		else
		{
			Array.Copy(BitConverter.GetBytes(-2), 0, array3, 0, 4);
		}
		int num2 = 0;
		// A numeric color code is stored as a single byte at 8. Any other color string is
		// converted to bytes starting at 9, and its transparency goes to byte 12. The transparency
		// is scaled to 0..255 and truncated by the cast, so 0.5 gives 127.
		if (IsNumericCode(layer.Color.Value))
		{
			num2 = 8;
			array3[num2] = (byte)ValueFormatter.ParseIntStrict(layer.Color.Value);
		}
		else
		{
			num2 = 9;
			byte[] sourceArray = BinaryConverter.ColorToBytes(layer.Color.Value);
			Array.Copy(sourceArray, 0, array3, num2, sourceArray.Length);
			num2 = 12;
			array3[num2] = (byte)(layer.ColorTrans.Value * 255.0);
		}
		WriteBool(array3, 13, layer.Status.Value);
		WriteBool(array3, 14, layer.Visible.Value);
		WriteBool(array3, 15, layer.Print.Value);
		WriteBool(array3, 16, layer.Active.Value);
		WriteBool(array3, 17, layer.Lock.Value);
		WriteBool(array3, 18, layer.Snap.Value);
		WriteBool(array3, 19, layer.Glue.Value);
		if (array2 != null)
		{
			Array.Copy(BitConverter.GetBytes(-3), 0, array3, 20, 4);
		}
		else
		{
			Array.Copy(BitConverter.GetBytes(-2), 0, array3, 20, 4);
		}
		array3[28] = 1;
		array3[29] = 252;
		array3[30] = 11;
		// Encoded names follow the fixed block in the same order their lengths were added.
		num2 = 33;
		if (array != null)
		{
			Array.Copy(array, 0, array3, num2, array.Length);
			num2 += array.Length;
		}
		if (array2 != null)
		{
			Array.Copy(array2, 0, array3, num2, array2.Length);
			num2 += array2.Length;
		}
		chunk.aclm(array3);
		chunk.aclp(new byte[4]);
		return chunk;
	}

	/// <summary>
	/// Writes a 10-byte body: the shape ID in bytes 0 to 3 and the converted shape type in bytes 4
	/// to 7. Bytes 8 and 9 stay zero.
	/// </summary>
	internal static BinaryChunk2 CreateShapeIdRecord(Shape shape, int recordId, short level)
	{
		BinaryChunk2 chunk = new BinaryChunk2();
		chunk.aclm(new BinaryRecord8(recordId, 10, 131, 0, level, 85));
		byte[] data = new byte[10];
		Array.Copy(BitConverter.GetBytes((int)shape.ID), 0, data, 0, 4);
		Array.Copy(BitConverter.GetBytes(ConvertTypeValue(shape.Type)), 0, data, 4, 4);
		chunk.aclm(data);
		chunk.aclp(new byte[4]);
		return chunk;
	}

	/// <summary>
	/// Writes the member cell's value at 0 and a 1 at byte 4 in a six-byte fixed block. When the
	/// member text is non-empty, the encoded string follows with field index 0.
	/// </summary>
	internal static BinaryChunk2 CreateLayerMemberRecord(LayerMem layerMem, int recordId, short level)
	{
		BinaryChunk2 chunk = new BinaryChunk2();
		int num = 6;
		byte[] array = null;
		if (layerMem.LayerMember.Value != null && layerMem.LayerMember.Value.Length > 0)
		{
			array = EncodeStringField(layerMem.LayerMember.Value, 0);
			num += array.Length;
		}
		chunk.aclm(new BinaryRecord8(recordId, num, 167, 0, level, 85));
		byte[] array2 = new byte[num];
		WriteStrValue(array2, 0, layerMem.LayerMember);
		array2[4] = 1;
		int num2 = 6;
		if (array != null)
		{
			Array.Copy(array, 0, array2, num2, array.Length);
			num2 += array.Length;
		}
		chunk.aclm(array2);
		chunk.aclp(new byte[4]);
		return chunk;
	}

	/// <summary>
	/// ResetAngle runs on the transform before any field is read. Seven measures then sit nine
	/// bytes apart from 1, the flip booleans at 63 and 64, and resize mode at 65. Flag bytes use 66
	/// to 68, followed by record groups from agjp and formula chunks from agjo after the 69 fixed
	/// bytes.
	/// </summary>
	internal static BinaryChunk2 CreateXFormRecord(XForm xform, int recordId, short level, FormulaParser parser)
	{
		AngleDefaults.ResetAngle(xform);
		BinaryChunk2 chunk = new BinaryChunk2();
		ArrayList formulas = xform.agjo;
		ArrayList arrayList = ShapeRecordFactory.BuildRecordGroups(xform.agjp);
		int num = 69 + SumChunkLengths(formulas) + SumChunkLengths(arrayList);
		chunk.aclm(new BinaryRecord8(recordId, num, 155, 0, level, 85));
		byte[] array = new byte[num];
		WriteMeasure(array, 1, xform.PinX.Ufe.Unit, xform.PinX.Value, MeasureConst.DL);
		WriteMeasure(array, 10, xform.PinY.Ufe.Unit, xform.PinY.Value, MeasureConst.DL);
		WriteMeasure(array, 19, xform.Width.Ufe.Unit, xform.Width.Value, MeasureConst.DL);
		WriteMeasure(array, 28, xform.Height.Ufe.Unit, xform.Height.Value, MeasureConst.DL);
		WriteMeasure(array, 37, xform.LocPinX.Ufe.Unit, xform.LocPinX.Value, MeasureConst.DL);
		WriteMeasure(array, 46, xform.LocPinY.Ufe.Unit, xform.LocPinY.Value, MeasureConst.DL);
		WriteMeasure(array, 55, xform.Angle.Ufe.Unit, xform.Angle.Value, MeasureConst.DA);
		WriteBool(array, 63, xform.FlipX.Value);
		WriteBool(array, 64, xform.FlipY.Value);
		array[65] = (byte)xform.ResizeMode.Value;
		// In the pin mask a cleared bit marks a cell with formula text: PinX bit 0, PinY 1, Width
		// 2, Height 3, LocPinX 4, LocPinY 5, Angle 6, FlipX 7. The resize mask covers FlipY at bit
		// 0 and ResizeMode at bit 1.
		byte pinFlags = ComputeXFormPinFlags(xform);
		byte resizeFlags = ComputeXFormResizeFlags(xform);
		if (pinFlags != 3 || resizeFlags != byte.MaxValue)
		{
			array[66] = 1;
			array[67] = pinFlags;
			array[68] = resizeFlags;
		}
		int num2 = 69;
		num2 = CopyChunks(array, num2, arrayList);
		CopyChunks(array, num2, formulas);
		chunk.aclm(array);
		chunk.aclp(new byte[4]);
		return chunk;
	}

	/// <summary>
	/// True only for a non-null, non-empty string; whitespace counts as text.
	/// </summary>
	private static bool HasText(string text)
	{
		if (text != null && text.Length > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Starts at 3 (two bits set). A FlipY formula clears bit 0 and a ResizeMode formula clears bit
	/// 1, so both together give 0.
	/// </summary>
	private static byte ComputeXFormResizeFlags(XForm xform)
	{
		byte flags = 3;
		bool hasFlipY = HasText(xform.FlipY.Ufe.F);
		bool hasResizeMode = HasText(xform.ResizeMode.Ufe.F);
		if (hasFlipY)
		{
			flags &= 254;
		}
		if (hasResizeMode)
		{
			flags &= 253;
		}
		return flags;
	}

	/// <summary>
	/// Example: formulas on Width and Angle only give 255 &amp; 251 &amp; 191 = 187.
	/// </summary>
	private static byte ComputeXFormPinFlags(XForm xform)
	{
		byte flags = byte.MaxValue;
		bool hasPinX = HasText(xform.PinX.Ufe.F);
		bool hasPinY = HasText(xform.PinY.Ufe.F);
		bool hasLocPinX = HasText(xform.LocPinX.Ufe.F);
		bool hasLocPinY = HasText(xform.LocPinY.Ufe.F);
		bool hasWidth = HasText(xform.Width.Ufe.F);
		bool hasHeight = HasText(xform.Height.Ufe.F);
		bool hasAngle = HasText(xform.Angle.Ufe.F);
		bool hasFlipX = HasText(xform.FlipX.Ufe.F);
		if (hasPinX)
		{
			flags &= 254;
		}
		if (hasPinY)
		{
			flags &= 253;
		}
		if (hasLocPinX)
		{
			flags &= 239;
		}
		if (hasLocPinY)
		{
			flags &= 223;
		}
		if (hasWidth)
		{
			flags &= 251;
		}
		if (hasHeight)
		{
			flags &= 247;
		}
		if (hasAngle)
		{
			flags &= 191;
		}
		if (hasFlipX)
		{
			flags &= 127;
		}
		return flags;
	}

	/// <summary>
	/// Entry indexes 0 to 7 match bits 0 to 7 of the pin mask. Indexes 8 and 9 (FlipY, ResizeMode)
	/// match bits 0 and 1 of the resize mask.
	/// </summary>
	private static ArrayList CollectXFormIds(FormulaParser parser, XForm xform)
	{
		ArrayList arrayList = new ArrayList();
		AddFormulaEntry(parser, arrayList, xform.PinX.Ufe.F, 0);
		AddFormulaEntry(parser, arrayList, xform.PinY.Ufe.F, 1);
		AddFormulaEntry(parser, arrayList, xform.Width.Ufe.F, 2);
		AddFormulaEntry(parser, arrayList, xform.Height.Ufe.F, 3);
		AddFormulaEntry(parser, arrayList, xform.LocPinX.Ufe.F, 4);
		AddFormulaEntry(parser, arrayList, xform.LocPinY.Ufe.F, 5);
		AddFormulaEntry(parser, arrayList, xform.Angle.Ufe.F, 6);
		AddFormulaEntry(parser, arrayList, xform.FlipX.Ufe.F, 7);
		AddFormulaEntry(parser, arrayList, xform.FlipY.Ufe.F, 8);
		AddFormulaEntry(parser, arrayList, xform.ResizeMode.Ufe.F, 9);
		return arrayList;
	}

	/// <summary>
	/// Same pattern as CreateXFormRecord for the seven text-transform measures, but with record
	/// type 156 and no flip or resize bytes. The marker at 66 is always set, and a single seven-bit
	/// mask sits at 67. Record groups from afzl precede formula chunks from afzk, and
	/// ResetTextAngle runs before any field is read.
	/// </summary>
	internal static BinaryChunk2 CreateTextXFormRecord(TextXForm textXForm, int recordId, short level, FormulaParser parser)
	{
		AngleDefaults.ResetTextAngle(textXForm);
		BinaryChunk2 chunk = new BinaryChunk2();
		ArrayList formulas = textXForm.afzk;
		ArrayList arrayList = ShapeRecordFactory.BuildRecordGroups(textXForm.afzl);
		int num = 69 + SumChunkLengths(formulas) + SumChunkLengths(arrayList);
		chunk.aclm(new BinaryRecord8(recordId, num, 156, 0, level, 85));
		byte[] array = new byte[num];
		WriteMeasure(array, 1, textXForm.TxtPinX.Ufe.Unit, textXForm.TxtPinX.Value, MeasureConst.DL);
		WriteMeasure(array, 10, textXForm.TxtPinY.Ufe.Unit, textXForm.TxtPinY.Value, MeasureConst.DL);
		WriteMeasure(array, 19, textXForm.TxtWidth.Ufe.Unit, textXForm.TxtWidth.Value, MeasureConst.DL);
		WriteMeasure(array, 28, textXForm.TxtHeight.Ufe.Unit, textXForm.TxtHeight.Value, MeasureConst.DL);
		WriteMeasure(array, 37, textXForm.TxtLocPinX.Ufe.Unit, textXForm.TxtLocPinX.Value, MeasureConst.DL);
		WriteMeasure(array, 46, textXForm.TxtLocPinY.Ufe.Unit, textXForm.TxtLocPinY.Value, MeasureConst.DL);
		WriteMeasure(array, 55, textXForm.TxtAngle.Ufe.Unit, textXForm.TxtAngle.Value, MeasureConst.DA);
		array[66] = 1;
		array[67] = ComputeTextXFormFlags(textXForm);
		int num2 = 69;
		num2 = CopyChunks(array, num2, arrayList);
		CopyChunks(array, num2, formulas);
		chunk.aclm(array);
		chunk.aclp(new byte[4]);
		return chunk;
	}

	/// <summary>
	/// Starts with seven bits set (127). A formula clears TxtPinX at bit 0 through TxtAngle at bit
	/// 6, in the same order as the indexes in CollectTextXFormIds. For example, a formula only on
	/// TxtHeight gives 127 &amp; 247 = 119.
	/// </summary>
	private static byte ComputeTextXFormFlags(TextXForm textXForm)
	{
		byte flags = 127;
		bool hasPinX = HasText(textXForm.TxtPinX.Ufe.F);
		bool hasPinY = HasText(textXForm.TxtPinY.Ufe.F);
		bool hasWidth = HasText(textXForm.TxtWidth.Ufe.F);
		bool hasHeight = HasText(textXForm.TxtHeight.Ufe.F);
		bool hasLocPinX = HasText(textXForm.TxtLocPinX.Ufe.F);
		bool hasLocPinY = HasText(textXForm.TxtLocPinY.Ufe.F);
		bool hasAngle = HasText(textXForm.TxtAngle.Ufe.F);
		if (hasPinX)
		{
			flags &= 254;
		}
		if (hasPinY)
		{
			flags &= 253;
		}
		if (hasWidth)
		{
			flags &= 251;
		}
		if (hasHeight)
		{
			flags &= 247;
		}
		if (hasLocPinX)
		{
			flags &= 239;
		}
		if (hasLocPinY)
		{
			flags &= 223;
		}
		if (hasAngle)
		{
			flags &= 191;
		}
		return flags;
	}

	/// <summary>
	/// Indexes 0 to 6 follow the measure order and the bit order of ComputeTextXFormFlags.
	/// </summary>
	private static ArrayList CollectTextXFormIds(FormulaParser parser, TextXForm textXForm)
	{
		ArrayList arrayList = new ArrayList();
		AddFormulaEntry(parser, arrayList, textXForm.TxtPinX.Ufe.F, 0);
		AddFormulaEntry(parser, arrayList, textXForm.TxtPinY.Ufe.F, 1);
		AddFormulaEntry(parser, arrayList, textXForm.TxtWidth.Ufe.F, 2);
		AddFormulaEntry(parser, arrayList, textXForm.TxtHeight.Ufe.F, 3);
		AddFormulaEntry(parser, arrayList, textXForm.TxtLocPinX.Ufe.F, 4);
		AddFormulaEntry(parser, arrayList, textXForm.TxtLocPinY.Ufe.F, 5);
		AddFormulaEntry(parser, arrayList, textXForm.TxtAngle.Ufe.F, 6);
		return arrayList;
	}

	/// <summary>
	/// Writes BeginX, BeginY, EndX and EndY as measures at 1, 10, 19 and 28, a marker 1 at 36, and
	/// the four-bit formula mask at 37. Record groups from agko, then formula chunks from agkn,
	/// follow the 38 fixed bytes.
	/// </summary>
	internal static BinaryChunk2 CreateXForm1DRecord(XForm1D xform1D, int recordId, short level, FormulaParser parser)
	{
		BinaryChunk2 chunk = new BinaryChunk2();
		ArrayList formulas = xform1D.agkn;
		ArrayList arrayList = ShapeRecordFactory.BuildRecordGroups(xform1D.agko);
		int num = 38 + SumChunkLengths(formulas) + SumChunkLengths(arrayList);
		chunk.aclm(new BinaryRecord8(recordId, num, 157, 0, level, 85));
		byte[] array = new byte[num];
		WriteMeasure(array, 1, xform1D.BeginX.Ufe.Unit, xform1D.BeginX.Value, MeasureConst.DL);
		WriteMeasure(array, 10, xform1D.BeginY.Ufe.Unit, xform1D.BeginY.Value, MeasureConst.DL);
		WriteMeasure(array, 19, xform1D.EndX.Ufe.Unit, xform1D.EndX.Value, MeasureConst.DL);
		WriteMeasure(array, 28, xform1D.EndY.Ufe.Unit, xform1D.EndY.Value, MeasureConst.DL);
		array[36] = 1;
		array[37] = ComputeXForm1DFlags(xform1D);
		int num2 = 38;
		num2 = CopyChunks(array, num2, arrayList);
		CopyChunks(array, num2, formulas);
		chunk.aclm(array);
		chunk.aclp(new byte[4]);
		return chunk;
	}

	/// <summary>
	/// Starts with four bits set (15). Formulas on BeginX and EndY give 15 &amp; 254 &amp; 247 = 6.
	/// </summary>
	private static byte ComputeXForm1DFlags(XForm1D xform1D)
	{
		byte flags = 15;
		bool hasBeginX = HasText(xform1D.BeginX.Ufe.F);
		bool hasBeginY = HasText(xform1D.BeginY.Ufe.F);
		bool hasEndX = HasText(xform1D.EndX.Ufe.F);
		bool hasEndY = HasText(xform1D.EndY.Ufe.F);
		if (hasBeginX)
		{
			flags &= 254;
		}
		if (hasBeginY)
		{
			flags &= 253;
		}
		if (hasEndX)
		{
			flags &= 251;
		}
		if (hasEndY)
		{
			flags &= 247;
		}
		return flags;
	}

	/// <summary>
	/// Indexes 0 to 3 match bits 0 to 3 of ComputeXForm1DFlags.
	/// </summary>
	private static ArrayList CollectXForm1DIds(FormulaParser parser, XForm1D xform1D)
	{
		ArrayList arrayList = new ArrayList();
		AddFormulaEntry(parser, arrayList, xform1D.BeginX.Ufe.F, 0);
		AddFormulaEntry(parser, arrayList, xform1D.BeginY.Ufe.F, 1);
		AddFormulaEntry(parser, arrayList, xform1D.EndX.Ufe.F, 2);
		AddFormulaEntry(parser, arrayList, xform1D.EndY.Ufe.F, 3);
		return arrayList;
	}

	/// <summary>
	/// Always 62 bytes. The four image measures at 1, 10, 19 and 28 are written with
	/// MeasureConst.Undefined rather than the DL used by the other builders, and the type code sits
	/// at 36. The remaining fields depend on the foreign type; types without a branch leave the
	/// rest zero.
	/// </summary>
	internal static BinaryChunk2 CreateForeignRecord(Foreign foreign, ForeignData foreignData, int recordId, short level)
	{
		BinaryChunk2 chunk = new BinaryChunk2();
		chunk.aclm(new BinaryRecord8(recordId, 62, 152, 0, level, 85));
		byte[] array = new byte[62];
		WriteMeasure(array, 1, foreign.ImgOffsetX.Ufe.Unit, foreign.ImgOffsetX.Value, MeasureConst.Undefined);
		WriteMeasure(array, 10, foreign.ImgOffsetY.Ufe.Unit, foreign.ImgOffsetY.Value, MeasureConst.Undefined);
		WriteMeasure(array, 19, foreign.ImgWidth.Ufe.Unit, foreign.ImgWidth.Value, MeasureConst.Undefined);
		WriteMeasure(array, 28, foreign.ImgHeight.Ufe.Unit, foreign.ImgHeight.Value, MeasureConst.Undefined);
		array[36] = GetForeignTypeCode(foreignData.ForeignType);
		if (foreignData.ForeignType == ForeignType.Object)
		{
			// Keeps bits 12 to 15 in place, moves bits 8 to 11 down to bits 0 to 3, and drops the
			// low byte. For example, 0x1234 becomes 0x1000 | 0x2 = 0x1002.
			int objectType = (int)foreignData.ObjectType;
			int highBits = objectType & 0xF000;
			int middleBits = objectType & 0xF00;
			objectType = (highBits | (middleBits >> 8));
			Array.Copy(BitConverter.GetBytes(objectType), 0, array, 38, 4);
			WriteBool(array, 42, foreignData.ShowAsIcon);
			WriteDouble(array, 43, foreignData.ObjectWidth);
			WriteDouble(array, 51, foreignData.ObjectHeight);
		}
		else if (foreignData.ForeignType == ForeignType.Bitmap)
		{
			WriteDouble(array, 41, foreignData.CompressionLevel);
			array[49] = (byte)foreignData.CompressionType;
		}
		else if (foreignData.ForeignType == ForeignType.EnhMetafile)
		{
			// Each value is cast to short, so only its low 16 bits survive; 70000 would be stored
			// as 4464.
			Array.Copy(BitConverter.GetBytes((short)foreignData.MappingMode), 0, array, 38, 2);
			Array.Copy(BitConverter.GetBytes((short)foreignData.ExtentX), 0, array, 40, 2);
			Array.Copy(BitConverter.GetBytes((short)foreignData.ExtentY), 0, array, 42, 2);
		}
		chunk.aclm(array);
		chunk.aclp(new byte[4]);
		return chunk;
	}

	/// <summary>
	/// Copies foreignData.Value unchanged as the body, with the header length equal to its byte
	/// count. Unlike most builders, no four-byte zero block follows. A null Value throws when its
	/// Length is read.
	/// </summary>
	internal static BinaryChunk2 CreateForeignDataRecord(ForeignData foreignData, int recordId, short level)
	{
		int num = foreignData.Value.Length;
		BinaryChunk2 chunk = new BinaryChunk2();
		chunk.aclm(new BinaryRecord8(recordId, num, 12, 0, level, 84));
		byte[] array = new byte[num];
		Array.Copy(foreignData.Value, 0, array, 0, num);
		chunk.aclm(array);
		return chunk;
	}

	/// <summary>
	/// Maps Bitmap to 1, Object to 2, Metafile to 3, EnhMetafile to 4 and Ink to 8; any other value
	/// gives 0.
	/// </summary>
	private static byte GetForeignTypeCode(ForeignType foreignType)
	{
		byte result = 0;
		if (foreignType == ForeignType.Bitmap)
		{
			result = 1;
		}
		else if (foreignType == ForeignType.Object)
		{
			result = 2;
		}
		else if (foreignType == ForeignType.Metafile)
		{
			result = 3;
		}
		else if (foreignType == ForeignType.EnhMetafile)
		{
			result = 4;
		}
		else if (foreignType == ForeignType.Ink)
		{
			result = 8;
		}
		return result;
	}

	/// <summary>
	/// Builds the 96-byte page record with header record id -1 and level 0, and a body that starts
	/// with its own length. It holds aeom() at 8, view scale and center as doubles at 26, 34 and
	/// 42, ReviewerID at 66 and aeoo() at 70. An eight-byte trailer carries pageId.
	/// </summary>
	internal static BinaryChunk2 CreatePageRecord(Page page, int pageId)
	{
		BinaryChunk2 chunk = new BinaryChunk2();
		chunk.aclm(new BinaryRecord8(-1, 96, 21, pageId, 0, 0));
		byte[] array = new byte[96];
		array[0] = 96;
		Array.Copy(BitConverter.GetBytes(page.aeom()), 0, array, 8, 4);
		int num = page.aeos();
		double num2 = page.ViewScale;
		// double.MinValue marks an unset view value. It is replaced by 0.0 when aeos() returns
		// non-zero, and by a fixed default otherwise.
		if (num2 == double.MinValue)
		{
			num2 = ((num != 0) ? 0.0 : -1.0);
		}
		double num3 = page.ViewCenterX;
		if (num3 == double.MinValue)
		{
			num3 = ((num != 0) ? 0.0 : 4.104838835957399);
		}
		double num4 = page.ViewCenterY;
		if (num4 == double.MinValue)
		{
			num4 = ((num != 0) ? 0.0 : 5.838709857039601);
		}
		WriteDouble(array, 26, num2);
		WriteDouble(array, 34, num3);
		WriteDouble(array, 42, num4);
		Array.Copy(BitConverter.GetBytes(page.ReviewerID), 0, array, 66, 4);
		Array.Copy(BitConverter.GetBytes(page.aeoo()), 0, array, 70, 4);
		chunk.aclm(array);
		byte[] array2 = new byte[8];
		Array.Copy(BitConverter.GetBytes(pageId), 0, array2, 0, 4);
		chunk.aclq(array2);
		chunk.aclp(new byte[4]);
		return chunk;
	}

	/// <summary>
	/// With recordId -1 the header gets level 0 and a last argument of 0; otherwise it gets the
	/// given level and 84. The 68-byte body starts with its own length and holds the parent ID at
	/// 10, then master and style references. The trailer repeats shapeId.
	/// </summary>
	internal static BinaryChunk2 CreateShapeRecord(Shape shape, int shapeId, int recordId, short level)
	{
		BinaryChunk2 chunk = new BinaryChunk2();
		short num;
		short num2;
		if (recordId == -1)
		{
			num = (num2 = 0);
		}
		else
		{
			num = level;
			num2 = 84;
		}
		chunk.aclm(new BinaryRecord8(recordId, 68, 71, shapeId, num, num2));
		byte[] array = new byte[68];
		array[0] = 68;
		if (shape.ParentShape != null)
		{
			Array.Copy(BitConverter.GetBytes(shape.ParentShape.ID), 0, array, 10, 4);
		}
		// Bytes 14 to 53 are preset to -1 as ten four-byte ints, so any reference not written
		// below reads as -1 rather than 0.
		for (int j = 14; j < 54; j += 4)
		{
			Array.Copy(BitConverter.GetBytes(-1), 0, array, j, 4);
		}
		// With a master, bytes 14 to 17 hold the parent's ID when there is a parent, and the
		// shape's own ID otherwise. The master ID goes at 18 and, when set, the master shape ID at
		// 26, while bytes 22 and 30 keep -1.
		if (shape.Master != null)
		{
			int num3 = (int)shape.ID;
			if (shape.ParentShape != null)
			{
				num3 = (int)shape.ParentShape.ID;
			}
			Array.Copy(BitConverter.GetBytes(num3), 0, array, 14, 4);
			Array.Copy(BitConverter.GetBytes(shape.Master.ID), 0, array, 18, 4);
			if (shape.MasterShape != null)
			{
				Array.Copy(BitConverter.GetBytes(shape.MasterShape.ID), 0, array, 26, 4);
			}
		}
		// Each style ID has its own slot (line at 42, fill at 34, text at 50), so the order of
		// these writes does not matter.
		if (shape.LineStyle != null)
		{
			Array.Copy(BitConverter.GetBytes(shape.LineStyle.ID), 0, array, 42, 4);
		}
		if (shape.FillStyle != null)
		{
			Array.Copy(BitConverter.GetBytes(shape.FillStyle.ID), 0, array, 34, 4);
		}
		if (shape.TextStyle != null)
		{
			Array.Copy(BitConverter.GetBytes(shape.TextStyle.ID), 0, array, 50, 4);
		}
		chunk.aclm(array);
		byte[] array2 = new byte[8];
		Array.Copy(BitConverter.GetBytes(shapeId), 0, array2, 0, 4);
		chunk.aclq(array2);
		chunk.aclp(new byte[4]);
		return chunk;
	}
}
