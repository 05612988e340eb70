/*
 * Reads bytes, fixed-width integers and strings from a byte source, and adapts PDF security and
 * text-show content operators. BufferBase builds every read on the single-byte ReadByte, and
 * reports an ended stream through a wrapped exception that Read and ReadAllData catch and
 * ReadFully and ReadBuffer raise. Its BigEndian field sets the byte order for the integer readers
 * and can be set or read through the numeric-id dispatch in SetValue, GetFlags and Invoke.
 * StandardSecurityHandler chooses an RC4 key length from the header and hashes keys by repeated
 * RC4 passes. TextShowOperatorHandler rewrites a show-text operator in place as a writer built
 * from the font's decoded text.
 */
using System;

internal partial class BufferBase : DynamicMemberBase
{
    public bool BigEndian;

    public BufferBase()
	{
		Initialize(this);
	}

	protected static void Initialize(BufferBase buffer)
	{
	}

	/// <summary>
	/// Fills buffer[offset..offset+count) one ReadByte at a time and returns the number of bytes
	/// stored. An end-of-stream error stops the loop early instead of escaping, so a short count
	/// signals the end; any other error is rethrown. The bounds check runs before anything is
	/// written.
	/// </summary>
	public virtual int Read(ByteBuffer buffer, int offset, int count)
	{
		int remaining = count;
		byte[] data = buffer.Data;
		if (offset < 0 || count < 0 || offset + count > buffer.Length)
		{
			throw (Exception)WrappedException.Unwrap(ValueKind3.ArgumentOutOfRange);
		}
		try
		{
			while (remaining > 0)
			{
				data[offset] = (byte)ReadByte();
				offset++;
				remaining--;
			}
		}
		catch (Exception ex)
		{
			ExceptionTrace.CurrentException = ex;
			if (!(WrappedException.Wrap(ex).GetWrappedError() is EndOfStreamException2))
			{
				throw;
			}
		}
		return count - remaining;
	}

	/// <summary>
	/// Drains the source into a growing writer, one buffer-sized chunk at a time, until a Read
	/// returns 0. That zero raises an end-of-stream error, which the catch below treats as normal
	/// loop exit. Example: 40000 bytes with the 16384 default read as 16384, 16384 and 7232, and
	/// then 0 ends the loop.
	/// </summary>
	public virtual ByteBuffer ReadAllData(OptionalValue<int> bufferSize)
	{
		if (!bufferSize.HasValue)
		{
			bufferSize = new OptionalValue<int>(16384, true);
		}
		ByteBuffer buffer = ByteBuffer.Allocate(bufferSize.Value);
		ByteStreamWriter writer = new ByteStreamWriter();
		try
		{
			while (true)
			{
				int bytesRead = Read(buffer, 0, bufferSize.Value);
				if (bytesRead == 0)
				{
					throw (Exception)WrappedException.Unwrap(ValueKind3.EndOfStream);
				}
				// Guards against an overridden Read returning a count outside the chunk buffer
				// before those bytes are copied.
				if (bytesRead < 0 || bytesRead > buffer.Length)
				{
					throw (Exception)WrappedException.Unwrap(ValueKind3.ArgumentOutOfRange);
				}
				writer.MemoryBuffer.Write(buffer.Data, 0, bytesRead);
			}
		}
		catch (Exception ex)
		{
			ExceptionTrace.CurrentException = ex;
			if (!(WrappedException.Wrap(ex).GetWrappedError() is EndOfStreamException2))
			{
				throw;
			}
		}
		return writer.TakeContent();
	}

	/// <summary>
	/// Unlike Read, this requires exactly count bytes; a Read returning 0 before count reaches zero
	/// raises end-of-stream, so a truncated source never yields a partly filled region silently.
	/// </summary>
	public virtual void ReadFully(ByteBuffer buffer, int offset, int count)
	{
		int bytesRead;
		for (; count > 0; count -= bytesRead)
		{
			bytesRead = Read(buffer, offset, count);
			if (bytesRead == 0)
			{
				throw (Exception)WrappedException.Unwrap(ValueKind3.EndOfStream);
			}
			offset += bytesRead;
		}
	}

	/// <summary>
	/// Allocates exactly count bytes and fills them in a loop like ReadFully; a count of 0 returns
	/// an empty buffer without reading.
	/// </summary>
	public virtual ByteBuffer ReadBuffer(int count)
	{
		ByteBuffer buffer = ByteBuffer.Allocate(count);
		int offset = 0;
		while (count > 0)
		{
			int bytesRead = Read(buffer, offset, count);
			if (bytesRead == 0)
			{
				throw (Exception)WrappedException.Unwrap(ValueKind3.EndOfStream);
			}
			offset += bytesRead;
			count -= bytesRead;
		}
		return buffer;
	}

	/// <summary>
	/// Combines two bytes in the chosen order and sign-extends from bit 15. Example: little-endian
	/// bytes 0xFE, 0xFF give 0xFFFE = 65534, and subtracting 65536 gives -2.
	/// </summary>
	public virtual int ReadInt16()
	{
		int first = ReadByte();
		int second = ReadByte();
		int value = ((!BigEndian) ? (first | (second << 8)) : (second | (first << 8)));
		if ((value & 0x8000) != 0)
		{
			return value - 65536;
		}
		return value;
	}

	public virtual int ReadUInt16()
	{
		int first = ReadByte();
		int second = ReadByte();
		if (!BigEndian)
		{
			return first | (second << 8);
		}
		return second | (first << 8);
	}

	/// <summary>
	/// No explicit sign step is needed here, because shifting the high byte left by 24 places its
	/// top bit in the int's sign bit.
	/// </summary>
	public virtual int ReadInt32()
	{
		int first = ReadByte();
		int second = ReadByte();
		int third = ReadByte();
		int fourth = ReadByte();
		if (!BigEndian)
		{
			return first | (second << 8) | (third << 16) | (fourth << 24);
		}
		return fourth | (third << 8) | (second << 16) | (first << 24);
	}

	/// <summary>
	/// Reads exactly count bytes (end-of-stream if short) before converting them to text with the
	/// given format.
	/// </summary>
	public virtual string ReadString(int count, ExportFormat2 format)
	{
		ByteBuffer buffer = ByteBuffer.Allocate(count);
		ReadFully(buffer, 0, count);
		return buffer.ToText(0, count, format);
	}

	public override object SetValue(string name, int id, object value, bool ignoreCase)
	{
		// This id is the same one that GetFlags answers with BigEndian, so the field can be both
		// set and read by id; ids not matched here fall through to the base class.
		if (id == 542823803)
		{
			BigEndian = StringOps.ToBoolean(value);
			return value;
		}
		return base.SetValue(name, id, value, ignoreCase);
	}

	public override object GetFlags(string name, int id, bool ignoreCase, bool isStatic, bool throwOnMissing)
	{
		// Each read method's id yields a binding that later dispatch can route through Invoke with
		// the same id.
		switch (id)
		{
		case 46374763:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579384077), 46374763);
		case 179047623:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579381415), 179047623);
		case 243225909:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579382431), 243225909);
		case 252173918:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579384145), 252173918);
		case 252174360:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579381430), 252174360);
		case 311106773:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579384134), 311106773);
		case 1269254998:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1581228054), 1269254998);
		case 1309344294:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579384161), 1309344294);
		case 1763375486:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579382447), 1763375486);
		case 542823803:
			return BigEndian;
		}
		return base.GetFlags(name, id, ignoreCase, isStatic, throwOnMissing);
	}

	public override object Invoke(string name, int id, object[] args)
	{
		switch (id)
		{
		case 46374763:
			// When no arguments are given, null is passed on for the buffer size instead of
			// indexing an empty array.
			return ReadAllData(OptionalValue<object>.FromObjectAs<int>(args.Length != 0 ? args[0] : null));
		case 179047623:
			return ReadString(StringOps.ToInt32(args[0]), (ExportFormat2)((args.Length > 1) ? args[1] : null));
		case 243225909:
			return Read((ByteBuffer)args[0], StringOps.ToInt32(args[1]), StringOps.ToInt32(args[2]));
		case 252173918:
			return ReadInt16();
		case 252174360:
			return ReadInt32();
		case 311106773:
			return ReadUInt16();
		case 1269254998:
			return ReadBuffer(StringOps.ToInt32(args[0]));
		case 1309344294:
			// ReadFully has no result, so null is returned to the dynamic caller.
			ReadFully((ByteBuffer)args[0], StringOps.ToInt32(args[1]), StringOps.ToInt32(args[2]));
			return null;
		case 1763375486:
			return ReadByte();
		}
		return base.Invoke(name, id, args);
	}

	public override void SetHandler(DynamicArray<string> names)
	{
		names.Add(StringDecoder2.GetString(1579384067));
		base.SetHandler(names);
	}
}
internal sealed class TabStopList : IResources
{
    private TabStop[] tabStops;

    public TabStopList(TabStop[] tabStops)
	{
		this.tabStops = tabStops;
	}

	/// <summary>
	/// Always returns an empty array; only the link entries below carry data.
	/// </summary>
	public ItemDescriptor2[] BuildEntries()
	{
		return new ItemDescriptor2[0];
	}

	/// <summary>
	/// Yields one link entry per tab stop, in array order, each under the same decoded name.
	/// </summary>
	public ItemDescriptor4[] BuildLinkEntries()
	{
		System.Collections.Generic.List<ItemDescriptor4> list = new System.Collections.Generic.List<ItemDescriptor4>();
		TabStop[] array = tabStops;
		foreach (TabStop tabStop in array)
		{
			list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580671747), (IResources)tabStop));
		}
		return list.ToArray();
	}
}
internal class StandardSecurityHandler : PasswordSecurityHandler
{
	/// <summary>
	/// Picks the RC4 key length from an optional header entry, defaulting to 40 when the entry is
	/// absent. An entry without a numeric value throws. 40 and 128 map to their own algorithm
	/// values; any other length uses the 128 variant and records the exact length through
	/// SetKeyLength.
	/// </summary>
	protected override void PrepareOutput(SecuritySettings settings)
	{
		int keyLength = 40;
		if (GetHeader().ContainsKey(StringDecoder2.GetString(1580350018)))
		{
			IStreamObject lengthEntry = GetHeader().GetEntry(StringDecoder2.GetString(1580350018));
			if (!lengthEntry.HasSm())
			{
				throw new InvalidOperationException(StringDecoder2.GetString(1581120322));
			}
			keyLength = lengthEntry.GetSm().ToInt32();
		}
		switch (keyLength)
		{
		case 40:
			GetSecuritySettings().Algorithm(DraneZo.CryptoAlgorithm.RC4x40);
			break;
		case 128:
			GetSecuritySettings().Algorithm(DraneZo.CryptoAlgorithm.RC4x128);
			break;
		default:
			GetSecuritySettings().Algorithm(DraneZo.CryptoAlgorithm.RC4x128);
			SetKeyLength(keyLength);
			break;
		}
	}

	/// <summary>
	/// Derives a key from the password, then runs 20 RC4 passes over data: first with the key XORed
	/// with 19, then with 18 down to 1, and lastly with the unmodified key. The pass order matters,
	/// since each pass works on the previous result.
	/// </summary>
	protected override byte[] ComputeKeyHash(byte[] password, int keyLength, byte revision, byte[] data)
	{
		byte[] key = EncryptionHelper.DeriveHash(password, keyLength, revision, GetHashAlgorithm());
		byte[] result = Rc4Cipher3.Rc4Apply(data, EncryptionHelper.XorBytes(key, 19));
		for (byte round = 18; round > 0; round--)
		{
			result = Rc4Cipher3.Rc4Apply(result, EncryptionHelper.XorBytes(key, round));
		}
		return Rc4Cipher3.Rc4Apply(result, key);
	}
}
internal struct KindNames4
{
    public static string First = StringDecoder2.GetString(1581167027);

    public static string Second = StringDecoder2.GetString(1581090939);

    public static string Third = StringDecoder2.GetString(1581090825);
}
internal sealed class TextShowOperatorHandler : ITextOperatorHandler
{
	/// <summary>
	/// Returns the first non-empty name in this order: the layer value, the PostScript name, then
	/// the metrics author; otherwise an empty string.
	/// </summary>
	public string GetTextValue(IFontHost font)
	{
		INamedValue layer = font.GetLayer();
		if (layer != null && !string.IsNullOrEmpty(layer.GetValue()))
		{
			return layer.GetValue();
		}
		if (!string.IsNullOrEmpty(font.GetPostScriptName()))
		{
			return font.GetPostScriptName();
		}
		IDocumentNode3 metrics = font.GetMetrics();
		if (metrics != null && !string.IsNullOrEmpty(metrics.Author()))
		{
			return metrics.Author();
		}
		return string.Empty;
	}

	public bool IsTextOperator(IFontHost font)
	{
		// Only wrapped PDF fonts and font files can qualify; a wrapper is unwrapped to its target
		// before its container value is compared.
		if (!(font is PdfFontWrapper) && !(font is FontFile))
		{
			return false;
		}
		IContentNode contentNode;
		if (!(font is PdfFontWrapper))
		{
			contentNode = font as FontFile;
		}
		else
		{
			contentNode = (font as PdfFontWrapper).GetWrappedTarget();
		}
		INamedValue container = contentNode.GetContainer();
		if (container == null)
		{
			return false;
		}
		return container.GetValue().Equals(StringDecoder2.GetString(1580229009));
	}

	/// <summary>
	/// Maps each font's PDF object number to its name, skipping fonts with no PDF object.
	/// Dictionary.Add throws if two fonts share an object number.
	/// </summary>
	public System.Collections.Generic.Dictionary<int, string> GetFontMap(DraneZo.Text.FontCollection fontCollection)
	{
		System.Collections.Generic.Dictionary<int, string> dictionary = new System.Collections.Generic.Dictionary<int, string>();
		if (fontCollection == null)
		{
			return dictionary;
		}
		DefaultValueDictionary<string, DraneZo.Text.Font> fonts = fontCollection.GetFontsByName();
		foreach (string item in fonts.Keys)
		{
			if (fonts[item].GetPdfObject() != null)
			{
				dictionary.Add(fonts[item].GetPdfObject().ObjectNumber(), item);
			}
		}
		return dictionary;
	}

	/// <summary>
	/// Decodes the operator's text through the font and builds a replacement writer at the same
	/// index, carrying the decoded line, end flag, cursor state and, when the cursor has a PDF
	/// value, its object number and generation (both null otherwise). Four show-operator kinds are
	/// handled, each with its own writer type.
	/// </summary>
	public void ApplyShowOperator(DraneZo.OperatorCollection operators, DraneZo.Operators.TextShowOperator showOperator, int index, IFontHost font)
	{
		ITextCursor cursor;
		DraneZo.Operator replacement = null;
		if (showOperator is DraneZo.Operators.ShowText)
		{
			font.TryGetSpan((showOperator as DraneZo.Operators.ShowText).Text, out cursor, (IReadable)null);
			int position = index;
			string line = cursor.ReadLine();
			bool isAtEnd = cursor.IsAtEnd();
			IStringOps state = cursor.GetState();
			int? objectNumber;
			if (cursor.GetPdfValue() != null)
			{
				objectNumber = cursor.GetPdfValue().ObjectNumber();
			}
			else
			{
				objectNumber = null;
			}
			int? generation;
			if (cursor.GetPdfValue() != null)
			{
				generation = cursor.GetPdfValue().Generation();
			}
			else
			{
				generation = null;
			}
			replacement = DraneZo.Operator.Create(position, (IContentWriter2)new TextPainter2(new SignatureKey(line, isAtEnd, state, objectNumber, generation)));
		}
		else if (showOperator is DraneZo.Operators.SetGlyphsPositionShowText)
		{
			System.Collections.Generic.List<PdfValue> list = new System.Collections.Generic.List<PdfValue>();
			DraneZo.Operators.GlyphPosition[] glyphPositions = (showOperator as DraneZo.Operators.SetGlyphsPositionShowText).GlyphPositions;
			// Builds a flat list in which each glyph's decoded text is followed by its position
			// value, and the position is present only when HasPosition is true.
			foreach (DraneZo.Operators.GlyphPosition glyphPosition in glyphPositions)
			{
				font.TryGetSpan(glyphPosition.Text, out cursor, (IReadable)null);
				System.Collections.Generic.List<PdfValue> values = list;
				string text = cursor.ReadLine();
				bool isAtEnd = cursor.IsAtEnd();
				IStringOps state = cursor.GetState();
				int? objectNumber;
				if (cursor.GetPdfValue() != null)
				{
					objectNumber = cursor.GetPdfValue().ObjectNumber();
				}
				else
				{
					objectNumber = null;
				}
				int? generation;
				if (cursor.GetPdfValue() != null)
				{
					generation = cursor.GetPdfValue().Generation();
				}
				else
				{
					generation = null;
				}
				values.Add(new PdfValue(new SignatureKey(text, isAtEnd, state, objectNumber, generation)));
				if (glyphPosition.HasPosition())
				{
					list.Add(new PdfValue(glyphPosition.Position));
				}
			}
			replacement = DraneZo.Operator.Create(index, (IContentWriter2)new GlyphPositionOperator(list.ToArray()));
		}
		else if (showOperator is DraneZo.Operators.MoveToNextLineShowText)
		{
			font.TryGetSpan((showOperator as DraneZo.Operators.MoveToNextLineShowText).Text, out cursor, (IReadable)null);
			int position = index;
			string line = cursor.ReadLine();
			bool isAtEnd = cursor.IsAtEnd();
			IStringOps state = cursor.GetState();
			int? objectNumber;
			if (cursor.GetPdfValue() != null)
			{
				objectNumber = cursor.GetPdfValue().ObjectNumber();
			}
			else
			{
				objectNumber = null;
			}
			int? generation;
			if (cursor.GetPdfValue() != null)
			{
				generation = cursor.GetPdfValue().Generation();
			}
			else
			{
				generation = null;
			}
			replacement = DraneZo.Operator.Create(position, (IContentWriter2)new NextLineTextOperator(new SignatureKey(line, isAtEnd, state, objectNumber, generation)));
		}
		else if (showOperator is DraneZo.Operators.SetSpacingMoveToNextLineShowText)
		{
			DraneZo.Operators.SetSpacingMoveToNextLineShowText setSpacingMoveToNextLineShowText = showOperator as DraneZo.Operators.SetSpacingMoveToNextLineShowText;
			font.TryGetSpan(setSpacingMoveToNextLineShowText.Text, out cursor, (IReadable)null);
			int position = index;
			// The two spacing values are copied unchanged into the replacement so that it keeps
			// the operator's spacing.
			double aw = setSpacingMoveToNextLineShowText.Aw;
			double ac = setSpacingMoveToNextLineShowText.Ac;
			string line = cursor.ReadLine();
			bool isAtEnd = cursor.IsAtEnd();
			IStringOps state = cursor.GetState();
			int? objectNumber;
			if (cursor.GetPdfValue() != null)
			{
				objectNumber = cursor.GetPdfValue().ObjectNumber();
			}
			else
			{
				objectNumber = null;
			}
			int? generation;
			if (cursor.GetPdfValue() != null)
			{
				generation = cursor.GetPdfValue().Generation();
			}
			else
			{
				generation = null;
			}
			replacement = DraneZo.Operator.Create(position, (IContentWriter2)new SpacedTextOperator(aw, ac, new SignatureKey(line, isAtEnd, state, objectNumber, generation)));
		}
		// Removing first and then inserting at the same index keeps the replacement in the
		// original operator's place within the collection.
		operators.RemoveOperatorAt(index);
		((DraneZo.BaseOperatorCollection)operators).Insert(index, replacement);
	}
}
