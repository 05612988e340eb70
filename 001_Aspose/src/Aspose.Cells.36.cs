/*
 * Gathers unrelated internal helpers for saving, drawing and securing workbooks. The MIME exporter
 * runs a comment-writing pass into a MimeWriter and then flushes that writer to the caller's
 * stream, using the sink left on the options. The key block derives new key material from its
 * secret with chained keyed hashes, always wrapping results through its factory. Other classes
 * build a fixed-layout sparkline group record, check RSA and point-based signatures, outline a
 * rounded tab, and hold a key with a bounded size. The exporter's Close must run before Finish or
 * Dispose, because both clear the fields Close reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Aspose.Cells;
using Aspose.Cells.Charts;

/// <summary>
/// Plain holder with no behaviour; callers decide how the flags, the Properties table and the Items
/// list relate.
/// </summary>
internal sealed class ChartDocumentProperties
{
	internal bool IsEnabled;

	internal bool IsActive;

	internal Hashtable Properties;

	internal List<CustomProperty2> Items;
}
internal sealed class WorkbookMhtmlExporter : IStreamFinalizer, IDisposable, ICountable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private Workbook workbook;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private HtmlSaveOptions saveOptions;

	/// <summary>
	/// Null options give MHtml defaults, and non-HTML options are copied onto a fresh MHtml
	/// HtmlSaveOptions, so Close can always set HTML-specific settings.
	/// </summary>
	internal WorkbookMhtmlExporter(Workbook workbook, SaveOptions options)
	{
		this.workbook = workbook;
		if (options == null)
		{
			saveOptions = new HtmlSaveOptions(SaveFormat.MHtml);
		}
		else
		{
			// The as cast yields null for any non-HTML options, which sends them to the copy
			// branch below.
			saveOptions = options as HtmlSaveOptions;
			if (saveOptions == null)
			{
				saveOptions = new HtmlSaveOptions(SaveFormat.MHtml);
				saveOptions.CopySettings(options);
			}
		}
		// A caller-supplied provider is dropped here; Close reads this property back after the
		// comment pass and hands it to the MimeWriter as its sink.
		saveOptions.StreamProvider = null;
	}

	/// <summary>
	/// Dispose and Finish only drop references; calling Close afterwards hits the null options.
	/// </summary>
	public void Dispose()
	{
		workbook = null;
		saveOptions = null;
	}

	public void Finish()
	{
		workbook = null;
		saveOptions = null;
	}

	/// <summary>
	/// Changes the shared options object in place, so a caller that passed HtmlSaveOptions sees
	/// base64 images off, single-tab on, and a new TargetFilePath after this returns.
	/// </summary>
	public void Close(Stream stream)
	{
		HtmlSaveOptions options = saveOptions;
		options.ExportImagesAsBase64 = false;
		options.ExportSingleTab = true;
		// An explicit TargetFilePath wins over the workbook's own file name as the base for the
		// output name.
		string sourcePath = (string.IsNullOrEmpty(saveOptions.TargetFilePath) ? workbook.FileName : saveOptions.TargetFilePath);
		string outputPath;
		if (!string.IsNullOrEmpty(sourcePath))
		{
			string directoryName = Path.GetDirectoryName(sourcePath);
			char directorySeparatorChar = Path.DirectorySeparatorChar;
			// Keeps the directory and base name and appends a fixed suffix, e.g. a source of
			// dir/Book1.xlsx gives dir, a separator, Book1 and then the suffix.
			outputPath = directoryName + directorySeparatorChar.ToString() + Path.GetFileNameWithoutExtension(sourcePath) + StringTable.GetString(-301413758);
		}
		else
		{
			// With neither path set, a fixed name from the string table is used.
			outputPath = StringTable.GetString(-301243772);
		}
		saveOptions.TargetFilePath = outputPath;
		MimeWriter mimeWriter = new MimeWriter(saveOptions.Encoding);
		CommentWriter writer = new CommentWriter(workbook, saveOptions)
		{
			Context = 
			{
				Writer = mimeWriter
			}
		};
		// The writer gets a null stream; the only output target it has is the MimeWriter in its
		// context, which the next lines write to the real stream.
		writer.Close((Stream)null);
		writer.Dispose();
		StreamSink3 sink = (StreamSink3)(object)saveOptions.StreamProvider;
		mimeWriter.Write(stream, sink);
	}

	[SpecialName]
	public int Count()
	{
		return 16777249;
	}
}
internal sealed class GradientPoint
{
	public readonly bool Enabled;

	public readonly long OriginX;

	public readonly long OriginY;

	public readonly long ExtentX;

	public readonly long ExtentY;

	public readonly long Padding;

	public readonly long Spacing;

	public readonly BoundPair Extra;

	public GradientPoint(bool enabled, long originX, long originY, long extentX, long extentY, long padding, long spacing, long extraFirst, long extraSecond)
	{
		Enabled = enabled;
		OriginX = originX;
		OriginY = originY;
		ExtentX = extentX;
		ExtentY = extentY;
		Padding = padding;
		Spacing = spacing;
		Extra = new BoundPair(extraFirst, extraSecond);
	}

	/// <summary>
	/// Each string is resolved on its own by ShapeGeometry3.ParseReference against the same guides
	/// and formulas; the extra pair goes through the matching BoundPair constructor.
	/// </summary>
	public GradientPoint(bool enabled, string originX, string originY, string extentX, string extentY, string padding, string spacing, string extraFirst, string extraSecond, IDictionary guides, ArrayList formulas)
	{
		Enabled = enabled;
		OriginX = ShapeGeometry3.ParseReference(originX, guides, formulas);
		OriginY = ShapeGeometry3.ParseReference(originY, guides, formulas);
		ExtentX = ShapeGeometry3.ParseReference(extentX, guides, formulas);
		ExtentY = ShapeGeometry3.ParseReference(extentY, guides, formulas);
		Padding = ShapeGeometry3.ParseReference(padding, guides, formulas);
		Spacing = ShapeGeometry3.ParseReference(spacing, guides, formulas);
		Extra = new BoundPair(extraFirst, extraSecond, guides, formulas);
	}
}
internal static class RsaSignatureVerifier
{
	public static bool VerifySignature(string signature, byte[] data)
	{
		return VerifySignature(signature, data, (data == null) ? 2048 : 1024);
	}

	/// <summary>
	/// Loads a fixed public key from XML, switching to a second key when the build flag is set,
	/// then checks the base64 signature over data with SHA-1. A malformed base64 string makes
	/// Convert.FromBase64String throw FormatException instead of returning false.
	/// </summary>
	public static bool VerifySignature(string signature, byte[] data, int keySize)
	{
		string xml = StringTable.GetString(-301932556);
		if (BuildInfo.GetEnabledFlag())
		{
			xml = StringTable.GetString(-301933326);
		}
		RSACryptoServiceProvider rSACryptoServiceProvider = new RSACryptoServiceProvider(keySize);
		rSACryptoServiceProvider.FromXmlString(xml);
		byte[] rgbSignature = Convert.FromBase64String(signature);
		return rSACryptoServiceProvider.VerifyData(data, new SHA1CryptoServiceProvider(), rgbSignature);
	}
}
/// <summary>
/// Key bytes that derive further keys; every derived result is handed to the factory's
/// CreateKeyMaterial, so callers always get new key objects rather than raw arrays.
/// </summary>
internal sealed class EncryptedBlock : ByteBufferBase
{
	protected readonly CryptoFactory2 factory;

	/// <summary>
	/// Built once from BuildLabels; Expand consumes it as growing slices, so it holds labels for 15
	/// output blocks only.
	/// </summary>
	private static readonly byte[] Labels = BuildLabels();

	public EncryptedBlock(CryptoFactory2 factory, byte[] key)
		: base(key)
	{
		this.factory = factory;
	}

	/// <summary>
	/// An EncryptedBlock comes back unchanged, another ByteBufferBase is copied into new key
	/// material, and any other type throws ArgumentException naming its type; a null source fails
	/// at GetType.
	/// </summary>
	public new static EncryptedBlock Wrap(CryptoFactory2 factory, Decoder source)
	{
		EncryptedBlock block = source as EncryptedBlock;
		if (block != null)
		{
			return block;
		}
		ByteBufferBase buffer = source as ByteBufferBase;
		if (buffer == null)
		{
			throw new ArgumentException(StringTable.GetString(-301608630) + source.GetType().FullName);
		}
		return factory.CreateKeyMaterial(ByteBufferBase.CopyBufferOf(buffer));
	}

	/// <summary>
	/// Writes one 'A', two 'B', up to fifteen 'O': 15 * 16 / 2 = 120 bytes.
	/// </summary>
	private static byte[] BuildLabels()
	{
		int count = 15;
		byte[] labels = new byte[count * (count + 1) / 2];
		int position = 0;
		for (int index = 0; index < count; index++)
		{
			byte letter = (byte)(65 + index);
			for (int repeat = 0; repeat <= index; repeat++)
			{
				labels[position++] = letter;
			}
		}
		return labels;
	}

	/// <summary>
	/// Modes 4, 5 and 7 go to KeyLength.DeriveKey; all others use DeriveStream, where the password
	/// acts as the label. The lock keeps EnsureBuffer and the key read together when the block is
	/// shared.
	/// </summary>
	public override Decoder ProcessWithPassword(int algorithm, string password, byte[] salt, int length)
	{
		lock (this)
		{
			EnsureBuffer();
			switch (algorithm)
			{
			case 4:
				return KeyLength.DeriveKey(this, 4, password, salt, length);
			case 5:
				return KeyLength.DeriveKey(this, 5, password, salt, length);
			case 7:
				return KeyLength.DeriveKey(this, 7, password, salt, length);
			default:
				return factory.CreateKeyMaterial(DeriveStream(algorithm, password, salt, length));
			}
		}
	}

	/// <summary>
	/// Expands the key into length bytes in the same layout as HKDF-Expand: block n is the keyed
	/// hash of block n-1, info and the byte n.
	/// </summary>
	public override Decoder ProcessBytes(int algorithm, byte[] info, int length)
	{
		// Zero or negative length gives empty key material without touching the key.
		if (length < 1)
		{
			return factory.CreateKeyMaterial(BinaryHelper3.EmptyBytes);
		}
		int hashLength = KeyLength.GetHashLength(algorithm);
		// The counter is a single byte, so at most 255 hash blocks can be produced.
		if (length > 255 * hashLength)
		{
			throw new ArgumentException(StringTable.GetString(-301651145), StringTable.GetString(-301651073));
		}
		StreamCodec codec = new StreamCodec(factory.CreateCipher(algorithm));
		// Only attaching the key needs the lock; the expansion below works on local buffers.
		lock (this)
		{
			EnsureBuffer();
			byte[] array = KeyBytes;
			codec.Attach(new ByteBuffer9(array));
		}
		byte[] output = new byte[length];
		byte[] block = new byte[hashLength];
		byte counter = 0;
		int written = 0;
		// Example with length 50 and hashLength 32: counter 1 fills bytes 0-31, then remaining is
		// 18, so counter 2 copies 18 bytes and the loop ends.
		while (true)
		{
			codec.ProcessBytes(info, 0, info.Length);
			codec.ProcessByte(++counter);
			codec.DoFinal(block, 0);
			int remaining = length - written;
			if (remaining <= hashLength)
			{
				Array.Copy(block, 0, output, written, remaining);
				break;
			}
			Array.Copy(block, 0, output, written, hashLength);
			written += hashLength;
			// The finished block is fed in before the next info and counter, which chains each
			// block to the one before it.
			codec.ProcessBytes(block, 0, block.Length);
		}
		return factory.CreateKeyMaterial(output);
	}

	/// <summary>
	/// Keys a new codec with this block's bytes, feeds the source's key bytes through it via
	/// Update, and returns the digest, sized by codec.Length(), as new key material.
	/// </summary>
	public override Decoder ProcessStream(int algorithm, Decoder source)
	{
		byte[] array = TakeBuffer();
		StreamCodec codec = new StreamCodec(factory.CreateCipher(algorithm));
		codec.Attach(new ByteBuffer9(array));
		Wrap(factory, source).Update(codec);
		byte[] result = new byte[codec.Length()];
		codec.DoFinal(result, 0);
		return factory.CreateKeyMaterial(result);
	}

	[SpecialName]
	protected override CipherFactory2 CreateCipher()
	{
		return factory;
	}

	/// <summary>
	/// Chained keyed hash over secret[offset, offset + count): A1 = H(seed), A(i+1) = H(Ai), and
	/// output block i = H(Ai + seed). Example: 40 output bytes with blockLength 16 take three
	/// rounds copying 16, 16 and 8 bytes.
	/// </summary>
	protected void ApplyRounds(int algorithm, byte[] secret, int offset, int count, byte[] seed, byte[] output)
	{
		StreamCodec codec = new StreamCodec(factory.CreateCipher(algorithm));
		codec.Attach(new ByteBuffer9(secret, offset, count));
		byte[] array = seed;
		int blockLength = codec.Length();
		// chain holds the running A value; after the first round array points at it, and it is
		// hashed before DoFinal overwrites it.
		byte[] chain = new byte[blockLength];
		byte[] block = new byte[blockLength];
		for (int j = 0; j < output.Length; j += blockLength)
		{
			codec.ProcessBytes(array, 0, array.Length);
			codec.DoFinal(chain, 0);
			array = chain;
			codec.ProcessBytes(array, 0, array.Length);
			codec.ProcessBytes(seed, 0, seed.Length);
			codec.DoFinal(block, 0);
			Array.Copy(block, 0, output, j, Math.Min(blockLength, output.Length - j));
		}
	}

	/// <summary>
	/// Mode 0 ignores the label; modes 1 and above hash the label's bytes followed by the seed.
	/// </summary>
	protected byte[] DeriveStream(int mode, string label, byte[] seed, int length)
	{
		if (mode == 0)
		{
			return Expand(seed, length);
		}
		byte[] labelledSeed = ArrayCopier.Concat(TextCodec2.GetBytes(label), seed);
		if (1 == mode)
		{
			return Combine(labelledSeed, length);
		}
		return Process(mode, labelledSeed, length);
	}

	/// <summary>
	/// Each block is H1(key + H2(label + key + seed)), with labels 'A', 'BB', 'CCC' and so on. The
	/// values from Position() serve as the two digest sizes; the scratch array fits the larger.
	/// </summary>
	protected byte[] Expand(byte[] seed, int length)
	{
		IByteStream outerHash = factory.CreateCipher(1);
		IByteStream innerHash = factory.CreateCipher(2);
		int outerLength = outerHash.Position();
		int innerLength = innerHash.Position();
		byte[] array = new byte[Math.Max(outerLength, innerLength)];
		byte[] output = new byte[length];
		int labelLength = 1;
		int labelOffset = 0;
		for (int i = 0; i < length; i += outerLength)
		{
			innerHash.WriteBytes(Labels, labelOffset, labelLength);
			// The offset advances by the current label length before it grows: 0, 1, 3, 6 and so
			// on.
			labelOffset += labelLength++;
			innerHash.WriteBytes(KeyBytes, 0, KeyBytes.Length);
			innerHash.WriteBytes(seed, 0, seed.Length);
			innerHash.ReadBytes(array, 0);
			outerHash.WriteBytes(KeyBytes, 0, KeyBytes.Length);
			outerHash.WriteBytes(array, 0, innerLength);
			int remaining = length - i;
			// A short final block goes through scratch and is truncated; adding remaining pushes i
			// past length and ends the loop.
			if (remaining < outerLength)
			{
				outerHash.ReadBytes(array, 0);
				Array.Copy(array, 0, output, i, remaining);
				i += remaining;
			}
			else
			{
				outerHash.ReadBytes(output, i);
			}
		}
		return output;
	}

	/// <summary>
	/// Halves share the middle byte when the key length is odd: 5 bytes give half = 3, bytes 0-2
	/// and 2-4. Each half drives its own chain with hashes 1 and 2, and the two outputs are XORed.
	/// </summary>
	protected byte[] Combine(byte[] seed, int length)
	{
		int half = (KeyBytes.Length + 1) / 2;
		byte[] array = new byte[length];
		ApplyRounds(1, KeyBytes, 0, half, seed, array);
		byte[] array2 = new byte[length];
		ApplyRounds(2, KeyBytes, KeyBytes.Length - half, half, seed, array2);
		for (int i = 0; i < length; i++)
		{
			array[i] ^= array2[i];
		}
		return array;
	}

	/// <summary>
	/// One chain over the whole key, using the hash that KeyLength maps this mode to.
	/// </summary>
	protected byte[] Process(int mode, byte[] seed, int length)
	{
		int algorithm = KeyLength.GetHmacAlgorithm(mode);
		byte[] array = new byte[length];
		ApplyRounds(algorithm, KeyBytes, 0, KeyBytes.Length, seed, array);
		return array;
	}

	protected void Update(AlgorithmSpec digest)
	{
		lock (this)
		{
			EnsureBuffer();
			digest.ProcessBytes(KeyBytes, 0, KeyBytes.Length);
		}
	}
}
/// <summary>
/// Payload layout: formula header, 2-byte display flags, eight 8-byte colour slots, custom max,
/// custom min, line weight, then one type byte, which is 91 bytes after the header. The last 3 of
/// the 94 reserved bytes stay zero.
/// </summary>
internal sealed class SparklineGroupRecord : RecordBase
{
	internal SparklineGroupRecord(SparklineGroup group)
	{
		base.formatVersion = 1041;
		FormulaHeaderReader reader = new FormulaHeaderReader(group);
		int size = reader.GetSize() + 94;
		base.payload = new byte[size];
		int offset = reader.WriteTo(base.payload, 0);
		Array.Copy(BitConverter.GetBytes(group.DisplayFlags), 0, base.payload, offset, 2);
		offset += 2;
		// An absent colour leaves its slot zeroed, but the offset still advances so later fields
		// keep fixed positions; the custom max and min below follow the same rule.
		if (group.SeriesColor != null)
		{
			RecordBase.WriteColor(base.payload, offset, group.SeriesColor.InternalColor, 100, group.Collection.GetWorkbook().GetPalette());
		}
		offset += 8;
		if (group.NegativePointsColor != null)
		{
			RecordBase.WriteColor(base.payload, offset, group.NegativePointsColor.InternalColor, 100, group.Collection.GetWorkbook().GetPalette());
		}
		offset += 8;
		if (group.HorizontalAxisColor != null)
		{
			RecordBase.WriteColor(base.payload, offset, group.HorizontalAxisColor.InternalColor, 100, group.Collection.GetWorkbook().GetPalette());
		}
		offset += 8;
		if (group.MarkersColor != null)
		{
			RecordBase.WriteColor(base.payload, offset, group.MarkersColor.InternalColor, 100, group.Collection.GetWorkbook().GetPalette());
		}
		offset += 8;
		if (group.FirstPointColor != null)
		{
			RecordBase.WriteColor(base.payload, offset, group.FirstPointColor.InternalColor, 100, group.Collection.GetWorkbook().GetPalette());
		}
		offset += 8;
		if (group.LastPointColor != null)
		{
			RecordBase.WriteColor(base.payload, offset, group.LastPointColor.InternalColor, 100, group.Collection.GetWorkbook().GetPalette());
		}
		offset += 8;
		if (group.HighPointColor != null)
		{
			RecordBase.WriteColor(base.payload, offset, group.HighPointColor.InternalColor, 100, group.Collection.GetWorkbook().GetPalette());
		}
		offset += 8;
		if (group.LowPointColor != null)
		{
			RecordBase.WriteColor(base.payload, offset, group.LowPointColor.InternalColor, 100, group.Collection.GetWorkbook().GetPalette());
		}
		offset += 8;
		if (group.VerticalAxisMaxValueType == SparklineAxisMinMaxType.Custom)
		{
			Array.Copy(BitConverter.GetBytes(group.CustomMaxValue), 0, base.payload, offset, 8);
		}
		offset += 8;
		if (group.VerticalAxisMinValueType == SparklineAxisMinMaxType.Custom)
		{
			Array.Copy(BitConverter.GetBytes(group.CustomMinValue), 0, base.payload, offset, 8);
		}
		offset += 8;
		Array.Copy(BitConverter.GetBytes(group.LineWeight), 0, base.payload, offset, 8);
		offset += 8;
		// Line, Column and Stacked become 0, 1 and 2; any other value leaves the byte at zero, the
		// same as Line.
		switch (group.Type)
		{
		case SparklineType.Line:
			base.payload[offset] = 0;
			group.Type = SparklineType.Line;
			break;
		case SparklineType.Column:
			base.payload[offset] = 1;
			break;
		case SparklineType.Stacked:
			base.payload[offset] = 2;
			break;
		}
	}
}
/// <summary>
/// Holds a decoded public point and verifies signatures in pure, context or prehash mode.
/// </summary>
internal sealed class Decryptor2 : FlagOperand
{
	public static readonly int Length = CryptoConstants.PublicKeySize;

	private readonly CryptoConstants.CodecState state;

	/// <summary>
	/// Only this constructor checks that the array is exactly Length bytes; the offset overload
	/// trusts the caller's range.
	/// </summary>
	public Decryptor2(byte[] data)
		: this(CheckLength(data), 0)
	{
	}

	public Decryptor2(byte[] data, int offset)
		: base(false)
	{
		state = DecodeState(data, offset);
	}

	/// <summary>
	/// Reads exactly Length bytes; a short stream throws EndOfStreamException before any decoding.
	/// </summary>
	public Decryptor2(Stream stream)
		: base(false)
	{
		byte[] buffer = new byte[Length];
		if (Length != StreamUtil.ReadFully(stream, buffer))
		{
			throw new EndOfStreamException(StringTable.GetString(-301849676));
		}
		state = DecodeState(buffer, 0);
	}

	public Decryptor2(CryptoConstants.CodecState state)
		: base(false)
	{
		this.state = state ?? throw new ArgumentNullException(StringTable.GetString(-301849602));
	}

	public void WriteTo(byte[] buffer, int offset)
	{
		CryptoConstants.EncodePoint(state, buffer, offset);
	}

	public byte[] ToBytes()
	{
		byte[] array = new byte[Length];
		WriteTo(array, 0);
		return array;
	}

	/// <summary>
	/// Pure mode rejects any context. Context and prehash modes need a context of at most 255
	/// bytes, and prehash also requires length to equal PrehashSize.
	/// </summary>
	public bool Process(CryptoConstants.CodecMode mode, byte[] context, byte[] message, int offset, int length, byte[] signature, int signatureOffset)
	{
		switch (mode)
		{
		default:
			throw new ArgumentOutOfRangeException(StringTable.GetString(-301849815));
		case CryptoConstants.CodecMode.Pure:
			if (context != null)
			{
				throw new ArgumentOutOfRangeException(StringTable.GetString(-301849621));
			}
			return CryptoConstants.Verify(signature, signatureOffset, state, message, offset, length);
		case CryptoConstants.CodecMode.Context:
			if (context == null)
			{
				throw new ArgumentNullException(StringTable.GetString(-301849632));
			}
			if (context.Length > 255)
			{
				throw new ArgumentOutOfRangeException(StringTable.GetString(-301849635));
			}
			return CryptoConstants.Verify(signature, signatureOffset, state, context, message, offset, length);
		case CryptoConstants.CodecMode.Prehash:
			if (context == null)
			{
				throw new ArgumentNullException(StringTable.GetString(-301849654));
			}
			if (context.Length > 255)
			{
				throw new ArgumentOutOfRangeException(StringTable.GetString(-301849657));
			}
			if (CryptoConstants.PrehashSize != length)
			{
				throw new ArgumentOutOfRangeException(StringTable.GetString(-301849796));
			}
			return CryptoConstants.Verify(signature, signatureOffset, state, context, message, offset);
		}
	}

	/// <summary>
	/// Undecodable bytes throw ArgumentException rather than leaving a null state.
	/// </summary>
	private static CryptoConstants.CodecState DecodeState(byte[] data, int offset)
	{
		return CryptoConstants.DecodePoint(data, offset) ?? throw new ArgumentException(StringTable.GetString(-301849818));
	}

	private static byte[] CheckLength(byte[] data)
	{
		if (data.Length != Length)
		{
			throw new ArgumentException(StringTable.GetString(-301850025) + Length, StringTable.GetString(-301849843));
		}
		return data;
	}
}
internal sealed class CompressionHelper
{
	public static byte[] Encode(byte[] data)
	{
		return Compressor.Compress(data);
	}
}
internal sealed class RoundedTabShape : ShapeBase
{
	internal RoundedTabShape(RenderContext context, float x, float y, ShapeOptions2 options)
		: base(context, x, y, options)
	{
	}

	/// <summary>
	/// Right half-ellipse in the rightmost 30% of bounds, bottom edge, left half-ellipse in the
	/// leftmost 30%, top edge. With width 100 the straight edges run between x+15 and x+85, the cap
	/// centres.
	/// </summary>
	internal override GraphicsPath CreateOutlinePath(RectangleF bounds)
	{
		float x = bounds.X;
		float y = bounds.Y;
		float width = bounds.Width;
		float height = bounds.Height;
		GraphicsPath graphicsPath = new GraphicsPath();
		graphicsPath.AddArc(x + 0.7f * width, y, 0.3f * width, height, 270f, 180f);
		graphicsPath.AddLine(x + 0.85f * width, y + height, x + 0.15f * width, y + height);
		graphicsPath.AddArc(x, y, 0.3f * width, height, 90f, 180f);
		graphicsPath.AddLine(x + 0.15f * width, y, x + 0.85f * width, y);
		return graphicsPath;
	}

	internal override void Render(RectangleF bounds)
	{
		bounds = GetInnerRect(bounds);
		base.Render(bounds);
	}

	/// <summary>
	/// Takes the rectangle inscribed in the left cap's box and applies its insets on every side of
	/// the full bounds. Example: insets of 3 and 2 on 100 by 40 give (x+3, y+2, 94, 36).
	/// </summary>
	private RectangleF GetInnerRect(RectangleF bounds)
	{
		RectangleF rectangleF = CellShapeRenderer.GetInscribedRect(new RectangleF(bounds.X, bounds.Y, bounds.Width * 0.3f, bounds.Height));
		float insetX = rectangleF.X - bounds.X;
		float insetY = rectangleF.Y - bounds.Y;
		float x = rectangleF.X;
		float y = rectangleF.Y;
		return new RectangleF(x, y, bounds.Width - 2f * insetX, bounds.Height - 2f * insetY);
	}
}
internal sealed partial class KeyWrapper3 : WritableContent
{
	private readonly BodyBlock keyValue;

	private readonly int keySize;

	/// <summary>
	/// Stores the key as an unsigned integer; the size must pass ValidateKeySize.
	/// </summary>
	public KeyWrapper3(byte[] key, int size)
	{
		keyValue = BigIntegerValue.FromUnsignedBytes(key);
		keySize = ValidateKeySize(size);
	}

	/// <summary>
	/// Null gives null, an existing wrapper comes back as is, and anything else is read as a
	/// sequence.
	/// </summary>
	public new static KeyWrapper3 FromObject(object source)
	{
		if (source == null)
		{
			return null;
		}
		KeyWrapper3 wrapper = source as KeyWrapper3;
		if (wrapper != null)
		{
			return wrapper;
		}
		return new KeyWrapper3(Asn1Collection.FromObject(source));
	}

	public static KeyWrapper3 FromSource(CellRangeExpression source, bool isExplicit)
	{
		return new KeyWrapper3(Asn1Collection.FromStream(source, isExplicit));
	}

	public static KeyWrapper3 FromRawSource(CellRangeExpression source, bool isExplicit)
	{
		return new KeyWrapper3(Asn1Collection.FromStreamOptional(source, isExplicit));
	}

	public byte[] GetEncoded()
	{
		return ArrayCopier.Clone(keyValue.ToUnsignedBytes());
	}

	public int KeySize()
	{
		return keySize;
	}

	/// <summary>
	/// Size 12 is left out of the sequence; ParseKeySize reads a missing size as 12, so both paths
	/// round-trip.
	/// </summary>
	public override BinaryObject Open()
	{
		if (keySize != 12)
		{
			return new DerSequence(keyValue, Asn1Integer.FromValue(keySize));
		}
		return new DerSequence(keyValue);
	}

	/// <summary>
	/// Missing size means 12; a value that does not fit Int32 throws before the range check.
	/// </summary>
	private static int ParseKeySize(Asn1Integer size)
	{
		if (size == null)
		{
			return 12;
		}
		if (!size.TryGetInt32(out var value))
		{
			throw new ArgumentException(StringTable.GetString(-301985885));
		}
		return ValidateKeySize(value);
	}

	/// <summary>
	/// Accepts 12 to 16 inclusive; 11 or 17 throws, with the size appended to the message.
	/// </summary>
	private static int ValidateKeySize(int size)
	{
		if (size < 12 || size > 16)
		{
			throw new ArgumentException(StringTable.GetString(-301985806) + size);
		}
		return size;
	}
}
