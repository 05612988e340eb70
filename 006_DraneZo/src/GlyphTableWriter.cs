/*
 * Reads glyph records out of a TrueType-style glyph table and can rebuild that table from shape
 * objects. On the read side, ReadGlyph picks either the container's per-glyph node or a cached
 * join of the rebuilt records, and ParseGlyph then decodes the header and metrics. A nonnegative
 * contour count goes to the simple-outline decoder and a negative one to the composite decoder,
 * which recurses into component glyphs. On the write side, MergeGlyphs calls Reset and then runs
 * BuildGlyphBytes and AppendMetrics for each glyph in key order, so the offset list, the glyph
 * counters and the metric entries grow in step. glyphData, glyphIndices and cachedTable are shared
 * state, and every new record drops the cache.
 */
using System;
using System.IO;

internal partial class GlyphTableWriter : DataBlock7
{
	/// <summary>
	/// Lazily built concatenation of glyphData that ReadGlyph reads from when this table owns its
	/// source. It is set to null whenever glyphData changes, on Reset, or by ClearCachedTable.
	/// </summary>
	private StreamSource2 cachedTable;

	/// <summary>
	/// Encoded glyph records in output order; Serialize and BuildCachedTable write them back to
	/// back with no padding.
	/// </summary>
	private System.Collections.Generic.List<byte[]> glyphData = new System.Collections.Generic.List<byte[]>();

	/// <summary>
	/// Maps a key from GetGlyphKey to an index. BuildGlyphBytes stores the record's position in
	/// glyphData, while RegisterGlyph stores the glyph's own raw id.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, ushort>
		glyphIndices = new System.Collections.Generic.Dictionary<string, ushort>();

	internal GlyphTableWriter(ComponentRegistry3 registry, OpenTypeFont font)
		: base(registry, font)
	{
	}

	internal GlyphTableWriter(FallbackChainNode node, uint tag, uint offset, uint length)
		: base(node, tag, offset, length)
	{
	}

	public static string TableName()
	{
		return StringDecoder2.GetString(1580594183);
	}

	/// <summary>
	/// True only for indices in [0, count), where count is the journal's flags value.
	/// </summary>
	public virtual bool HasGlyph(int glyphIndex)
	{
		if (glyphIndex >= 0)
		{
			return glyphIndex < GetSource().GetJournal().GetFlags();
		}

		return false;
	}

	/// <summary>
	/// The range check below applies only when the container's empty value is 0; otherwise any
	/// index goes straight to ReadGlyph.
	/// </summary>
	public virtual ShapeContainer GetGlyph(uint glyphIndex)
	{
		// Here index == count is rejected, as in HasGlyph.
		if ((int)GetContainer().GetEmptyValue() == 0 && glyphIndex >= GetSource().GetJournal().GetFlags())
		{
			return null;
		}

		return ReadGlyph((int)glyphIndex);
	}

	/// <summary>
	/// Collects the distinct component ids of one composite glyph, one level deep, without parsing
	/// the components themselves. Simple or zero-length glyphs add nothing.
	/// </summary>
	internal void VisitComponents(int glyphIndex, ObservableItemList components)
	{
		uint start = default(uint);
		uint end = default(uint);
		BigEndianReader reader = new BigEndianReader(GetContainer().CreateNodeAt(glyphIndex));
		try
		{
			start = GetSource().GetNavigator().GetOffsets()[glyphIndex];
			end = GetSource().GetNavigator().GetOffsets()[glyphIndex + 1];
			// Equal neighbouring offsets mean the glyph has no outline data.
			if ((long)System.Math.Abs((int)(end - start)) <= 0L)
			{
				return;
			}

			reader.Seek(GetBaseOffset() + start);
			short contourCount = reader.ReadInt16();
			// A nonnegative contour count marks a simple glyph, which has no components.
			if (contourCount >= 0)
			{
				return;
			}

			// Skips the four 16-bit bounding-box values that follow the contour count.
			reader.Seek(reader.GetPosition() + 8);
			int skip;
			ushort flags;
			SymbolKey id;
			do
			{
				flags = reader.ReadUInt16();
				id = new SymbolKey(reader.ReadUInt16());
				// A component used twice is recorded once.
				if (!components.ContainsItem(id))
				{
					components.AddItem(id);
				}

				// Bit 0x20 marks that another component record follows; without it the loop ends
				// after this id.
				if ((flags & 0x20) == 0)
				{
					break;
				}

				// Skip is the size of the remaining fields: 4 argument bytes when bit 1 is set,
				// else 2, then 2 or 4 scale bytes for bit 8 or 0x40, plus 8 for bit 0x80. For
				// example, flags 0x21 give 4, the seek moves ahead 4, and the next record is read.
				if ((flags & 1) != 0)
				{
					skip = 4;
				}
				else
				{
					skip = 2;
				}

				if ((flags & 8) != 0)
				{
					skip += 2;
				}
				else if ((flags & 0x40) != 0)
				{
					skip += 4;
				}

				if ((flags & 0x80) != 0)
				{
					skip += 8;
				}

				reader.Seek(reader.GetPosition() + skip);
			}
			while ((flags & 0x20) != 0);
		}
		finally
		{
			((System.IDisposable)reader).Dispose();
		}
	}

	/// <summary>
	/// Decodes one glyph and stamps it with the timer's order. Truncated data yields an empty glyph
	/// instead of an exception.
	/// </summary>
	private ShapeContainer ReadGlyph(int glyphIndex)
	{
		ShapeContainer glyph = default(ShapeContainer);
		StreamSource2 source;
		// A table that owns its source reads from the rebuilt records; otherwise it reads the
		// original node for this glyph.
		if (!GetOwnsSource())
		{
			source = GetContainer().CreateNodeAt(glyphIndex);
		}
		else
		{
			source = BuildCachedTable();
		}

		BigEndianReader reader = new BigEndianReader(source);
		try
		{
			int depth = 0;
			ParseGlyph(reader, glyphIndex, out glyph, ref depth);
			glyph.SetZOrder((int)GetSource().GetTimer().GetOrder());
		}
		catch (System.IO.EndOfStreamException ex)
		{
			// On EndOfStreamException the failure is logged and an empty glyph with an empty page
			// is returned, so callers still get a non-null result.
			NullLogger.Write(string.Format(StringDecoder2.GetString(1580468445), (object)glyphIndex, (object)ex.ToString()));
			glyph = new ShapeContainer();
			glyph.SetZOrder((int)GetSource().GetTimer().GetOrder());
			glyph.SetPage(PageReference.Empty);
		}
		finally
		{
			((System.IDisposable)reader).Dispose();
		}

		return glyph;
	}

	/// <summary>
	/// Fills glyph with its outline, bounds and metrics. depth is shared with ParseCompositeGlyph
	/// and carries through the whole recursion.
	/// </summary>
	private void ParseGlyph(BigEndianReader reader, int glyphIndex, out ShapeContainer glyph, ref int depth)
	{
		double leftSide = 0.0;
		double advance = 0.0;
		double top = 0.0;
		double offsetY = 0.0;
		BoundingBox2 bounds = new BoundingBox2();
		uint start = default(uint);
		uint end = default(uint);
		// A ResourceCollection node holds just this glyph, so its whole stream is the glyph's byte
		// range.
		if (!(GetContainer() is ResourceCollection))
		{
			start = GetSource().GetNavigator().GetOffsets()[glyphIndex];
			end = GetSource().GetNavigator().GetOffsets()[glyphIndex + 1];
		}
		else
		{
			start = 0u;
			end = (uint)reader.GetLength();
		}

		// Advance and left side come from the clipboard in one of four ways. With a single entry,
		// every glyph uses that entry and the first extra value. Within the entry count, the
		// glyph's own pair is used. Within the glyph count, the last key is used with an extra
		// value indexed past the entries. Otherwise the cursor's maximum advance is used. With no
		// clipboard, both stay 0.
		if (GetSource().GetClipboard() != null && GetSource().GetClipboard().GetEntries().GetCount() == 1)
		{
			advance = GetSource().GetClipboard().GetEntries().GetAt(0).GetKey();
			if (GetSource().GetClipboard().GetExtraValues().Length != 0)
			{
				leftSide = GetSource().GetClipboard().GetExtraValues()[0];
			}
		}
		else if (GetSource().GetClipboard() != null && glyphIndex <= GetSource().GetClipboard().GetEntries().GetCount() - 1)
		{
			advance = GetSource().GetClipboard().GetEntries().GetAt(glyphIndex).GetKey();
			leftSide = GetSource().GetClipboard().GetEntries().GetAt(glyphIndex).GetValue();
		}
		else if (GetSource().GetClipboard() != null && glyphIndex < GetSource().GetJournal().GetFlags())
		{
			advance = GetSource().GetClipboard().GetLastKey();
			// Example: with 10 entries, glyph 12 reads extra value 2 if the array holds more than
			// 2 values.
			int extraIndex = glyphIndex - GetSource().GetClipboard().GetEntries().GetCount();
			if (extraIndex >= 0 && extraIndex < GetSource().GetClipboard().GetExtraValues().Length)
			{
				leftSide = GetSource().GetClipboard().GetExtraValues()[extraIndex];
			}
		}
		else if (GetSource().GetClipboard() != null && GetSource().GetCursor() != null)
		{
			advance = GetSource().GetCursor().GetAdvanceWidthMax();
			int extraIndex = glyphIndex - GetSource().GetClipboard().GetEntries().GetCount();
			if (extraIndex >= 0 && extraIndex < GetSource().GetClipboard().GetExtraValues().Length)
			{
				leftSide = GetSource().GetClipboard().GetExtraValues()[extraIndex];
			}
		}

		// Only a nonempty range has a header. The bottom of the bounding box becomes the vertical
		// offset.
		if ((long)System.Math.Abs((int)(end - start)) > 0L)
		{
			reader.Seek(GetBaseOffset() + start);
			short contourCount = reader.ReadInt16();
			short minX = reader.ReadShort();
			short minY = reader.ReadShort();
			short maxX = reader.ReadShort();
			short maxY = reader.ReadShort();
			bounds = new BoundingBox2();
			bounds.SetMinX(minX);
			bounds.SetMaxX(maxX);
			bounds.SetMinY(minY);
			bounds.SetMaxY(maxY);
			offsetY = minY;
			// A negative contour count selects the composite path.
			if (contourCount > -1)
			{
				glyph = new ShapeContainer();
				ParseSimpleGlyph(reader, glyphIndex, glyph, start, contourCount);
			}
			else
			{
				ItemCollection20 composite = new ItemCollection20();
				glyph = composite;
				ParseCompositeGlyph(reader, glyphIndex, ref depth, composite);
				// Once the shared depth reaches 50, the composite is marked with an empty page,
				// which BuildGlyphBytes later writes as a zero-length record.
				if (depth >= 50)
				{
					glyph.SetPage(PageReference.Empty);
				}
			}
		}
		else
		{
			// An empty glyph keeps a style with no bytes so that GetGlyphKey can still key it.
			glyph = new ShapeContainer();
			glyph.SetStyle(new ShapeContainer.StyleInfo(GetContainer(), new SymbolKey((uint)glyphIndex), new byte[0]));
			OutlineData outline = OutlineData.CreateEmpty();
			glyph.SetSource(outline);
		}

		// The top value is never changed from 0 here.
		glyph.SetLeft(leftSide);
		glyph.SetTop(top);
		glyph.SetOffsetX(advance);
		glyph.SetOffsetY(offsetY);
		glyph.SetBounds(bounds);
	}

	/// <summary>
	/// Decodes the simple-glyph body: end points, instruction bytes, per-point flags, then X deltas
	/// and Y deltas. Finally it rereads the whole record so the raw bytes can be stored in the
	/// glyph's style.
	/// </summary>
	private void ParseSimpleGlyph(BigEndianReader reader, int glyphIndex, ShapeContainer glyph, uint start, short contourCount)
	{
		if (contourCount == 0)
		{
			OutlineData empty = OutlineData.CreateEmpty();
			glyph.SetSource(empty);
			return;
		}

		OutlineData outline = OutlineData.Create();
		glyph.SetSource(outline);
		outline.ContourCount = contourCount;
		outline.EndPoints = new ushort[(int)contourCount];
		for (int i = 0; i < contourCount; i++)
		{
			outline.EndPoints[i] = reader.ReadUInt16();
		}

		ushort instructionLength = reader.ReadUInt16();
		outline.ExtraData = new byte[(int)instructionLength];
		// Short instruction blocks are read byte by byte and longer ones in one call; either way
		// exactly instructionLength bytes are consumed.
		if (instructionLength < 8)
		{
			for (int j = 0; j < instructionLength; j++)
			{
				outline.ExtraData[j] = reader.ReadUInt8();
			}
		}
		else
		{
			reader.ReadBytes((int)instructionLength, outline.ExtraData, 0);
		}

		// The point count is the largest end point plus one. For example, end points [3, 7] give 8
		// points.
		outline.PointCount = 0;
		ushort[] endPoints = outline.EndPoints;
		foreach (ushort endPoint in endPoints)
		{
			if (outline.PointCount < endPoint)
			{
				outline.PointCount = endPoint;
			}
		}

		outline.PointCount++;
		outline.TouchedX = new bool[outline.PointCount];
		outline.TouchedY = new bool[outline.PointCount];
		outline.PointFlags = new byte[outline.PointCount];
		for (int k = 0; k < outline.PointCount; k++)
		{
			byte flag = reader.ReadUInt8();
			outline.PointFlags[k] = flag;
			// Flag bit 3 means the next byte repeats this flag that many more times. The copy
			// stops at the last point, so an oversized count cannot run past the array.
			if ((((uint)flag >> 3) & 1u) != 0)
			{
				int repeatCount = reader.ReadUInt8();
				for (int l = 0; l < repeatCount && k + 1 < outline.PointCount; l++)
				{
					k++;
					outline.PointFlags[k] = flag;
				}
			}
		}

		outline.XCoordinates = new double[outline.PointCount];
		short coordinate = 0;
		for (int m = 0; m < outline.PointCount; m++)
		{
			// Bit 1 set means a one-byte delta, positive if bit 4 is set and negative if not. Bit
			// 1 clear with bit 4 set repeats the previous X. Otherwise a signed 16-bit delta
			// follows.
			byte xFlag = outline.PointFlags[m];
			short delta;
			if ((((uint)xFlag >> 1) & 1u) != 0)
			{
				if ((((uint)xFlag >> 4) & 1u) != 0)
				{
					delta = reader.ReadUInt8();
				}
				else
				{
					delta = (short)(-reader.ReadUInt8());
				}
			}
			else if ((((uint)xFlag >> 4) & 1u) != 0)
			{
				delta = 0;
			}
			else
			{
				delta = reader.ReadInt16();
			}

			// Deltas add up to absolute coordinates in a 16-bit short. For example, 100 followed
			// by a byte 5 with bit 4 clear gives 95.
			coordinate += delta;
			outline.XCoordinates[m] = coordinate;
		}

		outline.YCoordinates = new double[outline.PointCount];
		coordinate = 0;
		for (int n = 0; n < outline.PointCount; n++)
		{
			byte yFlag = outline.PointFlags[n];
			short delta;
			// Y uses bits 2 and 5 the same way X uses bits 1 and 4.
			if ((((uint)yFlag >> 2) & 1u) != 0)
			{
				if ((((uint)yFlag >> 5) & 1u) != 0)
				{
					delta = reader.ReadUInt8();
				}
				else
				{
					delta = (short)(-reader.ReadUInt8());
				}
			}
			else if ((((uint)yFlag >> 5) & 1u) != 0)
			{
				delta = 0;
			}
			else
			{
				delta = reader.ReadInt16();
			}

			coordinate += delta;
			outline.YCoordinates[n] = coordinate;
		}

		// The bytes from the record start to the current position are the exact simple-glyph
		// record. They are kept so BuildGlyphBytes can reuse them unchanged.
		ulong endPosition = (ulong)reader.GetPosition();
		reader.Seek(GetBaseOffset() + start);
		byte[] rawData = reader.ReadBytes((int)(endPosition - (GetBaseOffset() + start)));
		glyph.SetStyle(new ShapeContainer.StyleInfo(GetContainer(), new SymbolKey((uint)glyphIndex), rawData));
	}

	/// <summary>
	/// False for glyphs with an empty style, since they have no key.
	/// </summary>
	internal bool ContainsGlyph(ShapeContainer glyph)
	{
		if (glyph.GetStyle() != ShapeContainer.StyleInfo.Empty)
		{
			string key = GetGlyphKey(glyph);
			return glyphIndices.ContainsKey(key);
		}

		return false;
	}

	/// <summary>
	/// The dictionary indexer throws if the glyph was never built or registered.
	/// </summary>
	internal ushort GetGlyphIndex(ShapeContainer glyph)
	{
		string key = GetGlyphKey(glyph);
		ushort index = glyphIndices[key];
		return index;
	}

	/// <summary>
	/// Reads component records until one lacks bit 0x20. Each component is parsed through
	/// ParseGlyph and added with its matrix, flags and two arguments. depth is raised on entry and
	/// never lowered, so it counts every composite parsed below the top glyph.
	/// </summary>
	private void ParseCompositeGlyph(BigEndianReader reader, int glyphIndex, ref int depth, ItemCollection20 composite)
	{
		depth++;
		AffineMatrix6 matrix;
		ushort flags;
		Interpreter interpreter;
		while (true)
		{
			flags = reader.ReadUInt16();
			ushort componentIndex = reader.ReadUInt16();
			matrix = new AffineMatrix6();
			short firstArgument;
			short secondArgument;
			// Bit 1 selects 16-bit arguments; otherwise they are signed bytes.
			if ((flags & 1) != 0)
			{
				firstArgument = reader.ReadInt16();
				secondArgument = reader.ReadInt16();
			}
			else
			{
				firstArgument = reader.ReadInt8();
				secondArgument = reader.ReadInt8();
			}

			// Bit 8 gives one scale for both axes, 0x40 separate X and Y scales, and 0x80 a full
			// 2x2 matrix, each stored as F2Dot14.
			if ((flags & 8) != 0)
			{
				matrix.SetA(reader.ReadF2Dot14());
				matrix.SetD(matrix.GetA());
			}
			else if ((flags & 0x40) != 0)
			{
				matrix.SetA(reader.ReadF2Dot14());
				matrix.SetD(reader.ReadF2Dot14());
			}
			else if ((flags & 0x80) != 0)
			{
				matrix.SetA(reader.ReadF2Dot14());
				matrix.SetB(reader.ReadF2Dot14());
				matrix.SetC(reader.ReadF2Dot14());
				matrix.SetD(reader.ReadF2Dot14());
			}

			// E and F become offset factors: the larger absolute value of each matrix column,
			// doubled when the two absolute values match, then multiplied by the arguments if bit
			// 2 is set. For example, A=D=0.5 and B=C=0 with args (10, -4) give E=5 and F=-2.
			matrix.SetE(System.Math.Max(System.Math.Abs(matrix.GetA()), System.Math.Abs(matrix.GetB())));
			matrix.SetF(System.Math.Max(System.Math.Abs(matrix.GetC()), System.Math.Abs(matrix.GetD())));
			if (System.Math.Abs(System.Math.Abs(matrix.GetA()) - System.Math.Abs(matrix.GetC())) <= 0.0)
			{
				matrix.SetE(matrix.GetE() * 2.0);
			}

			if (System.Math.Abs(System.Math.Abs(matrix.GetB()) - System.Math.Abs(matrix.GetD())) <= 0.0)
			{
				matrix.SetF(matrix.GetF() * 2.0);
			}

			if ((flags & 2) != 0)
			{
				matrix.SetE(matrix.GetE() * (double)firstArgument);
				matrix.SetF(matrix.GetF() * (double)secondArgument);
			}

			// Saved because parsing a component seeks the shared reader elsewhere.
			long position = reader.GetPosition();
			if (depth >= 50)
			{
				break;
			}

			// A component that names its own glyph is skipped so it cannot recurse forever.
			if (glyphIndex != componentIndex)
			{
				ShapeContainer component = null;
				// Components of a ResourceCollection come from their own node. Otherwise they are
				// read from the same reader at their offset.
				if (GetContainer() is ResourceCollection)
				{
					StreamSource2 componentSource;
					if ((componentSource = ((ResourceCollection)GetContainer()).CreateNodeAt(componentIndex)) != null)
					{
						BigEndianReader componentReader = new BigEndianReader(componentSource);
						ParseGlyph(componentReader, componentIndex, out component, ref depth);
					}
				}
				else
				{
					ParseGlyph(reader, componentIndex, out component, ref depth);
				}

				if (component != null)
				{
					composite.GetItems().Add(new OperandInstruction(component, matrix, flags, firstArgument, secondArgument));
				}
			}

			// Returns to the end of this component record before checking for more.
			reader.Seek(position);
			if ((flags & 0x20) == 0)
			{
				break;
			}
		}

		// Bit 0x100 on the last component read means an instruction block with a 16-bit length
		// follows.
		if ((flags & 0x100) != 0)
		{
			byte[] instructions = new byte[(int)reader.ReadInt16()];
			for (int i = 0; i < instructions.Length; i++)
			{
				instructions[i] = reader.ReadUInt8();
			}

			((OutlineData)composite.GetOutline()).ExtraData = instructions;
			try
			{
				// When the font needs the compatibility fix, the toolbar's program runs first and
				// its resulting state is then used to run this composite's instructions.
				if (GetContainer().GetFont().NeedsCompatibilityFix())
				{
					interpreter = new Interpreter(GetSource().GetToolbar().GetInstructions(), GetSource().GetToolbar().GetContainer());
					interpreter.Execute();
					interpreter.State.SetGlyph(composite);
					interpreter = new Interpreter((ShapeContainer)composite, GetContainer(), interpreter.State);
					interpreter.Execute();
				}
			}
			catch (System.Exception ex)
			{
				// In Lenient mode an interpreter failure goes to the platform error handler and
				// parsing goes on; otherwise it is rethrown.
				if (RuntimeConfig.GetInstance().GetMode() == RuntimeConfig.LookupMode.Lenient)
				{
					Platform2.GetCurrent().GetServices().GetErrorHandler()
						.Handle(ex);
				}
				else
				{
					throw;
				}
			}
		}

		// Composites keep no raw bytes, so BuildGlyphBytes always re-encodes them.
		composite.SetStyle(new ShapeContainer.StyleInfo(GetContainer(), new SymbolKey((uint)glyphIndex), (byte[])null));
	}

	/// <summary>
	/// Records the glyph's raw id under its key and returns the key. A later BuildGlyphBytes for
	/// the same key finds it and returns the bytes at that index instead of appending.
	/// </summary>
	internal string RegisterGlyph(ShapeContainer glyph)
	{
		string key = GetGlyphKey(glyph);
		glyphIndices[key] = (ushort)((SymbolKey)glyph.GetStyle().GetPaint()).GetRawValue();
		return key;
	}

	internal void RemoveKey(string key)
	{
		glyphIndices.Remove(key);
	}

	/// <summary>
	/// Returns the encoded record for glyph, appending it to glyphData unless its key is already
	/// known. added tells the caller whether a new record was made. A null key always appends and
	/// is never stored.
	/// </summary>
	internal void BuildGlyphBytes(ShapeContainer glyph, out byte[] data, out bool added)
	{
		string key = GetGlyphKey(glyph);
		if (key == null || !glyphIndices.ContainsKey(key))
		{
			// Glyphs marked with an empty page become zero-length records.
			if (glyph.GetPage() == PageReference.Empty)
			{
				data = new byte[0];
				glyphData.Add(data);
				cachedTable = null;
				added = true;
				if (key != null)
				{
					glyphIndices[key] = (ushort)(glyphData.Count - 1);
				}
			}
			else
			{
				bool hasInstructions = false;
				byte[] instructions = null;
				OutlineData outline = glyph.GetOutline() as OutlineData;
				if (outline != null && outline.ExtraData != null && outline.ExtraData.Length != 0)
				{
					hasInstructions = true;
					instructions = outline.ExtraData;
				}

				ItemCollection20 composite = glyph as ItemCollection20;
				// Composites, glyphs with no style, and glyphs whose source is not the same as
				// this container's parent are re-encoded. Others reuse their original raw bytes.
				if (composite != null || glyph.GetStyle() == ShapeContainer.StyleInfo.Empty || !IsSameSource(GetContainer().GetParent(), glyph.GetStyle().GetBrush()))
				{
					if (composite != null && composite.GetItems().Count > 0)
					{
						System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
						try
						{
							FontWriter3 writer = new FontWriter3((System.IO.Stream)memoryStream);
							try
							{
								// Contour count -1 marks a composite, followed by the bounds cut
								// to 16 bits.
								writer.WriteInt16(-1);
								writer.WriteInt16((short)glyph.GetBounds().GetMinX());
								writer.WriteInt16((short)glyph.GetBounds().GetMinY());
								writer.WriteInt16((short)glyph.GetBounds().GetMaxX());
								writer.WriteInt16((short)glyph.GetBounds().GetMaxY());
								for (int i = 0; i < composite.GetItems().Count; i++)
								{
									OperandInstruction component = composite.GetItems()[i];
									// Each record keeps bits 1 and 2 from the source and always
									// uses a full 2x2 matrix (0x80). Every record but the last
									// sets 0x20, and the last sets 0x100 when instructions exist.
									ushort flags = 0;
									if ((component.GetFlags() & 1) != 0)
									{
										flags |= 1;
									}

									flags |= 0x80;
									if ((component.GetFlags() & 2) != 0)
									{
										flags |= 2;
									}

									if (i < composite.GetItems().Count - 1)
									{
										flags |= 0x20;
									}
									else if (hasInstructions)
									{
										flags |= 0x100;
									}

									writer.WriteUInt16(flags);
									// Components must already be built or registered, or this
									// lookup throws.
									string componentKey = GetGlyphKey(composite.GetItems()[i].GetTarget());
									ushort componentIndex = glyphIndices[componentKey];
									writer.WriteUInt16(componentIndex);
									short firstArgument = component.GetFirstValue();
									short secondArgument = component.GetSecondValue();
									if ((flags & 1) != 0)
									{
										writer.WriteInt16(firstArgument);
										writer.WriteInt16(secondArgument);
									}
									else
									{
										writer.WriteByte((byte)firstArgument);
										writer.WriteByte((byte)secondArgument);
									}

									writer.WriteF2Dot14(component.GetContext().GetA());
									writer.WriteF2Dot14(component.GetContext().GetB());
									writer.WriteF2Dot14(component.GetContext().GetC());
									writer.WriteF2Dot14(component.GetContext().GetD());
								}

								if (hasInstructions)
								{
									writer.WriteUInt16((ushort)instructions.Length);
									for (int j = 0; j < instructions.Length; j++)
									{
										writer.WriteUInt8(instructions[j]);
									}
								}
							}
							finally
							{
								((System.IDisposable)writer).Dispose();
							}

							memoryStream.Close();
							data = memoryStream.ToArray();
						}
						finally
						{
							((System.IDisposable)memoryStream).Dispose();
						}
					}
					else
					{
						// Geometry is turned into runs, one per contour. An empty run list writes
						// nothing, which gives a zero-length record.
						System.Collections.Generic.List<PointRun> runs = BuildRuns(glyph.GetGeometry());
						System.IO.MemoryStream memoryStream2 = new System.IO.MemoryStream();
						try
						{
							FontWriter3 writer2 = new FontWriter3((System.IO.Stream)memoryStream2);
							try
							{
								if (runs.Count > 0)
								{
									writer2.WriteInt16((short)runs.Count);
									writer2.WriteInt16((short)glyph.GetBounds().GetMinX());
									writer2.WriteInt16((short)glyph.GetBounds().GetMinY());
									writer2.WriteInt16((short)glyph.GetBounds().GetMaxX());
									writer2.WriteInt16((short)glyph.GetBounds().GetMaxY());
									// End points are running totals minus one. For example, runs
									// of 4 and 3 points give 3 and 6.
									int pointTotal = 0;
									foreach (PointRun run in runs)
									{
										pointTotal += run.Count;
										writer2.WriteUInt16((ushort)(pointTotal - 1));
									}

									if (!hasInstructions)
									{
										writer2.WriteUInt16(0);
									}
									else
									{
										writer2.WriteUInt16((ushort)instructions.Length);
										for (int k = 0; k < instructions.Length; k++)
										{
											writer2.WriteUInt8(instructions[k]);
										}
									}

									// Flags carry only the on-curve bit from AddPoint. The
									// short-vector bits stay clear, so every delta below is a
									// 16-bit value, as ParseSimpleGlyph expects.
									foreach (PointRun flagRun in runs)
									{
										for (int l = 0; l < flagRun.Count; l++)
										{
											PointDelta point = flagRun[l];
											writer2.WriteUInt8(point.Flags);
										}
									}

									foreach (PointRun xRun in runs)
									{
										for (int m = 0; m < xRun.Count; m++)
										{
											PointDelta point2 = xRun[m];
											writer2.WriteInt16((short)point2.DeltaX);
										}
									}

									foreach (PointRun yRun in runs)
									{
										for (int n = 0; n < yRun.Count; n++)
										{
											PointDelta point3 = yRun[n];
											writer2.WriteInt16((short)point3.DeltaY);
										}
									}
								}
							}
							finally
							{
								((System.IDisposable)writer2).Dispose();
							}

							memoryStream2.Close();
							data = memoryStream2.ToArray();
						}
						finally
						{
							((System.IDisposable)memoryStream2).Dispose();
						}
					}
				}
				else
				{
					// The original record bytes are copied through unchanged.
					data = glyph.GetStyle().GetData();
				}

				// The cache is dropped because the join of glyphData now differs.
				glyphData.Add(data);
				cachedTable = null;
				added = true;
				if (key != null)
				{
					glyphIndices[key] = (ushort)(glyphData.Count - 1);
				}
			}
		}
		else
		{
			// A known key returns the earlier record, and added is false.
			ushort existingIndex = glyphIndices[key];
			data = glyphData[(int)existingIndex];
			added = false;
		}
	}

	/// <summary>
	/// The key joins the brush's hash code with the raw glyph id through a format string. The same
	/// id from sources whose brush hashes differ yields different keys. Glyphs with an empty style
	/// get null.
	/// </summary>
	private static string GetGlyphKey(ShapeContainer glyph)
	{
		if (glyph.GetStyle() != ShapeContainer.StyleInfo.Empty)
		{
			int brushHash = glyph.GetStyle().GetBrush().GetHashCode();
			uint glyphId = ((SymbolKey)glyph.GetStyle().GetPaint()).GetRawValue();
			return string.Format(StringDecoder2.GetString(1580466637), (object)brushHash, (object)glyphId);
		}

		return null;
	}

	/// <summary>
	/// Stores the point as a delta from the previous point and then moves the previous point to it.
	/// </summary>
	private static void AddPoint(PointRun run, int x, int y, byte flags, ref int lastX, ref int lastY)
	{
		PointDelta point = default(PointDelta);
		point.Flags |= flags;
		point.DeltaX = x - lastX;
		point.DeltaY = y - lastY;
		run.Add(point);
		lastX = x;
		lastY = y;
	}

	/// <summary>
	/// Splits geometry into runs of point deltas. lastX and lastY carry across runs, so each
	/// contour's first delta is taken from the end of the previous contour.
	/// </summary>
	internal static System.Collections.Generic.List<PointRun> BuildRuns(CloneableCollection geometry)
	{
		System.Collections.Generic.List<PointRun> list = new System.Collections.Generic.List<PointRun>();
		PointRun run = null;
		int lastX = 0;
		int lastY = 0;
		foreach (ICloneableVector item in geometry.GetItems())
		{
			// A Point2D item ends the current run, and the next drawable item opens a new one.
			if (item is Point2D)
			{
				run = null;
				continue;
			}

			if (run == null)
			{
				run = new PointRun();
				list.Add(run);
			}

			Point2D3 point;
			if ((point = item as Point2D3) != null)
			{
				AddPoint(run, (int)point.GetX(), (int)point.GetY(), 1, ref lastX, ref lastY);
				continue;
			}

			Point2D2 linePoint;
			if ((linePoint = item as Point2D2) != null)
			{
				AddPoint(run, (int)linePoint.GetX(), (int)linePoint.GetY(), 1, ref lastX, ref lastY);
				continue;
			}

			Transform2D curve;
			if ((curve = item as Transform2D) != null)
			{
				// A cubic curve becomes two off-curve points at (3*P1+start)/4 and (3*P2+P3)/4,
				// then the on-curve end. For example, start (0,0), P1 (40,80), P2 (80,80) and P3
				// (100,0) give (30,60), (85,60) and (100,0), each truncated to int.
				int startX = lastX;
				int startY = lastY;
				AddPoint(run, (int)((curve.GetX1() * 3.0 + (double)startX) / 4.0),
					(int)((curve.GetY1() * 3.0 + (double)startY) / 4.0), 0, ref lastX,
					ref lastY);
				AddPoint(run, (int)((curve.GetX2() * 3.0 + curve.GetX3()) / 4.0),
					(int)((curve.GetY2() * 3.0 + curve.GetY3()) / 4.0), 0, ref lastX,
					ref lastY);
				AddPoint(run, (int)curve.GetX3(), (int)curve.GetY3(), 1, ref lastX, ref lastY);
			}
		}

		return list;
	}

	/// <summary>
	/// Rebuilds the table from two key-sorted maps, appending glyphs in ascending key order, and
	/// takes the second map's entry first when keys tie. For example, first {1,3} and second {3,5}
	/// append first[1], second[3], first[3], second[5].
	/// </summary>
	internal void MergeGlyphs(System.Collections.Generic.SortedDictionary<int, ShapeContainer> first,
		System.Collections.Generic.SortedDictionary<int, ShapeContainer> second)
	{
		Reset();
		System.Collections.Generic.IEnumerator<int> firstKeys = first.Keys.GetEnumerator();
		System.Collections.Generic.IEnumerator<int> secondKeys = second.Keys.GetEnumerator();
		// When one map is empty, the other is appended as is.
		if (first.Count == 0)
		{
			AppendGlyphs(second);
			return;
		}

		if (second.Count == 0)
		{
			AppendGlyphs(first);
			return;
		}

		bool hasFirst = true;
		bool hasSecond = true;
		int firstKey;
		if (!firstKeys.MoveNext())
		{
			hasFirst = false;
			firstKey = int.MaxValue;
		}
		else
		{
			firstKey = firstKeys.Current;
		}

		int secondKey;
		if (!secondKeys.MoveNext())
		{
			hasSecond = false;
			secondKey = int.MaxValue;
		}
		else
		{
			secondKey = secondKeys.Current;
		}

		// Each pass drains one map while its keys stay below the other's current key. A drained
		// map's key is set to int.MaxValue so the other map runs to its end.
		while (hasFirst | hasSecond)
		{
			byte[] data;
			bool added;
			if (hasFirst && firstKey < secondKey)
			{
				if (hasSecond)
				{
					secondKey = secondKeys.Current;
				}

				while (firstKeys.Current < secondKey)
				{
					BuildGlyphBytes(first[firstKeys.Current], out data, out added);
					AppendMetrics(first[firstKeys.Current], data);
					if (!firstKeys.MoveNext())
					{
						hasFirst = false;
						firstKey = int.MaxValue;
						break;
					}
				}

				if (hasFirst)
				{
					firstKey = firstKeys.Current;
				}
			}
			else if (hasSecond)
			{
				if (hasFirst)
				{
					firstKey = firstKeys.Current;
				}

				// The <= test puts the second map's tied keys ahead of the first map's.
				while (secondKeys.Current <= firstKey)
				{
					BuildGlyphBytes(second[secondKeys.Current], out data, out added);
					AppendMetrics(second[secondKeys.Current], data);
					if (!secondKeys.MoveNext())
					{
						hasSecond = false;
						secondKey = int.MaxValue;
						break;
					}
				}

				if (hasSecond)
				{
					secondKey = secondKeys.Current;
				}
			}
		}
	}

	/// <summary>
	/// Builds and appends each glyph in ascending key order.
	/// </summary>
	private void AppendGlyphs(System.Collections.Generic.SortedDictionary<int, ShapeContainer> glyphs)
	{
		int current;
		byte[] data;
		foreach (int key in glyphs.Keys)
		{
			current = key;
			BuildGlyphBytes(glyphs[current], out data, out bool _);
			AppendMetrics(glyphs[current], data);
		}
	}

	/// <summary>
	/// Adds one glyph's metrics: the next offset is the last plus the record length (for example,
	/// 120 and 36 give 156). Both counters rise by one, and an advance and left-side pair is added,
	/// each truncated to 16 bits.
	/// </summary>
	private void AppendMetrics(ShapeContainer glyph, byte[] data)
	{
		uint lastOffset = GetSource().GetNavigator().GetOffsets()[GetSource().GetNavigator().GetOffsets().Count - 1];
		GetSource().GetNavigator().GetOffsets().Add((uint)((long)(ulong)lastOffset + (long)data.Length));
		MetricsTable metrics = GetSource().GetCursor();
		metrics.SetFlags((ushort)(metrics.GetFlags() + 1));
		GetSource().GetClipboard().GetEntries().Add(new PairTable.PairEntry((ushort)glyph.GetOffsetX(), (short)glyph.GetLeft()));
		LayoutRecord layout = GetSource().GetJournal();
		ushort glyphCount = layout.GetFlags();
		layout.SetFlags((ushort)(glyphCount + 1));
	}

	/// <summary>
	/// Clears all built state and marks every related table as owning its source. MergeGlyphs calls
	/// this before appending.
	/// </summary>
	internal void Reset()
	{
		glyphData.Clear();
		cachedTable = null;
		glyphIndices.Clear();
		GetSource().GetNavigator().SetOwnsSource(true);
		GetSource().GetNavigator().GetOffsets().GetOffsetsList().Clear();
		// AppendMetrics reads the last offset, so the list must start with a 0.
		GetSource().GetNavigator().GetOffsets().Add(0);
		GetSource().GetCursor().SetOwnsSource(true);
		GetSource().GetCursor().SetFlags(0);
		GetSource().GetClipboard().SetOwnsSource(true);
		GetSource().GetClipboard().GetEntries().GetList().Clear();
		GetSource().GetJournal().SetOwnsSource(true);
		GetSource().GetJournal().SetFlags(0);
		GetSource().GetTimer().SetOwnsSource(true);
		SetOwnsSource(true);
	}

	internal void ClearCachedTable()
	{
		cachedTable = null;
	}

	/// <summary>
	/// Added to each glyph's start offset before seeking: GetLength() when reading the original
	/// source, 0 when reading rebuilt records, which start at the beginning of the cached table.
	/// </summary>
	private uint GetBaseOffset()
	{
		if (!GetOwnsSource())
		{
			return GetLength();
		}

		return 0u;
	}

	/// <summary>
	/// An owned table is written as glyphData joined in order; otherwise the base class output is
	/// used.
	/// </summary>
	internal override void Serialize(out byte[] data, out uint checksum,
		out uint length)
	{
		if (GetOwnsSource())
		{
			using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
			{
				using FontWriter3 writer = new FontWriter3((System.IO.Stream)memoryStream, true);
				foreach (byte[] item in glyphData)
				{
					writer.WriteBytes(item);
				}

				FinishWrite(writer, memoryStream, out data, out checksum, out length);
				return;
			}
		}

		base.Serialize(out data, out checksum, out length);
	}

	/// <summary>
	/// Joins glyphData into one stream on first use and reuses it until the cache is cleared.
	/// </summary>
	private StreamSource2 BuildCachedTable()
	{
		if (cachedTable != null)
		{
			return cachedTable;
		}

		byte[] buffer;
		using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
		{
			using FontWriter3 writer = new FontWriter3((System.IO.Stream)memoryStream, true);
			foreach (byte[] item in glyphData)
			{
				writer.WriteBytes(item);
			}

			buffer = memoryStream.GetBuffer();
		}

		cachedTable = new ByteArrayStream2(buffer);
		return cachedTable;
	}

	/// <summary>
	/// Throws if BuildCachedTable has not run since the last change.
	/// </summary>
	internal StreamSource2 GetCachedTable()
	{
		if (cachedTable == null)
		{
			throw new System.Exception(StringDecoder2.GetString(1580468367));
		}

		return cachedTable;
	}

	/// <summary>
	/// Two nodes count as the same source only when names, indices, stream lengths, font Author and
	/// font Depth all match, and both streams can read and seek. A null node or source returns
	/// false.
	/// </summary>
	private bool IsSameSource(FallbackChainNode first, FallbackChainNode second)
	{
		if (first == null || second == null)
		{
			return false;
		}

		if (first.GetSource() == null || second.GetSource() == null)
		{
			return false;
		}

		if (!object.Equals((object)first.GetSource().GetName(), (object)second.GetSource().GetName()))
		{
			return false;
		}

		if (!object.Equals((object)first.GetSource().GetIndex(), (object)second.GetSource().GetIndex()))
		{
			return false;
		}

		Stream stream = first.GetSource().GetStreamSource().OpenStream();
		Stream stream2 = second.GetSource().GetStreamSource().OpenStream();
		if (!stream.CanRead || !stream2.CanRead || !stream.CanSeek ||
			!stream2.CanSeek)
		{
			return false;
		}

		if (stream.Length != stream2.Length)
		{
			return false;
		}

		if (!object.Equals((object)first.GetFont().Author(),
			    (object)second.GetFont().Author()))
		{
			return false;
		}

		if (first.GetFont().Depth() !=
		    second.GetFont().Depth())
		{
			return false;
		}

		return true;
	}

	private struct RunBox
	{
		private PointRun run;

		public RunBox(PointRun run)
		{
			this.run = run;
		}
	}

	/// <summary>
	/// One encoded point: its flag byte and its X and Y offsets from the previous point.
	/// </summary>
	internal struct PointDelta
	{
		public byte Flags;

		public int DeltaX;

		public int DeltaY;
	}
}
