/*
 * Turns a byte stream into typed packet objects, parses a fixed binary file header, encrypts or
 * decrypts a session payload under a key-agreement secret with an appended MAC tag, writes
 * worksheet rows as HTML table markup, and builds a six-byte chart record for scatter or bubble
 * series. PacketReader reads a tag from a BlockSource and then passes that same source to a
 * packet-specific constructor, which reads the packet body. SymmetricPacketCipher needs Initialize
 * before DecryptSessionPacket, because Initialize sets the parameters and the empty prefix that
 * the session path reads. StreamedSheetRenderer writes the table opening, then writes each row
 * through its ExportRow override.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Charts;

/// <summary>
/// Sorts packets by their tag into packet objects; consecutive signature or one-pass-signature
/// packets are collected into a single list object.
/// </summary>
internal sealed class PacketReader
{
	/// <summary>
	/// Shared by every packet constructor below, each of which reads its body from the source's
	/// current position.
	/// </summary>
	private readonly BlockSource input;

	/// <summary>
	/// Affects only tags that reach the default branch of ReadPacket; other tags ignore it.
	/// </summary>
	private bool partialLengths;

	public PacketReader(Stream stream)
	{
		input = BlockSource.Create(stream);
	}

	/// <summary>
	/// Wraps the array in a read-only MemoryStream, so the same stream path is used for both
	/// overloads.
	/// </summary>
	public PacketReader(byte[] data)
		: this(new MemoryStream(data, writable: false))
	{
	}

	/// <summary>
	/// Returns null at the end of input, which ends the loops in ReadAllPackets and ReadPackets.
	/// </summary>
	public ICustomElement ReadPacket()
	{
		BlockKey tag = input.NextPacketTag();
		// The value -1 has no BlockKey member and marks the end of input, so it is compared as an
		// int.
		if ((int)tag == -1)
		{
			return null;
		}
		switch (tag)
		{
		case BlockKey.Signature:
		{
			List<SignedBlob> signatures = new List<SignedBlob>();
			// The tag is checked again before each packet, including the first, so the group stops
			// at the first packet that is not a signature.
			while (input.NextPacketTag() == BlockKey.Signature)
			{
				// A signature that throws InvalidPacketException is left out of the list and the
				// loop goes on; a ComputeException instead ends the whole read as an IOException.
				try
				{
					signatures.Add(new SignedBlob(input));
				}
				catch (InvalidPacketException)
				{
				}
				catch (ComputeException ex)
				{
					throw new IOException(StringTable.GetString(-301779243) + ex);
				}
			}
			return new SignatureList(signatures.ToArray());
		}
		case BlockKey.SecretKey:
			try
			{
				return new SecretKeyRing(input);
			}
			catch (ComputeException ex)
			{
				throw new IOException(StringTable.GetString(-301779343) + ex);
			}
		case BlockKey.PublicKey:
			return new KeyResolver(input);
		case BlockKey.PublicSubkey:
			return KeyResolver.FromSubkey(input);
		case BlockKey.CompressedData:
			return new CompressedDataPacket2(input);
		case BlockKey.LiteralData:
			return new LiteralDataPacket(input);
		case BlockKey.Trust:
			return new TrustPacket(input);
		// All five encrypted-data tags share one packet class, so callers tell them apart inside
		// that object.
		case BlockKey.PublicKeyEncryptedSession:
		case BlockKey.SymmetricKeyEncryptedSessionKey:
		case BlockKey.SymmetricKeyEncrypted:
		case BlockKey.SymmetricEncryptedIntegrityProtected:
		case BlockKey.AeadEncData:
			return new EncryptedDataPacket(input);
		case BlockKey.OnePassSignature:
		{
			// Gathered the same way as signatures, but every failure here is raised as an
			// IOException and none is skipped.
			List<OnePassSignaturePacket2> onePassSignatures = new List<OnePassSignaturePacket2>();
			while (input.NextPacketTag() == BlockKey.OnePassSignature)
			{
				try
				{
					onePassSignatures.Add(new OnePassSignaturePacket2(input));
				}
				catch (ComputeException ex)
				{
					throw new IOException(StringTable.GetString(-301779382) + ex);
				}
			}
			return new EntryList(onePassSignatures.ToArray());
		}
		case BlockKey.Marker:
			return new MarkerPacket(input);
		case BlockKey.Padding:
			return new PaddingPacket(input);
		// These tags are always read with partial lengths off, whatever SetPartialLengths set.
		case BlockKey.UserId:
		case BlockKey.UserAttribute:
		case BlockKey.ModificationDetectionCode:
			return new ReaderAdapter2(input, false);
		case BlockKey.Experimental1:
		case BlockKey.Experimental2:
		case BlockKey.Experimental3:
		case BlockKey.Experimental4:
			return new ContextAdapter(input);
		// Only unrecognized tags read partialLengths.
		default:
			return new ReaderAdapter2(input, partialLengths);
		}
	}

	/// <summary>
	/// Reads until ReadPacket returns null; an empty stream gives an empty list.
	/// </summary>
	public IList<ICustomElement> ReadAllPackets()
	{
		List<ICustomElement> list = new List<ICustomElement>();
		for (ICustomElement packet; (packet = ReadPacket()) != null; list.Add(packet))
		{
		}
		return list;
	}

	/// <summary>
	/// Packets that are not of type T are still read and consumed, then dropped. Grouped signatures
	/// match only as their list type.
	/// </summary>
	public IList<T> ReadPackets<T>() where T : ICustomElement
	{
		List<T> list = new List<T>();
		for (ICustomElement packet; (packet = ReadPacket()) != null; packet = null)
		{
			T val = packet is T matched ? matched : default(T);
			if (val != null)
			{
				list.Add(val);
			}
		}
		return list;
	}

	/// <summary>
	/// Returns this so it can be chained before reading, and it only affects packets read
	/// afterward.
	/// </summary>
	public PacketReader SetPartialLengths(bool value)
	{
		partialLengths = value;
		return this;
	}
}
/// <summary>
/// Parses a fixed-layout binary header whose fields are read in declaration order from one cursor.
/// </summary>
internal sealed class FileHeader2
{
	public char[] Chars;

	public int Version;

	public int Revision;

	public int Flags;

	public uint HeaderCrc;

	public uint DataCrc;

	public byte[] KeyBlock;

	public byte[] Salt;

	public long HeaderLength;

	public long IndexLength;

	public long DataLength;

	public long TrailerLength;

	public long TotalLength;

	/// <summary>
	/// The first four bytes must equal a magic string, otherwise a FileFormat CellsException is
	/// thrown; data shorter than four bytes makes GetString throw first.
	/// </summary>
	public FileHeader2(byte[] data)
	{
		if (Encoding.ASCII.GetString(data, 0, 4) != StringTable.GetString(-301357968))
		{
			throw new CellsException(ExceptionType.FileFormat, StringTable.GetString(-301357971));
		}
		// offset and remaining are advanced by each ByteReader2 call, so reordering these reads
		// shifts every later field.
		int remaining = data.Length;
		int offset = 4;
		// Both buffers are allocated at 16 bytes before being passed by ref to the reader.
		KeyBlock = new byte[16];
		Salt = new byte[16];
		ByteReader2.Read(data, ref offset, ref remaining, ref Version);
		ByteReader2.Read(data, ref offset, ref remaining, ref Revision);
		ByteReader2.Read(data, ref offset, ref remaining, ref Flags);
		ByteReader2.Read(data, ref offset, ref remaining, ref HeaderCrc);
		ByteReader2.Read(data, ref offset, ref remaining, ref DataCrc);
		ByteReader2.Read(data, ref offset, ref remaining, ref KeyBlock);
		ByteReader2.Read(data, ref offset, ref remaining, ref Salt);
		ByteReader2.ReadInt64(data, ref offset, ref remaining, ref HeaderLength);
		ByteReader2.ReadInt64(data, ref offset, ref remaining, ref IndexLength);
		ByteReader2.ReadInt64(data, ref offset, ref remaining, ref DataLength);
		ByteReader2.ReadInt64(data, ref offset, ref remaining, ref TrailerLength);
		// For version 3, TotalLength is read from the next eight bytes using copies of the cursor,
		// so offset and remaining stay where the trailer length ended.
		if (Version == 3)
		{
			int peekOffset = offset;
			int peekRemaining = remaining;
			ByteReader2.ReadInt64(data, ref peekOffset, ref peekRemaining, ref TotalLength);
		}
		else
		{
			// Other versions derive the total instead: DataLength 1000 and TrailerLength 24 give
			// 1024.
			TotalLength = DataLength + TrailerLength;
		}
	}
}
/// <summary>
/// Plain holder for a style, an alignment and a font, with no behavior.
/// </summary>
internal sealed class StyleEntry2
{
	internal StyleDefinition Style;

	internal CellAlignment Border;

	internal Font Font;
}
internal sealed partial class SymmetricPacketCipher
{
	/// <summary>
	/// Receives the private parameters and derives the shared agreement value from the public ones
	/// in DecryptSessionPacket.
	/// </summary>
	private readonly IBigValueStore valueStore;

	/// <summary>
	/// Keyed from the agreement secret, then used to produce the cipher key and the MAC key bytes.
	/// </summary>
	private readonly StreamBase keyStream;

	private readonly AlgorithmSpec mac;

	/// <summary>
	/// Null selects the XOR mode in Encrypt; otherwise this block cipher encrypts the payload.
	/// </summary>
	private readonly BufferedBlockStream cipher;

	private readonly byte[] macOutput;

	private bool forEncryption;

	private CipherParameters privateParameters;

	private CipherParameters publicParameters;

	private KeyPair2 keyParameters;

	/// <summary>
	/// Initialize sets this to empty. When it is not empty, it is prepended to the secret and the
	/// output, and a bit-length block is added to the MAC input.
	/// </summary>
	private byte[] prefix;

	private byte[] iv;

	/// <summary>
	/// Constructor without a block cipher, which leaves Encrypt in its XOR mode.
	/// </summary>
	public SymmetricPacketCipher(IBigValueStore store, StreamBase stream, AlgorithmSpec algorithm)
	{
		valueStore = store;
		keyStream = stream;
		mac = algorithm;
		cipher = null;
		macOutput = new byte[algorithm.Length()];
	}

	public SymmetricPacketCipher(IBigValueStore store, StreamBase stream, AlgorithmSpec algorithm, BufferedBlockStream blockCipher)
	{
		valueStore = store;
		keyStream = stream;
		mac = algorithm;
		cipher = blockCipher;
		macOutput = new byte[algorithm.Length()];
	}

	/// <summary>
	/// Must run before DecryptSessionPacket; it records the direction and both key-agreement
	/// parameter sets.
	/// </summary>
	public void Initialize(bool encrypting, CipherParameters privateParams, CipherParameters publicParams, CipherParameters keyParams)
	{
		forEncryption = encrypting;
		privateParameters = privateParams;
		publicParameters = publicParams;
		prefix = Array.Empty<byte>();
		SetParameters(keyParams);
	}

	/// <summary>
	/// A CipherKeyParameters wrapper supplies the IV and the inner key; any other value is cast
	/// directly, so a parameter of another type throws InvalidCastException.
	/// </summary>
	private void SetParameters(CipherParameters parameters)
	{
		if (parameters is CipherKeyParameters withIv)
		{
			iv = withIv.GetIV();
			keyParameters = (KeyPair2)withIv.GetParameters();
		}
		else
		{
			iv = null;
			keyParameters = (KeyPair2)parameters;
		}
	}

	/// <summary>
	/// Output is prefix, then ciphertext, then MAC tag. The two modes split the derived key
	/// material in opposite orders.
	/// </summary>
	private byte[] Encrypt(byte[] data, int offset, int length)
	{
		int keySize = keyParameters.GetKeySize();
		byte[] key;
		byte[] macKey;
		int outputLength;
		if (cipher == null)
		{
			// XOR mode draws as many key bytes as the payload. For length 20 and keySize 128, 36
			// bytes are produced: the first 16 key the MAC and the last 20 are XORed with the
			// data.
			key = new byte[length];
			macKey = new byte[keySize / 8];
			byte[] keyMaterial = new byte[key.Length + macKey.Length];
			keyStream.Transform(keyMaterial, 0, keyMaterial.Length);
			Array.Copy(keyMaterial, 0, macKey, 0, macKey.Length);
			Array.Copy(keyMaterial, macKey.Length, key, 0, key.Length);
			byte[] encrypted = new byte[length];
			BlockCrypto.Xor(length, data, offset, key, 0, encrypted, 0);
			data = encrypted;
			outputLength = length;
		}
		else
		{
			// Block mode takes the cipher key first (Rounds()/8 bytes) and the MAC key after it,
			// the reverse of the XOR split.
			key = new byte[((CipherContext)keyParameters).Rounds() / 8];
			macKey = new byte[keySize / 8];
			byte[] keyMaterial = new byte[key.Length + macKey.Length];
			keyStream.Transform(keyMaterial, 0, keyMaterial.Length);
			Array.Copy(keyMaterial, 0, key, 0, key.Length);
			Array.Copy(keyMaterial, key.Length, macKey, 0, macKey.Length);
			CipherParameters cipherParameters = new ByteBuffer9(key);
			if (iv != null)
			{
				cipherParameters = new CipherKeyParameters(cipherParameters, iv);
			}
			cipher.ApplyKey(true, cipherParameters);
			// The buffer is sized by GetOffsetPosition, but only outputLength bytes, the sum of
			// the transform and the flush, are used from here on.
			byte[] encrypted = new byte[cipher.GetOffsetPosition(length)];
			outputLength = cipher.TransformBlocks(data, offset, length, encrypted, 0);
			outputLength += cipher.FlushBuffered(encrypted, outputLength);
			data = encrypted;
		}
		// The second key's bytes are authenticated after the ciphertext, followed by their bit
		// length when a prefix is set.
		byte[] encodingParameters = keyParameters.GetSecondKey();
		byte[] lengthBlock = null;
		if (prefix.Length != 0)
		{
			lengthBlock = EncodeBitLength(encodingParameters);
		}
		byte[] tag = new byte[mac.Length()];
		mac.Attach(new ByteBuffer9(macKey));
		mac.ProcessBytes(data, 0, outputLength);
		if (encodingParameters != null)
		{
			mac.ProcessBytes(encodingParameters, 0, encodingParameters.Length);
		}
		if (prefix.Length != 0)
		{
			mac.ProcessBytes(lengthBlock, 0, lengthBlock.Length);
		}
		mac.DoFinal(tag, 0);
		// With an empty prefix, 20 ciphertext bytes and a 32-byte tag, the result is 52 bytes.
		byte[] result = new byte[prefix.Length + outputLength + tag.Length];
		Array.Copy(prefix, 0, result, 0, prefix.Length);
		Array.Copy(data, 0, result, prefix.Length, outputLength);
		Array.Copy(tag, 0, result, prefix.Length + outputLength, tag.Length);
		return result;
	}

	/// <summary>
	/// Runs the key agreement, keys the KDF with the secret and the first key, then encrypts or
	/// decrypts according to the direction given to Initialize.
	/// </summary>
	public byte[] DecryptSessionPacket(byte[] data, int offset, int length)
	{
		valueStore.Assign(privateParameters);
		Org.BouncyCastle.Math.BigInteger agreement = valueStore.Derive(publicParameters);
		// The agreement value is written at the fixed byte length returned by Version(), so its
		// size does not depend on leading zeros.
		byte[] secret = BigIntegerGenerator.ToFixedLengthBytes(valueStore.Version(), agreement);
		if (prefix.Length != 0)
		{
			// The unprefixed secret is cleared once the combined copy exists.
			byte[] combined = ArrayCopier.Concatenate(prefix, secret);
			ArrayCopier.Clear(secret);
			secret = combined;
		}
		// The finally block clears the secret even when Encrypt or Decrypt throws.
		try
		{
			ByteArrayPair3 kdfParameters = new ByteArrayPair3(secret, keyParameters.GetFirstKey());
			keyStream.SetInput(kdfParameters);
			if (forEncryption)
			{
				return Encrypt(data, offset, length);
			}
			return Decrypt(data, offset, length);
		}
		finally
		{
			ArrayCopier.Clear(secret);
		}
	}

	/// <summary>
	/// Returns eight bytes holding the input length in bits, for example 96 for a 12-byte array;
	/// null gives eight zero bytes.
	/// </summary>
	private static byte[] EncodeBitLength(byte[] data)
	{
		byte[] array = new byte[8];
		if (data != null)
		{
			ByteConverter2.WriteUInt64((ulong)data.LongLength * 8uL, array, 0);
		}
		return array;
	}
}
/// <summary>
/// Writes a sheet as an HTML table, flushing after each row.
/// </summary>
internal sealed class StreamedSheetRenderer : HtmlSheetExporter2
{
	internal StreamedSheetRenderer(ExportContext6 context, SheetHtmlExporter exporter, HtmlDocumentWriter writer, Aspose.Cells.HtmlSaveOptions options)
		: base(context, exporter, writer, options)
	{
	}

	/// <summary>
	/// When an interruption is requested during the rows, Export returns before writing the closing
	/// markup.
	/// </summary>
	internal override void Export()
	{
		if (State.IsExportAreaSet())
		{
			ComputeVisibleSpan();
		}
		WriteTableStart();
		if (Sheet.Cells.Rows.Count > 0 || Sheet.HasContent())
		{
			ExportRows();
			if (Context.Settings.InterruptMonitor.IsInterruptionRequested())
			{
				return;
			}
		}
		Writer.WriteLine(StringTable.GetString(-301211322));
		State.IsExportAreaSet();
	}

	/// <summary>
	/// ComputeTableWidth sets TableWidth in pixels; the three-quarters factor turns it into points,
	/// so 801 pixels gives 600 after integer division.
	/// </summary>
	private void WriteTableStart()
	{
		ComputeTableWidth();
		long widthPoints = TableWidth * 3 / 4;
		StringBuilder stringBuilder = new StringBuilder(StringTable.GetString(-301203710));
		if (!string.IsNullOrEmpty(Context.SaveOptions.TableCssId))
		{
			stringBuilder.Append(StringTable.GetString(-301203536));
			stringBuilder.Append(Context.SaveOptions.TableCssId);
			stringBuilder.Append('\'');
		}
		// Style indexes 15 and -1 are both treated as having no class, here and for rows and cells
		// below.
		if (Context.SaveOptions.ExportsColumnStyle(Sheet))
		{
			Column defaultColumn = Sheet.Cells.Columns.DefaultColumn;
			int styleIndex = ((defaultColumn != null) ? defaultColumn.GetStyleIndex() : (-1));
			if (styleIndex != 15 && styleIndex != -1)
			{
				stringBuilder.Append(StringTable.GetString(-301203540)).Append(EnumStringConverter.IntToString(styleIndex)).Append('\'');
			}
		}
		// The pixel width attribute is written only when the output is not HTML5.
		if (!Writer.IsHtml5())
		{
			stringBuilder.Append(StringTable.GetString(-301203556));
			stringBuilder.Append(NumberFormatter.FormatLong(TableWidth));
			stringBuilder.Append('\'');
		}
		Writer.WriteLine(stringBuilder.ToString());
		stringBuilder = new StringBuilder(StringTable.GetString(-301203585));
		stringBuilder.Append(StringTable.GetString(-301203894));
		// A scalable width replaces the fixed point width.
		if (Context.SaveOptions.WidthScalable)
		{
			stringBuilder.Append(StringTable.GetString(-301203686));
		}
		else
		{
			stringBuilder.Append(NumberFormatter.FormatLong(widthPoints));
			stringBuilder.Append(StringTable.GetString(-301203691));
		}
		Writer.WriteLine(stringBuilder.ToString());
	}

	/// <summary>
	/// Marks only the first row passed in as FirstRow, and applies a forced merge span only when it
	/// covers more than one row.
	/// </summary>
	protected override void ExportRow(CellWriterBase rowWriter)
	{
		if (IsFirstRow)
		{
			rowWriter.FirstRow = true;
			IsFirstRow = false;
		}
		if (State.EmptyCellMerge == MergeEmptyTdType.MergeForcely && MergeRowSpan > 1)
		{
			rowWriter.RowSpan = MergeRowSpan;
		}
		// WriteRowStart as shown returns false on every path, so the row always continues.
		if (WriteRowStart(rowWriter))
		{
			return;
		}
		if (Options.ExportRowColumnHeadings)
		{
			WriteRowHeading(rowWriter);
		}
		// An empty row without grid lines becomes either one cell spanning the number of column
		// groups or one cell per group.
		if (rowWriter.IsEmpty() && !Options.ExportGridLines)
		{
			if (State.EmptyCellMerge == MergeEmptyTdType.MergeForcely)
			{
				StringBuilder stringBuilder = new StringBuilder(StringTable.GetString(-301209682));
				stringBuilder.Append(State.GetColumnGroups().Count);
				stringBuilder.Append(StringTable.GetString(-301209710));
				Writer.WriteLine(stringBuilder.ToString());
			}
			else
			{
				WriteMergedEmptyCells(rowWriter);
			}
		}
		else
		{
			rowWriter.PrepareCells();
			int count = rowWriter.Cells.Count;
			// The stop check runs before each cell; stopping leaves the row without its closing
			// markup.
			for (int i = 0; i < count; i++)
			{
				if (Context.Settings.InterruptMonitor.ShouldStop(50))
				{
					return;
				}
				HtmlCell cell = rowWriter.Cells[i];
				string html = rowWriter.RenderCell(cell);
				Writer.WriteLine(html);
			}
		}
		Writer.WriteLine(StringTable.GetString(-301211308));
		Writer.Flush();
	}

	/// <summary>
	/// Heights at or below 1E-07 take the zero-height branch. The pixel height attribute is written
	/// only for plain HTML, never for XHTML or HTML5.
	/// </summary>
	private bool WriteRowStart(CellWriterBase rowWriter)
	{
		StringBuilder stringBuilder = new StringBuilder(50);
		StringBuilder styleBuilder = new StringBuilder(50);
		double height = rowWriter.GetHeight();
		if (height > 1E-07)
		{
			stringBuilder.Append(StringTable.GetString(-301203621));
			if (!Writer.IsXHtml() && !Writer.IsHtml5())
			{
				stringBuilder.Append(StringTable.GetString(-301209623));
				stringBuilder.Append(Context.GetUnitConverter().ToPixels(height));
				stringBuilder.Append('\'');
			}
			styleBuilder.Append(StringTable.GetString(-301209608));
			if (!Context.IsModernMode())
			{
				styleBuilder.Append(StringTable.GetString(-301209851));
			}
			styleBuilder.Append(StringTable.GetString(-301203625));
			styleBuilder.Append(EnumStringConverter.DoubleToString(height)).Append(StringTable.GetString(-301412079));
			// Print-title rows lie in the range from PrintTitleEndRow - PrintTitleRowCount up to,
			// but not including, PrintTitleEndRow. With end 3 and count 2, row 1 gets the height
			// of row 0 as its top offset and 20 as its number, and row 2 gets 10.
			if (PrintTitleRowCount > 0 && rowWriter.RowIndex >= PrintTitleEndRow - PrintTitleRowCount && rowWriter.RowIndex < PrintTitleEndRow)
			{
				styleBuilder.Append(StringTable.GetString(-301209756));
				double top = 0.0;
				if (rowWriter.RowIndex > 0)
				{
					// Sums the heights of every row above this one, then converts pixels to
					// points.
					top = rowWriter.Exporter.GetWorksheet().Cells.Rows.Heights.SumRange(0, rowWriter.RowIndex - 1);
					top = DrawingUtils.PixelsToPointsDouble(top);
				}
				styleBuilder.Append(NumberFormatter.FormatDoubleInvariant(top)).Append(StringTable.GetString(-301209792));
				styleBuilder.Append((PrintTitleEndRow - rowWriter.RowIndex) * 10);
			}
		}
		else
		{
			stringBuilder.Append(StringTable.GetString(-301203710));
			if (!Writer.IsXHtml() && !Writer.IsHtml5())
			{
				stringBuilder.Append(StringTable.GetString(-301210452));
			}
			styleBuilder.Append(StringTable.GetString(-301210478));
			if (Writer.IsXHtml() || Writer.IsHtml5())
			{
				styleBuilder.Append(StringTable.GetString(-301210369));
			}
		}
		if (rowWriter.RowSpan > 1)
		{
			string spanAttribute = (Context.IsModernMode() ? StringTable.GetString(-301210409) : StringTable.GetString(-301210387));
			styleBuilder.Append(spanAttribute).Append(EnumStringConverter.IntToString(rowWriter.RowSpan));
		}
		Row row = rowWriter.Row;
		// The row class is the cell CSS prefix, then 'x', then the style index.
		if (row != null && row.GetStyleIndex() != -1 && row.GetStyleIndex() != 15)
		{
			stringBuilder.Append(StringTable.GetString(-301209798));
			stringBuilder.Append(Options.CellCssPrefix);
			stringBuilder.Append('x').Append(EnumStringConverter.IntToString(row.GetStyleIndex()));
			stringBuilder.Append('\'');
			Style style = row.GetRowStyle();
			// The extra style is added only when the row has a foreground color that no cell in
			// the row displays.
			if (style != null && !style.ForegroundColor.IsEmpty)
			{
				IEnumerator enumerator = row.GetEnumerator();
				bool matched = false;
				while (enumerator.MoveNext())
				{
					Cell cell = (Cell)enumerator.Current;
					if (ColorHelper2.AreEqual(style.ForegroundColor, cell.GetDisplayStyle().ForegroundColor))
					{
						matched = true;
						break;
					}
				}
				if (!matched)
				{
					styleBuilder.Append(StringTable.GetString(-301210561));
				}
			}
		}
		// The null-conditional skips the style lookup for rows without a Row object.
		Style rowStyle = row?.Owner.GetStyles().GetStyle(row.GetStyleIndex());
		if (rowStyle != null)
		{
			if (rowStyle.Font.IsStrikeout)
			{
				styleBuilder.Append(StringTable.GetString(-301210592));
			}
			else if (rowStyle.Font.Underline != FontUnderlineType.None)
			{
				styleBuilder.Append(StringTable.GetString(-301210592));
			}
		}
		stringBuilder.Append(styleBuilder.ToString());
		styleBuilder = null;
		stringBuilder.Append(StringTable.GetString(-301210612));
		Writer.WriteLine(stringBuilder.ToString());
		stringBuilder = null;
		return false;
	}

	/// <summary>
	/// The heading shows RowIndex + 1, since RowIndex is zero-based.
	/// </summary>
	private void WriteRowHeading(CellWriterBase rowWriter)
	{
		StringBuilder stringBuilder = new StringBuilder();
		int rowNumber = rowWriter.RowIndex + 1;
		bool useCss = Context.IsModernMode() || Context.IsCompactMode();
		string indent = null;
		// A positive fourth offset adds an indent value of (offset + 1) * 10, so 2 gives 30.
		if (rowWriter.Exporter.Offsets != null && rowWriter.Exporter.Offsets[3] > 0)
		{
			indent = StringTable.GetString(-301210158) + ((rowWriter.Exporter.Offsets[3] + 1) * 10);
		}
		if (rowWriter.RowSpan > 1)
		{
			stringBuilder.Append(StringTable.GetString(-301204292));
			if (indent != null)
			{
				stringBuilder.Append(indent);
			}
			stringBuilder.Append(StringTable.GetString(-301210612));
			if (useCss)
			{
				stringBuilder.Append(StringTable.GetString(-301204342));
			}
			else
			{
				stringBuilder.Append(StringTable.GetString(-301204263));
			}
			// With RowIndex 4 and RowSpan 3, the headings 5, 6 and 7 are written using the pixel
			// heights of rows 4, 5 and 6.
			int endRow = rowNumber + rowWriter.RowSpan;
			for (int i = rowNumber; i < endRow; i++)
			{
				int rowHeightPixel = State.GetWorksheet().Cells.GetRowHeightPixel(i - 1);
				if (useCss)
				{
					stringBuilder.Append(StringTable.GetString(-301204475));
					stringBuilder.Append(rowHeightPixel);
					stringBuilder.Append(StringTable.GetString(-301204778));
				}
				else
				{
					stringBuilder.Append(StringTable.GetString(-301204391));
					stringBuilder.Append(rowHeightPixel);
					stringBuilder.Append(StringTable.GetString(-301204894));
				}
				// Every heading entry after the first gets an extra string.
				if (i > rowNumber)
				{
					stringBuilder.Append(StringTable.GetString(-301204588));
				}
				stringBuilder.Append(StringTable.GetString(-301210612));
				stringBuilder.Append(i);
				stringBuilder.Append(StringTable.GetString(-301204037));
			}
			stringBuilder.Append(StringTable.GetString(-301204056));
			stringBuilder.Append(StringTable.GetString(-301204072));
		}
		else
		{
			if (useCss)
			{
				stringBuilder.Append(StringTable.GetString(-301204086));
			}
			else
			{
				stringBuilder.Append(StringTable.GetString(-301204652));
			}
			if (indent != null)
			{
				stringBuilder.Append(indent);
			}
			stringBuilder.Append(StringTable.GetString(-301210612));
			stringBuilder.Append(rowNumber);
			stringBuilder.Append(StringTable.GetString(-301211322));
		}
		Writer.WriteLine(stringBuilder.ToString());
	}

	/// <summary>
	/// Writes one cell per column group; only the first cell carries the row height.
	/// </summary>
	private void WriteMergedEmptyCells(CellWriterBase rowWriter)
	{
		ArrayList groups = State.GetColumnGroups();
		for (int i = 0; i < groups.Count; i++)
		{
			CellStyleKey key = (CellStyleKey)groups[i];
			StringBuilder stringBuilder = new StringBuilder(50);
			StringBuilder styleBuilder = new StringBuilder(20);
			stringBuilder.Append(StringTable.GetString(-301204198));
			styleBuilder.Append(StringTable.GetString(-301209608));
			if (i == 0)
			{
				double height = rowWriter.GetHeight();
				stringBuilder.Append(StringTable.GetString(-301209623));
				stringBuilder.Append(EnumStringConverter.IntToString(State.Context.GetUnitConverter().ToPixels(height)));
				stringBuilder.Append('\'');
				styleBuilder.Append(StringTable.GetString(-301209639) + EnumStringConverter.DoubleToString(height) + StringTable.GetString(-301412079));
			}
			// A version above 1 is written as the cell's span.
			if (key.version > 1)
			{
				// The Length > 8 test decides whether a separator is added here and whether the
				// style attribute is written at all.
				if (styleBuilder.Length > 8)
				{
					styleBuilder.Append(';');
				}
				styleBuilder.Append(StringTable.GetString(-301204203));
				styleBuilder.Append(EnumStringConverter.IntToString(key.version));
				styleBuilder.Append(StringTable.GetString(-301208380));
				if (!Context.IsModernMode())
				{
					styleBuilder.Append(StringTable.GetString(-301209996));
				}
			}
			int styleIndex = key.StyleIndex;
			// When the last group spans more than one column, has the default style and a prefix
			// is set, it uses the previous group's style index.
			if (Options.CellCssPrefix != string.Empty && styleIndex == 15 && i == groups.Count - 1 && key.version > 1 && i > 0)
			{
				styleIndex = ((CellStyleKey)groups[i - 1]).StyleIndex;
			}
			if (styleIndex != 15 && styleIndex != -1)
			{
				stringBuilder.Append(StringTable.GetString(-301209798));
				stringBuilder.Append(Options.CellCssPrefix);
				stringBuilder.Append('x').Append(EnumStringConverter.IntToString(styleIndex));
				stringBuilder.Append('\'');
			}
			if (styleBuilder.Length > 8)
			{
				styleBuilder.Append('\'');
				stringBuilder.Append(styleBuilder.ToString());
			}
			styleBuilder = null;
			stringBuilder.Append(StringTable.GetString(-301204109));
			Writer.WriteLine(stringBuilder.ToString());
		}
	}
}
/// <summary>
/// Builds a six-byte chart record with tag 4123 from a series group.
/// </summary>
internal sealed class ScatterSeriesRecord : TaggedBlock
{
	internal ScatterSeriesRecord(SeriesGroup3 group)
	{
		SetTag(4123);
		SetSize(6);
		Data = new byte[6];
		// Scatter groups get fixed bytes: 100 in byte 0 and 1 in byte 2, with the rest zero.
		if (ChartTypeHelper.IsScatter(group.GetChartType()))
		{
			Data[0] = 100;
			Data[2] = 1;
			return;
		}
		// The bubble scale is cast to ushort and stored in bytes 0–1 in machine byte order, so 100
		// gives 0x64, 0x00 on little-endian hosts.
		Array.Copy(BitConverter.GetBytes((ushort)group.GetBubbleScale()), 0, Data, 0, 2);
		// Area writes 1 and width writes 2; any other value leaves byte 2 at zero.
		switch (group.GetSizeRepresents())
		{
		case BubbleSizeRepresents.SizeIsArea:
			Data[2] = 1;
			break;
		case BubbleSizeRepresents.SizeIsWidth:
			Data[2] = 2;
			break;
		}
		// Bit 0 is always set, bit 1 marks negative bubbles and bit 2 marks shadow, so both
		// options give 7.
		Data[4] = 1;
		if (group.ShowNegativeBubbles())
		{
			Data[4] |= 2;
		}
		if (group.HasShadow())
		{
			Data[4] |= 4;
		}
	}
}
