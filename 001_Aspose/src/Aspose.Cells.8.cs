/// <summary>
/// Gathers several separate internal helpers: a builder that lays out a scenario (name, user,
/// comment, input-cell positions and values) as a tagged byte block, spilling into continuation
/// blocks past 8224 bytes; a handle that reads settings from either a zip archive or an archive
/// entry stream; a reader that turns revision-log XML elements into entries; arithmetic on 448-bit
/// values held as seven 64-bit words; a JSON workbook loader; bevelled-rectangle and diamond
/// geometry; an ordered ASN.1-backed map from object identifiers to flagged records; a cursor that
/// walks a cell range one row or column at a time; and protocol-buffer tag helpers. None of these
/// types calls another type shown here. ScenarioRecord does all of its layout in its constructor,
/// and WriteTo then emits the header, the possibly trimmed body and each continuation in order.
/// </summary>
internal sealed class ScenarioRecord :
	TaggedBlock
{
	/// <summary>
	/// Extra blocks that WriteTo writes after the main body, in the order they were added. The
	/// field stays null when everything fits in Data.
	/// </summary>
	internal System.Collections.ArrayList Continuations;

	internal ScenarioRecord(Aspose.Cells.Scenario scenario)
	{
		SetTag((short)175);
		// Worked size for name "S1" (2 bytes), no user or comment, and one cell with value "5": 7
		// + 3 + 6 + 4 = 20. The output matches: 7 header bytes, flag plus 2 name bytes, 4 position
		// bytes, a 4-byte value entry and 2 trailing bytes.
		int offset;
		int size = 7;
		byte[] buffer;
		int cellCount;
		byte[] nameBytes = StringCodec.GetBytes(scenario.InternalName);
		// The extra byte holds the encoding flag written before the name.
		size += nameBytes.Length + 1;
		byte[] userBytes = null;
		if (!string.IsNullOrEmpty(scenario.User))
		{
			userBytes = StringCodec.GetBytes(scenario.User);
			// The 3 extra bytes match the 3-byte entry overhead that StringCodec.WriteString
			// writes ahead of each string, as the offset steps below show.
			size += userBytes.Length + 3;
		}
		byte[] commentBytes = null;
		if (!string.IsNullOrEmpty(scenario.Comment))
		{
			commentBytes = StringCodec.GetBytes(scenario.Comment);
			size += commentBytes.Length + 3;
		}
		cellCount = scenario.InputCells.Count;
		// Each cell takes 4 bytes for row and column plus 2 bytes in the trailing area reserved
		// after the values.
		size += 6 * cellCount;
		for (int index = 0; index < cellCount; index++)
		{
			Aspose.Cells.ScenarioInputCell cell = scenario.InputCells[index];
			size += cell.ValueText.Length + 3;
			if (!StringCodec.IsSingleByte(cell.ValueText))
			{
				// A text that isn't single-byte is counted a second time, reserving two bytes per
				// character.
				size += cell.ValueText.Length;
			}
		}
		// Data never exceeds 8224 bytes. Whatever is left over goes to continuation buffers built
		// below.
		if (size > 8224)
		{
			SetSize((short)8224);
			Data = new byte[8224];
		}
		else
		{
			SetSize((short)size);
			Data = new byte[GetSize()];
		}
		// Only the low two bytes of each int are copied, so cell counts and row/column indexes are
		// stored as 16-bit values.
		System.Array.Copy(System.BitConverter.GetBytes(cellCount), 0, Data, 0, 2);
		Data[2] = (byte)(scenario.IsLocked ? 1 : 0);
		Data[3] = (byte)(scenario.IsHidden ? 1 : 0);
		Data[4] = (byte)scenario.InternalName.Length;
		// The length bytes are cast to byte, so a length above 255 wraps.
		Data[5] = (byte)(scenario.Comment != null ? scenario.Comment.Length : 0);
		Data[6] = (byte)(scenario.User != null ? scenario.User.Length : 0);
		offset = 7;
		// The flag is 1 whenever the encoded name is longer than its character count, which marks
		// a name that isn't single-byte.
		Data[offset] = (byte)(nameBytes.Length != scenario.InternalName.Length ? 1 : 0);
		System.Array.Copy(nameBytes, 0, Data, offset + 1, nameBytes.Length);
		offset += nameBytes.Length + 1;
		if (userBytes != null)
		{
			StringCodec.WriteString(Data, offset, userBytes, scenario.User);
			offset += 3 + userBytes.Length;
		}
		if (commentBytes != null)
		{
			StringCodec.WriteString(Data, offset, commentBytes, scenario.Comment);
			offset += 3 + commentBytes.Length;
		}
		for (int index = 0; index < cellCount; index++)
		{
			Aspose.Cells.ScenarioInputCell cell = scenario.InputCells[index];
			System.Array.Copy(System.BitConverter.GetBytes(cell.RowIndex), 0, Data, offset, 2);
			System.Array.Copy(System.BitConverter.GetBytes(cell.ColumnIndex), 0, Data, offset + 2, 2);
			offset += 4;
		}
		// buffer starts as Data. Once Data fills, it points at a fresh overflow array, and
		// comparing buffer with Data tells the two phases apart.
		buffer = Data;
		byte[] valueBytes;
		int remaining;
		for (int index = 0; index < cellCount; index++)
		{
			Aspose.Cells.ScenarioInputCell cell = scenario.InputCells[index];
			valueBytes = StringCodec.GetBytes(cell.ValueText);
			int length = 3 + (valueBytes == null ? 0 : valueBytes.Length);
			// A value entry that doesn't fit starts a new block instead of being split across two
			// blocks.
			if (offset + length > buffer.Length)
			{
				// After this subtraction, size is the number of bytes still to be written.
				size -= offset;
				if (buffer == Data)
				{
					// The main record shrinks to the bytes actually used, and WriteTo later trims
					// Data to this size. The next buffer is at most 8224 bytes.
					SetSize((short)offset);
					if (size > 8224)
					{
						buffer = new byte[8224];
					}
					else
					{
						buffer = new byte[size];
					}
				}
				else
				{
					// When an overflow buffer fills, its used part is queued as a continuation,
					// and writing restarts at offset 0.
					DataRecordWriter continuation = new DataRecordWriter();
					continuation.SetBytes(buffer, 0, offset);
					if (Continuations == null)
					{
						Continuations = new System.Collections.ArrayList();
					}
					Continuations.Add(continuation);
				}
				offset = 0;
			}
			StringCodec.WriteString(buffer, offset, valueBytes, cell.ValueText);
			offset += length;
		}
		// The reserved two bytes per cell are only skipped, so they stay zero. When they don't
		// fit, remaining counts the bytes that spill past the current buffer.
		if (offset + cellCount * 2 > buffer.Length)
		{
			remaining = cellCount * 2 - (buffer.Length - offset);
			if (buffer == Data)
			{
				SetSize((short)8224);
				buffer = new byte[remaining];
				// The new buffer holds only the spilled zero bytes, so offset is already at its
				// end.
				offset = remaining;
			}
			else
			{
				DataRecordWriter continuation = new DataRecordWriter();
				continuation.SetData(buffer);
				if (Continuations == null)
				{
					Continuations = new System.Collections.ArrayList();
				}
				Continuations.Add(continuation);
				buffer = new byte[remaining];
				offset = remaining;
			}
		}
		else
		{
			offset += cellCount * 2;
		}
		// Once writing has moved past Data, the used part of the last buffer becomes the final
		// continuation.
		if (Data != buffer)
		{
			DataRecordWriter last = new DataRecordWriter();
			last.SetBytes(buffer, 0, offset);
			if (Continuations == null)
			{
				Continuations = new System.Collections.ArrayList();
			}
			Continuations.Add(last);
		}
	}

	/// <summary>
	/// Writes a 4-byte header (tag, then size, each in BitConverter byte order), then the body,
	/// then the continuations.
	/// </summary>
	internal void WriteTo(BinaryStreamWriter writer)
	{
		byte[] header = new byte[4];
		System.Array.Copy(System.BitConverter.GetBytes(GetTag()), 0, header, 0, 2);
		System.Array.Copy(System.BitConverter.GetBytes(GetSize()), 0, header, 2, 2);
		writer.WriteBytes(header);
		if (Data != null && Data.Length != 0)
		{
			byte[] body = Data;
			// Data can be longer than the recorded size after the constructor shrank the size.
			// Only the first GetSize() bytes are written.
			if (GetSize() < Data.Length)
			{
				body = new byte[GetSize()];
				System.Array.Copy(Data, 0, body, 0, body.Length);
			}
			writer.WriteBytes(body);
		}
		if (Continuations != null)
		{
			for (int index = 0; index < Continuations.Count; index++)
			{
				((DataRecordWriter)Continuations[index]).Serialize(writer);
			}
		}
	}
}

internal sealed class DocumentHandle
{
	[FieldFlag]
	private ZipArchive zipArchive;

	[FieldFlag]
	private ArchiveEntryStream entryStream;

	/// <summary>
	/// The source is kept in whichever field its runtime type matches. An object of any other type
	/// leaves both fields null.
	/// </summary>
	public DocumentHandle(object source)
	{
		zipArchive = source as ZipArchive;
		entryStream = source as ArchiveEntryStream;
	}

	public ZipArchive GetDocument()
	{
		return zipArchive;
	}

	public ArchiveEntryStream GetContainer()
	{
		return entryStream;
	}

	public ArchiveFormat GetRootPart()
	{
		if (zipArchive != null)
		{
			return zipArchive.archiveFormat;
		}
		return entryStream.archiveFormat;
	}

	/// <summary>
	/// Prefers the zip archive when both fields are set. Returns null when neither is set.
	/// </summary>
	public System.Text.Encoding GetEncoding()
	{
		if (zipArchive != null)
		{
			return zipArchive.GetEncoding();
		}
		if (entryStream != null)
		{
			return entryStream.GetTextEncoding();
		}
		return null;
	}

	public System.Text.Encoding GetDefaultEncoding()
	{
		if (zipArchive != null)
		{
			// These are static defaults, so only the kind of source decides the result, not its
			// state.
			return ZipArchive.GetDefaultEncoding();
		}
		if (entryStream != null)
		{
			return ArchiveEntryStream.GetDefaultEncoding();
		}
		return null;
	}

	public EntryTimestamps GetFileFormat()
	{
		if (zipArchive != null)
		{
			return zipArchive.GetPolicy();
		}
		if (entryStream != null)
		{
			return entryStream.GetEntryTimestamps();
		}
		// With no source, the result is the default struct value.
		return default(EntryTimestamps);
	}

	public System.IO.Stream GetStream()
	{
		if (zipArchive != null)
		{
			// Only a zip archive can supply a stream. An entry stream gives null here.
			return zipArchive.OpenStream();
		}
		return null;
	}
}

internal sealed class RevisionLogReader
{
	private Aspose.Cells.Revisions.RevisionLogCollection revisionLogs;

	internal RevisionLogReader(Aspose.Cells.Revisions.RevisionLogCollection logs)
	{
		revisionLogs = logs;
	}

	/// <summary>
	/// Adds one RevisionEntry per matching child element, in document order. Reading stops at once
	/// for an empty element.
	/// </summary>
	internal void ReadRevisionLogs(XmlTokenReader reader)
	{
		reader.MoveToContent();
		if (reader.IsEmptyElement())
		{
			return;
		}
		reader.Read();
		// AdvanceToStart drives the loop. Every child, matched or not, has its content skipped at
		// the bottom, so the reader stays at sibling level.
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301117390))
			{
				RevisionEntry entry = new RevisionEntry();
				// The entry is added before its attributes are read, so an element with no
				// attributes still gives an entry with default values.
				revisionLogs.InnerList.Add(entry);
				if (reader.HasAttributes())
				{
					while (reader.MoveToNextAttribute())
					{
						string name = reader.GetQualifiedName();
						if (name == StringTable.GetString(-301353531))
						{
							entry.DateTimeValue = DateTimeHelper.ParseDateTimeText(reader.GetValue());
						}
						else if (name == StringTable.GetString(-301123371))
						{
							// The attribute value is parsed as a GUID and stored as its byte
							// array.
							entry.GuidBytes = reader.ReadValueGuid().ToByteArray();
						}
						else if (name == StringTable.GetString(-301379500))
						{
							// The 0 passed here is the fallback read for this attribute.
							entry.MaxSheetId = reader.ReadValueInt(0);
						}
						else if (name == StringTable.GetString(-301357850))
						{
							entry.UserName = reader.ReadValueString();
						}
					}
					// Moves the reader back from the attributes to their element, so the skip
					// below applies to the element.
					reader.ResetToRoot();
				}
			}
			reader.SkipElementContent();
		}
	}
}

internal static class FieldElementOps
{
	/// <summary>
	/// Values are seven 64-bit words, least significant first. Both arrays need at least 7
	/// elements.
	/// </summary>
	public static void Copy(ulong[] source, ulong[] target)
	{
		target[0] = source[0];
		target[1] = source[1];
		target[2] = source[2];
		target[3] = source[3];
		target[4] = source[4];
		target[5] = source[5];
		target[6] = source[6];
	}

	/// <summary>
	/// Copies seven consecutive words, so both offsets need 7 elements after them.
	/// </summary>
	public static void CopyRange(ulong[] source, int sourceOffset, ulong[] target, int targetOffset)
	{
		target[targetOffset] = source[sourceOffset];
		target[targetOffset + 1] = source[sourceOffset + 1];
		target[targetOffset + 2] = source[sourceOffset + 2];
		target[targetOffset + 3] = source[sourceOffset + 3];
		target[targetOffset + 4] = source[sourceOffset + 4];
		target[targetOffset + 5] = source[sourceOffset + 5];
		target[targetOffset + 6] = source[sourceOffset + 6];
	}

	public static ulong[] Create()
	{
		return new ulong[7];
	}

	public static ulong[] CreateWide()
	{
		// The 14 words are wide enough for a full product of two 7-word values.
		return new ulong[14];
	}

	public static bool Equal(ulong[] left, ulong[] right)
	{
		// Scans from the most significant word down. The result doesn't depend on scan order.
		for (int index = 6; index >= 0; index--)
		{
			if (left[index] != right[index])
			{
				return false;
			}
		}
		return true;
	}

	public static bool IsOne(ulong[] value)
	{
		// The value is one only when word 0 is 1 and all six higher words are 0.
		if (value[0] != 1ul)
		{
			return false;
		}
		for (int index = 1; index < 7; index++)
		{
			if (value[index] != 0ul)
			{
				return false;
			}
		}
		return true;
	}

	public static bool IsZero(ulong[] value)
	{
		for (int index = 0; index < 7; index++)
		{
			if (value[index] != 0ul)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Karatsuba multiply of 14-word (32-bit) operands split into 7-word halves, giving a 28-word
	/// product. The low-half product goes to result[0..14) and the high-half product to
	/// result[14..28). The middle term (xh - xl)(yh - yl) is then folded in at word 7.
	/// </summary>
	public static void Multiply(uint[] x, uint[] y, uint[] result)
	{
		NatArithmetic.Multiply(x, y, result);
		NatArithmetic.MultiplyAt(x, 7, y, 7, result, 14);
		// These additions spread the low and high products into the middle, following x*y = L + (L
		// + H - M)*B + H*B². Here B is 2 to the power 224 and M is the product of the half
		// differences. The carries are collected and added at word 21 at the end.
		uint carry = NatArithmetic.AddTo(result, 7, result, 14);
		uint[] product, diffX, diffY;
		uint carryLow = carry + NatArithmetic.AddToWithCarry(result, 0, result, 7, 0u);
		carry += NatArithmetic.AddToWithCarry(result, 21, result, 14, carryLow);
		diffX = NatArithmetic.Create();
		diffY = NatArithmetic.Create();
		// Each Difference returns a sign indicator. When the two signs differ, M is negative, so
		// subtracting M means adding its magnitude.
		bool negate = NatArithmetic.Difference(x, 7, x, 0, diffX, 0) != NatArithmetic.Difference(y, 7, y, 0, diffY, 0);
		product = NatArithmetic.CreateWide();
		NatArithmetic.Multiply(diffX, diffY, product);
		carry += (uint)(negate ? (int)BinaryArrayEncoder.AddTo(14, product, 0, result, 7) : BinaryArrayEncoder.SubtractFrom(14, product, 0, result, 7));
		BinaryArrayEncoder.AddWordAt(28, carry, result, 21);
	}

	public static void Square(uint[] x, uint[] result)
	{
		NatArithmetic.Square(x, result);
		NatArithmetic.SquareAt(x, 7, result, 14);
		uint carry = NatArithmetic.AddTo(result, 7, result, 14);
		uint carryLow = carry + NatArithmetic.AddToWithCarry(result, 0, result, 7, 0u);
		carry += NatArithmetic.AddToWithCarry(result, 21, result, 14, carryLow);
		uint[] diff = NatArithmetic.Create();
		NatArithmetic.Difference(x, 7, x, 0, diff, 0);
		uint[] squared = NatArithmetic.CreateWide();
		NatArithmetic.Square(diff, squared);
		// The squared difference is never negative, so in squaring it is always subtracted, unlike
		// the sign test in Multiply.
		carry += (uint)BinaryArrayEncoder.SubtractFrom(14, squared, 0, result, 7);
		BinaryArrayEncoder.AddWordAt(28, carry, result, 21);
	}

	public static Org.BouncyCastle.Math.BigInteger ToBigInteger(ulong[] value)
	{
		// Writes a 56-byte big-endian magnitude. Word i goes to byte offset (6 - i) * 8, so word 0
		// fills the last 8 bytes and word 6 the first 8.
		byte[] bytes = new byte[56];
		for (int index = 0; index < 7; index++)
		{
			ulong word = value[index];
			// Zero words are skipped because the new array is already zero.
			if (word != 0ul)
			{
				ByteConverter2.UInt64ToBigEndian(word, bytes, (6 - index) << 3);
			}
		}
		// Sign 1 makes the result non-negative whatever the top bit is.
		return new Org.BouncyCastle.Math.BigInteger(1, bytes);
	}
}

internal sealed class JsonWorkbookLoader
{
	[FieldFlag]
	private Aspose.Cells.Workbook workbook;

	internal JsonWorkbookLoader(Aspose.Cells.Workbook target)
	{
		workbook = target;
	}

	internal void Load(string fileName, System.IO.Stream stream, Aspose.Cells.LoadOptions loadOptions)
	{
		// Converts the general load options into JSON options before parsing starts.
		Aspose.Cells.JsonLoadOptions options = Aspose.Cells.JsonLoadOptions.FromLoadOptions(loadOptions);
		JsonReader reader;
		DataNode root;
		reader = new JsonReader(stream, workbook.Settings.GetJsonParseOptions());
		int depth;
		bool hasKeyValue;
		try
		{
			// A null root (nothing parsed) returns without touching the workbook.
			root = reader.ReadValue();
			if (root == null)
			{
				return;
			}
			// depth and hasKeyValue are read inside the try because the reader is released in
			// finally. Only these captured values and the root are used after release.
			depth = reader.depth;
			hasKeyValue = reader.hasKeyValue;
		}
		finally
		{
			reader.Release();
		}
		Aspose.Cells.Utility.JsonUtility.ImportNode(root, depth, hasKeyValue, workbook, options);
	}
}
internal sealed class BevelRectangleShape :
	ShapeBase
{
	internal BevelRectangleShape(RenderContext context, float x, float y, ShapeOptions2 options) : base(context, x, y, (ShapeObject)options)
	{
	}

	/// <summary>
	/// The bevel is the shorter side times the first adjust value divided by the limit, or times
	/// 25000 divided by the limit when no adjust value exists. For example, on a 200×80 box, an
	/// adjust value equal to half the limit gives 40. The result is capped at half the width, which
	/// is 100 here.
	/// </summary>
	internal static float GetBevelSize(ShapeObject shape, System.Drawing.RectangleF bounds)
	{
		float limit = CellGeometryHelpers.GetChartSizeLimit(shape.isVisible);
		float size;
		if (shape.GetFrame() != null)
		{
			if (shape.GetFrame().AdjustValues.Count > 0)
			{
				size = System.Math.Min(bounds.Width, bounds.Height) * (System.Convert.ToSingle(shape.GetFrame().AdjustValues[0]) / limit);
			}
			else
			{
				size = System.Math.Min(bounds.Width, bounds.Height) * (25000f / limit);
			}
		}
		else
		{
			size = System.Math.Min(bounds.Width, bounds.Height) * (25000f / limit);
		}
		float half = bounds.Width / 2f;
		if (size > half)
		{
			size = half;
		}
		return size;
	}

	internal override System.Drawing.Drawing2D.GraphicsPath GetPath(System.Drawing.RectangleF bounds)
	{
		// GetPaths always returns two elements, and only the first holds a path.
		return GetPaths(CurrentShape, bounds)[0];
	}

	internal static System.Drawing.Drawing2D.GraphicsPath[] GetPaths(ShapeObject shape, System.Drawing.RectangleF bounds)
	{
		System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
		float size = GetBevelSize(shape, bounds);
		// A size of zero or less gives a plain rectangle.
		if (size <= 0f)
		{
			path.AddRectangle(bounds);
			path.CloseFigure();
		}
		else
		{
			// The top edge is inset by size at both ends, and the bottom edge spans the full
			// width.
			System.Drawing.PointF[] points = new System.Drawing.PointF[4];
			points[0] = new System.Drawing.PointF(size + bounds.X, bounds.Y);
			points[1] = new System.Drawing.PointF(bounds.Width - size + bounds.X, bounds.Y);
			points[2] = new System.Drawing.PointF(bounds.Width + bounds.X, bounds.Height + bounds.Y);
			points[3] = new System.Drawing.PointF(bounds.X, bounds.Height + bounds.Y);
			path.AddLine(points[0], points[1]);
			path.AddLine(points[1], points[2]);
			path.AddLine(points[2], points[3]);
			path.AddLine(points[3], points[0]);
			path.CloseFigure();
		}
		return new System.Drawing.Drawing2D.GraphicsPath[]{path, null};
	}

	internal override System.Drawing.RectangleF GetTextBounds(System.Drawing.RectangleF bounds)
	{
		bounds = base.GetTextBounds(bounds);
		float bevel, insetX, reference, insetY;
		System.Drawing.RectangleF shapeBounds = CurrentShape.GetRectangle();
		bevel = GetBevelSize(CurrentShape, shapeBounds);
		// A bevel below 1e-5 counts as none, and the base text bounds are kept.
		if (bevel < 1e-05)
		{
			return bounds;
		}
		// The horizontal inset is bevel*ref/(bevel+ref), which is always smaller than both. For a
		// 100×50 shape with bevel 20: ref = 80, insetX = 1600/100 = 16, and insetY = 0.5*16 = 8.
		// Scaling by height/width keeps the inset in proportion to the shape.
		reference = shapeBounds.Width * 0.8f;
		insetX = bevel * reference / (bevel + reference);
		insetY = shapeBounds.Height / shapeBounds.Width * insetX;
		bounds.X += insetX;
		bounds.Y += insetY;
		bounds.Width -= insetX * 2f;
		bounds.Height -= insetY * 2f;
		return bounds;
	}

	internal static System.Drawing.PointF[] GetDiamondPoints(System.Drawing.RectangleF bounds, Aspose.Cells.Drawing.Geometry geometry)
	{
		float width = bounds.Width;
		float height = bounds.Height;
		float inset;
		float left = bounds.X;
		float top = bounds.Y;
		float centerX, centerY;
		float right = bounds.X + width;
		float bottom = bounds.Y + height;
		centerX = left + width / 2f;
		centerY = top + height / 2f;
		// The default inset is a quarter of the shorter side. Here the adjust value is used
		// directly as a fraction, not divided by a limit. For a 100×60 box the inset is 15, and
		// the left and right points sit 7.5 in from the edges.
		inset = System.Math.Min(width, height) * 0.25f;
		if (geometry != null && geometry.ShapeAdjustValues.Count > 0)
		{
			inset = (float)(System.Math.Min(width, height) * geometry.ShapeAdjustValues[0].Value);
		}
		// Points run top, left, bottom, right.
		return new System.Drawing.PointF[]{new System.Drawing.PointF(centerX, top), new System.Drawing.PointF(left + inset / 2f, centerY), new System.Drawing.PointF(centerX, bottom), new System.Drawing.PointF(right - inset / 2f, centerY)};
	}
}
internal sealed partial class OrderedKeyMap :
	WritableContent
{
	/// <summary>
	/// orderedKeys keeps insertion order for output and key listing. entries gives lookup by key,
	/// and the two always hold the same keys.
	/// </summary>
	private readonly System.Collections.Generic.List<ObjectIdentifier> orderedKeys;
	private readonly System.Collections.Generic.Dictionary<ObjectIdentifier, CertificateRecord> entries = new System.Collections.Generic.Dictionary<ObjectIdentifier, CertificateRecord>();

	private OrderedKeyMap(Asn1Collection sequence)
	{
		orderedKeys = new System.Collections.Generic.List<ObjectIdentifier>();
		Asn1Collection item;
		// Each element must be a 2- or 3-item sequence: key, an optional boolean flag, and the
		// value, which is always the last item.
		foreach (WritableContent element in sequence)
		{
			item = Asn1Collection.FromObject(element);
			if (item.Count < 2 || item.Count > 3)
			{
				throw new System.ArgumentException(StringTable.GetString(-301977324) + item.Count.ToString());
			}
			ObjectIdentifier key = ObjectIdentifier.GetInstance((object)item[0]);
			// In a 2-item element the flag is false.
			bool flagged = item.Count == 3 && Asn1Boolean.GetInstance((object)item[1]).IsTrue();
			BodyBlock value = BodyBlock.GetInstance((object)item[item.Count - 1]);
			// A duplicate key throws and stops the whole parse.
			if (entries.ContainsKey(key))
			{
				throw new System.ArgumentException(StringTable.GetString(-301731596) + key?.ToString());
			}
			entries.Add(key, new CertificateRecord(flagged, value));
			orderedKeys.Add(key);
		}
	}

	public OrderedKeyMap(System.Collections.Generic.IDictionary<ObjectIdentifier, CertificateRecord> values) : this(null, values)
	{
	}

	/// <summary>
	/// When order is given it sets the iteration order and must list only keys present in values,
	/// or the lookup throws. A repeated key makes entries.Add throw.
	/// </summary>
	public OrderedKeyMap(System.Collections.Generic.IList<ObjectIdentifier> order, System.Collections.Generic.IDictionary<ObjectIdentifier, CertificateRecord> values)
	{
		if (order == null)
		{
			orderedKeys = new System.Collections.Generic.List<ObjectIdentifier>(values.Keys);
		}
		else
		{
			orderedKeys = new System.Collections.Generic.List<ObjectIdentifier>(order);
		}
		foreach (ObjectIdentifier key in orderedKeys)
		{
			entries.Add(key, values[key]);
		}
	}

	/// <summary>
	/// Pairs keys with values by position. A values list shorter than keys throws.
	/// </summary>
	public OrderedKeyMap(System.Collections.Generic.IList<ObjectIdentifier> keys, System.Collections.Generic.IList<CertificateRecord> values)
	{
		orderedKeys = new System.Collections.Generic.List<ObjectIdentifier>(keys);
		int index = 0;
		foreach (ObjectIdentifier key in orderedKeys)
		{
			entries.Add(key, values[index++]);
		}
	}

	public static readonly ObjectIdentifier ConstantKey01 = new ObjectIdentifier(StringTable.GetString(-301743114));

	public static readonly ObjectIdentifier ConstantKey02 = new ObjectIdentifier(StringTable.GetString(-301743129));

	public static readonly ObjectIdentifier ConstantKey03 = new ObjectIdentifier(StringTable.GetString(-301743145));

	public static readonly ObjectIdentifier ConstantKey04 = new ObjectIdentifier(StringTable.GetString(-301743161));

	public static readonly ObjectIdentifier ConstantKey05 = new ObjectIdentifier(StringTable.GetString(-301743305));

	public static readonly ObjectIdentifier ConstantKey06 = new ObjectIdentifier(StringTable.GetString(-301743321));

	public static readonly ObjectIdentifier ConstantKey07 = new ObjectIdentifier(StringTable.GetString(-301743337));

	public static readonly ObjectIdentifier ConstantKey08 = new ObjectIdentifier(StringTable.GetString(-301743353));

	public static readonly ObjectIdentifier ConstantKey09 = new ObjectIdentifier(StringTable.GetString(-301743241));

	public static readonly ObjectIdentifier ConstantKey10 = new ObjectIdentifier(StringTable.GetString(-301743257));

	public static readonly ObjectIdentifier ConstantKey11 = new ObjectIdentifier(StringTable.GetString(-301743273));

	public static readonly ObjectIdentifier ConstantKey12 = new ObjectIdentifier(StringTable.GetString(-301743289));

	public static readonly ObjectIdentifier ConstantKey13 = new ObjectIdentifier(StringTable.GetString(-301743945));

	public static readonly ObjectIdentifier ConstantKey14 = new ObjectIdentifier(StringTable.GetString(-301743961));

	public static readonly ObjectIdentifier ConstantKey15 = new ObjectIdentifier(StringTable.GetString(-301743977));

	public static readonly ObjectIdentifier ConstantKey16 = new ObjectIdentifier(StringTable.GetString(-301743993));

	public static readonly ObjectIdentifier ConstantKey17 = new ObjectIdentifier(StringTable.GetString(-301743881));

	public static readonly ObjectIdentifier ConstantKey18 = new ObjectIdentifier(StringTable.GetString(-301743897));

	public static readonly ObjectIdentifier ConstantKey19 = new ObjectIdentifier(StringTable.GetString(-301743913));

	public static readonly ObjectIdentifier ConstantKey20 = new ObjectIdentifier(StringTable.GetString(-301743929));

	public static readonly ObjectIdentifier ConstantKey21 = new ObjectIdentifier(StringTable.GetString(-301744073));

	public static readonly ObjectIdentifier ConstantKey22 = new ObjectIdentifier(StringTable.GetString(-301744089));

	public static readonly ObjectIdentifier ConstantKey23 = new ObjectIdentifier(StringTable.GetString(-301744105));

	public static readonly ObjectIdentifier ConstantKey24 = CipherFamily.RootOid.Branch(StringTable.GetString(-301362082));

	public static readonly ObjectIdentifier ConstantKey25 = CipherFamily.RootOid.Branch(StringTable.GetString(-301377800));

	public static readonly ObjectIdentifier ConstantKey26 = CipherFamily.RootOid.Branch(StringTable.GetString(-301262335));

	public static readonly ObjectIdentifier ConstantKey27 = CipherFamily.RootOid.Branch(StringTable.GetString(-301293011));

	public static readonly ObjectIdentifier ConstantKey28 = CipherFamily.RootOid.Branch(StringTable.GetString(-300942414));

	public static readonly ObjectIdentifier ConstantKey29 = CipherFamily.RootOid.Branch(StringTable.GetString(-301973530));

	public static readonly ObjectIdentifier ConstantKey30 = new ObjectIdentifier(StringTable.GetString(-301744121));

	public static readonly ObjectIdentifier ConstantKey31 = CipherFamily.ExtraOid;

	public static readonly ObjectIdentifier ConstantKey32 = new ObjectIdentifier(StringTable.GetString(-301744009));

	public static readonly ObjectIdentifier ConstantKey33 = new ObjectIdentifier(StringTable.GetString(-301744025));

	public static readonly ObjectIdentifier ConstantKey34 = new ObjectIdentifier(StringTable.GetString(-301744041));

	public static readonly ObjectIdentifier ConstantKey35 = new ObjectIdentifier(StringTable.GetString(-301744057));

	public static readonly ObjectIdentifier ConstantKey36 = new ObjectIdentifier(StringTable.GetString(-301743689));

	public static readonly ObjectIdentifier ConstantKey37 = new ObjectIdentifier(StringTable.GetString(-301743705));

	/// <summary>
	/// These static finders return null for a null map instead of throwing.
	/// </summary>
	public static CertificateRecord FindValue(OrderedKeyMap map, ObjectIdentifier key)
	{
		return map?.GetEntry(key);
	}

	public static BinaryObject FindTextValue(OrderedKeyMap map, ObjectIdentifier key)
	{
		return map?.FindText(key);
	}

	public static BodyBlock FindDataValue(OrderedKeyMap map, ObjectIdentifier key)
	{
		return map?.FindData(key);
	}

	/// <summary>
	/// Accepts null (gives null), an existing map (returned as is), an ASN.1 sequence (parsed), or
	/// a range expression. A range expression is unwrapped and its opened object is converted
	/// again. Any other type throws ArgumentException.
	/// </summary>
	public static OrderedKeyMap FromObject(object source)
	{
		if (source == null)
		{
			return null;
		}
		OrderedKeyMap map = source as OrderedKeyMap;
		if (map != null)
		{
			return map;
		}
		Asn1Collection sequence = source as Asn1Collection;
		if (sequence != null)
		{
			return new OrderedKeyMap(sequence);
		}
		CellRangeExpression expression = source as CellRangeExpression;
		if (expression != null)
		{
			return FromObject(Helper.Unwrap(expression).GetSource().Open());
		}
		throw new System.ArgumentException(StringTable.GetString(-301743744) + StringHelpers.GetTypeName(source), StringTable.GetString(-301743642));
	}

	public static OrderedKeyMap FromSource(CellRangeExpression source, bool explicitTag)
	{
		return new OrderedKeyMap(Asn1Collection.FromStream(source, explicitTag));
	}

	/// <summary>
	/// Unlike FromObject, this throws on null and returns null, rather than throwing, when the
	/// content can't be read as a sequence.
	/// </summary>
	public static OrderedKeyMap TryFrom(WritableContent content)
	{
		if (content == null)
		{
			throw new System.ArgumentNullException(StringTable.GetString(-301743661));
		}
		OrderedKeyMap map = content as OrderedKeyMap;
		if (map != null)
		{
			return map;
		}
		Asn1Collection sequence = Asn1Collection.FromItem(content);
		if (sequence != null)
		{
			return new OrderedKeyMap(sequence);
		}
		return null;
	}

	public static OrderedKeyMap FromSourceAlt(CellRangeExpression source, bool explicitTag)
	{
		return new OrderedKeyMap(Asn1Collection.FromStreamOptional(source, explicitTag));
	}

	public int GetCount()
	{
		return orderedKeys.Count;
	}

	public BinaryObject FindText(ObjectIdentifier key)
	{
		return this.GetEntry(key)?.GetParsedValue();
	}

	public BodyBlock FindData(ObjectIdentifier key)
	{
		return this.GetEntry(key)?.GetData();
	}

	/// <summary>
	/// The reverse of the sequence constructor: flagged entries get an explicit True between key
	/// and value, and unflagged ones have no boolean. Entries follow orderedKeys.
	/// </summary>
	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(orderedKeys.Count);
		foreach (ObjectIdentifier key in orderedKeys)
		{
			CertificateRecord entry = entries[key];
			if (entry.IsFlagged())
			{
				vector.Add(new DerSequence(new WritableContent[]{key, Asn1Boolean.True, entry.GetData()}));
			}
			else
			{
				vector.Add(new DerSequence(key, entry.GetData()));
			}
		}
		return new DerSequence(vector);
	}

	internal Asn1Collection BuildFiltered()
	{
		// The capacity drops by one only when ConstantKey36 is present, matching the one element
		// the loop skips.
		Asn1Vector vector = new Asn1Vector(orderedKeys.Count - (entries.ContainsKey(ConstantKey36) ? 1 : 0));
		foreach (ObjectIdentifier key in orderedKeys)
		{
			if (!ConstantKey36.IsSameAs(key))
			{
				CertificateRecord entry = entries[key];
				if (entry.IsFlagged())
				{
					vector.Add(new DerSequence(new WritableContent[]{key, Asn1Boolean.True, entry.GetData()}));
				}
				else
				{
					vector.Add(new DerSequence(key, entry.GetData()));
				}
			}
		}
		return new DerSequence(vector);
	}

	/// <summary>
	/// Ignores key order. Returns true when both maps hold the same number of entries and each
	/// entry equals the other map's entry for the same key.
	/// </summary>
	public bool ContentEquals(OrderedKeyMap other)
	{
		if (entries.Count != other.entries.Count)
		{
			return false;
		}
		foreach (System.Collections.Generic.KeyValuePair<ObjectIdentifier, CertificateRecord> pair in entries)
		{
			if (!pair.Value.Equals(other.GetEntry(pair.Key)))
			{
				return false;
			}
		}
		return true;
	}

	public ObjectIdentifier[] GetKeys()
	{
		return orderedKeys.ToArray();
	}

	public ObjectIdentifier[] GetPlainKeys()
	{
		return this.GetKeysByFlag(false);
	}

	public ObjectIdentifier[] GetFlaggedKeys()
	{
		return this.GetKeysByFlag(true);
	}

	public bool HasAnyFlagged()
	{
		foreach (ObjectIdentifier key in orderedKeys)
		{
			if (entries[key].IsFlagged())
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Keeps the order of orderedKeys in the result.
	/// </summary>
	private ObjectIdentifier[] GetKeysByFlag(bool flagged)
	{
		System.Collections.Generic.List<ObjectIdentifier> result = new System.Collections.Generic.List<ObjectIdentifier>();
		foreach (ObjectIdentifier key in orderedKeys)
		{
			if (entries[key].IsFlagged() == flagged)
			{
				result.Add(key);
			}
		}
		return result.ToArray();
	}
}

internal sealed class CellRangeCursor :
	ArrayView
{
	/// <summary>
	/// position is -1 before the first MoveNext. Afterwards it is the physical row or column offset
	/// within the range, already adjusted for backward walking.
	/// </summary>
	private readonly CellRange range;
	private int position = -1;

	internal CellRangeCursor(CellRange source, bool vertical, bool backward) : base(ValueKind6.Range, ValueKind4.Reference)
	{
		range = source;
		if (vertical)
		{
			// Bit 128 marks walking row by row, and bit 256 marks walking backward. Bit 512 is
			// used by IsReversed.
			layoutFlags |= 128;
		}
		if (backward)
		{
			layoutFlags |= 256;
		}
	}

	internal CellRangeCursor(CellRange source, ValueKind6 layout, ValueKind4 order, bool vertical, bool backward) : base(layout, order)
	{
		range = source;
		if (vertical)
		{
			layoutFlags |= 128;
		}
		if (backward)
		{
			layoutFlags |= 256;
		}
	}

	private bool IsVertical()
	{
		return (layoutFlags & 128) != 0;
	}

	private bool IsBackward()
	{
		return (layoutFlags & 256) != 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int Rows()
	{
		if (!IsVertical())
		{
			return 1;
		}
		return range.RowCount();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int Columns()
	{
		if (!IsVertical())
		{
			return range.ColumnCount();
		}
		return 1;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int Count()
	{
		if (!IsVertical())
		{
			return range.ColumnCount();
		}
		return range.RowCount();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int CurrentRow()
	{
		if (!IsVertical())
		{
			return 0;
		}
		return position;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int CurrentColumn()
	{
		if (!IsVertical())
		{
			return position;
		}
		return 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int LinearIndex()
	{
		return position;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override FormulaValue2 CurrentElement()
	{
		if (IsVertical())
		{
			return new ReferenceExpression(Layout(), range.RowCell(range.StartRow() + position));
		}
		return new ReferenceExpression(Layout(), range.ColumnCell(range.StartColumn() + position));
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsScalar()
	{
		if (!IsVertical())
		{
			return range.IsSingleColumn();
		}
		return range.IsSingleRow();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsColumnVector()
	{
		return !IsVertical() || range.IsSingleRow();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsRowVector()
	{
		return IsVertical() || range.IsSingleColumn();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsSparse()
	{
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsDense()
	{
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool HasCurrent()
	{
		return true;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int LastRow()
	{
		if (!IsVertical())
		{
			return 0;
		}
		return range.RowCount() - 1;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int FirstRow()
	{
		return 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int LastColumn()
	{
		if (IsVertical())
		{
			return 0;
		}
		return range.ColumnCount() - 1;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int FirstColumn()
	{
		return 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int LastIndex()
	{
		return (IsVertical() ? range.RowCount() : range.ColumnCount()) - 1;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int FirstIndex()
	{
		return 0;
	}

	public override void Reset()
	{
		position = -1;
	}

	/// <summary>
	/// Walking backward over 3 rows, the first call sets position to 3 and decrements it to 2.
	/// Later calls give 1 and 0, and the call after 0 returns false. Walking forward simply counts
	/// up until the row or column count is reached.
	/// </summary>
	public override bool MoveNext()
	{
		if (IsBackward())
		{
			if (position == -1)
			{
				position = Count();
			}
			else if (position == 0)
			{
				return false;
			}
			position--;
			return position > -1;
		}
		position++;
		return position < (IsVertical() ? range.RowCount() : range.ColumnCount());
	}

	/// <summary>
	/// Moves the cursor to the requested logical row or column and reports whether it lies inside
	/// the range. Backward mode mirrors the index first, so with 3 rows, logical row 0 becomes
	/// physical row 2.
	/// </summary>
	public override bool HasElement(int row, int column)
	{
		if (IsVertical())
		{
			if (IsBackward())
			{
				row = range.RowCount() - row - 1;
				if (row < 0)
				{
					return false;
				}
				position = row;
				return true;
			}
			if (row >= range.RowCount())
			{
				return false;
			}
			position = row;
			return true;
		}
		if (IsBackward())
		{
			column = range.ColumnCount() - column - 1;
			if (column < 0)
			{
				return false;
			}
			position = column;
			return true;
		}
		if (column >= range.ColumnCount())
		{
			return false;
		}
		position = column;
		return true;
	}

	/// <summary>
	/// A single index means a row in vertical mode and a column otherwise.
	/// </summary>
	public override bool HasIndex(int index)
	{
		if (IsVertical())
		{
			return HasElement(index, 0);
		}
		return HasElement(0, index);
	}

	/// <summary>
	/// Unlike HasElement, this doesn't move the cursor, and it mirrors the index itself in backward
	/// mode.
	/// </summary>
	public override FormulaValue2 GetElement(int row, int column)
	{
		if (IsVertical())
		{
			return new ReferenceExpression(Layout(), range.RowCell(range.StartRow() + (IsBackward() ? range.RowCount() - row - 1 : row)));
		}
		return new ReferenceExpression(Layout(), range.ColumnCell(range.StartColumn() + (IsBackward() ? range.ColumnCount() - column - 1 : column)));
	}

	/// <summary>
	/// A cursor already a single column or row returns itself. Otherwise the requested line is
	/// wrapped as an array reference.
	/// </summary>
	public override Cursor2 Row(int row)
	{
		if (IsColumnVector())
		{
			return this;
		}
		return new ArrayReference(GetElement(row, 0), Layout(), Order(), false);
	}

	public override Cursor2 Column(int column)
	{
		if (IsRowVector())
		{
			return this;
		}
		return new ArrayReference(GetElement(0, column), Layout(), Order(), false);
	}

	public override bool ContainsElement(FormulaValue2 value)
	{
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsReversed()
	{
		return (layoutFlags & 512) != 0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void IsReversed(bool value)
	{
		this.SetFlag(512, value);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsValid()
	{
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetSorted(bool value)
	{
	}

	public override void Prepare(EvalContext3 context)
	{
	}

	/// <summary>
	/// Returns a cursor over the same range, keeping layout and order but with the backward flag
	/// flipped.
	/// </summary>
	public override Cursor2 AsColumnMajor()
	{
		return new CellRangeCursor(range, Layout(), Order(), IsVertical(), !IsBackward());
	}

	public override Cursor2 Slice(EvalContext3 context)
	{
		return this;
	}

	/// <summary>
	/// Transpose and Diagonal both build a cursor with the same direction flags, using the layout
	/// and order defaults of the three-argument constructor.
	/// </summary>
	public override Cursor2 Transpose()
	{
		return new CellRangeCursor(range, IsVertical(), IsBackward());
	}

	public override Cursor2 Diagonal(EvalContext3 context)
	{
		return new CellRangeCursor(range, IsVertical(), IsBackward());
	}
}
internal static class FeatureFlags
{
	/// <summary>
	/// Always returns false.
	/// </summary>
	internal static bool IsEnabled()
	{
		return false;
	}
}
internal sealed class WireFormat
{
	/// <summary>
	/// The low three bits of a tag hold the wire type, and the bits above them hold the field
	/// number.
	/// </summary>
	public static FormatCode GetWireType(uint tag)
	{
		return (FormatCode)(tag & 7u);
	}

	public static bool IsEndGroupTag(uint tag)
	{
		// Tag 44 has low bits 44 & 7 = 4, so it ends a group. Its field number is 44 >> 3 = 5.
		return (tag & 7u) == 4u;
	}

	public static int GetFieldNumber(uint tag)
	{
		return (int)tag >> 3;
	}

	public static uint MakeTag(int fieldNumber, FormatCode wireType)
	{
		// The inverse of the two getters: field 5 with a wire type of value 4 gives 5 << 3 | 4 =
		// 44.
		return (uint)(fieldNumber << 3 | (int)wireType);
	}

	public static FormatCode GetWireTypeForFieldType(FieldType fieldType)
	{
		switch (fieldType)
		{
		case FieldType.Double:
			return FormatCode.Fixed64;
		case FieldType.Float:
			return FormatCode.Fixed32;
		case FieldType.Int64:
		case FieldType.UInt64:
		case FieldType.Int32:
			return FormatCode.Varint;
		case FieldType.Fixed64:
			return FormatCode.Fixed64;
		case FieldType.Fixed32:
			return FormatCode.Fixed32;
		case FieldType.Bool:
			return FormatCode.Varint;
		case FieldType.String:
			return FormatCode.LengthDelimited;
		case FieldType.Group:
			return FormatCode.StartGroup;
		case FieldType.Message:
		case FieldType.Bytes:
			return FormatCode.LengthDelimited;
		case FieldType.UInt32:
			return FormatCode.Varint;
		case FieldType.SFixed32:
			return FormatCode.Fixed32;
		case FieldType.SFixed64:
			return FormatCode.Fixed64;
		case FieldType.SInt32:
		case FieldType.SInt64:
		case FieldType.Enum:
			return FormatCode.Varint;
		default:
			throw new System.ArgumentOutOfRangeException(StringTable.GetString(-301319784));
		}
	}
}
