/*
 * Gathers small helpers used by the workbook and crypto code. Some are plain value holders. Others
 * wrap cryptographic primitives: a counter-mode keystream generator that runs an underlying
 * algorithm over nonce, counter and associated data, a hash wrapper, an ASN.1 algorithm/integer
 * pair, and a parsed request with a validation routine. The spreadsheet-side types track region
 * extents that propagate up to parent regions, map comparison tags to tests on compare results,
 * build fixed-layout binary records, and read or write comment-shape properties by numeric id.
 * ImageReader holds drawing state with a save/restore stack and prefills its command table
 * according to the document kind.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

/// <summary>
/// Holds a name/value pair. Prefix starts empty and Suffix starts as "xmlns" until changed.
/// </summary>
internal sealed class CustomProperty2
{
	internal string Name;

	internal string Value;

	internal string Prefix = "";

	internal string Suffix = "xmlns";

	public CustomProperty2()
	{
	}
}
/// <summary>
/// Produces keystream in blocks: block n, counted from 1, is the algorithm's output over the nonce,
/// then n as a big-endian counter, then the associated data. SetInput must come first. Before it
/// the byte limit is 0, so Transform always throws.
/// </summary>
internal sealed class CounterModeWriter : IReaderSource, StreamBase
{
	private readonly AlgorithmSpec _buffer;

	private readonly int _blockSize;

	private byte[] _salt;

	private byte[] _verfierHashFinal;

	private int _blockKeySaltOfDataSize;

	private byte[] blockSaltKey;

	private int blockSaltOfByteCount;

	private byte[] blockKeyDataBuf;

	public CounterModeWriter(AlgorithmSpec destination)
	{
		_buffer = destination;
		_blockSize = destination.Length();
		blockKeyDataBuf = new byte[_blockSize];
	}

	public void SetInput(ByteSequenceBase secretKey)
	{
		if (!(secretKey is AeadParameters s))
		{
			throw new ArgumentException("The algorithm does not match the cryptographic stream!");
		}
		_buffer.Attach(new ByteBuffer9(s.GetKey()));
		_salt = s.GetNonce();
		_verfierHashFinal = s.GetAssociatedDataCopy();
		int num = s.GetMacBits();
		blockSaltKey = new byte[num / 8];
		// The byte limit is block size times 2 to the power of the MAC bit count. The shift is
		// done only when the result fits in an int; otherwise the limit is int.MaxValue. E.g.
		// 32-byte blocks and 8 MAC bits give 32 << 8 = 8192.
		_blockKeySaltOfDataSize = ((num >= BitOperations.LeadingZeroCount(_blockSize)) ? int.MaxValue : (_blockSize << num));
		blockSaltOfByteCount = 0;
	}

	public AlgorithmSpec GetReader()
	{
		return _buffer;
	}

	public IByteStream Source()
	{
		return (_buffer as StreamCodec)?.GetStream();
	}

	/// <summary>
	/// Overwrites buffer[offset..offset+count) with keystream rather than combining it with
	/// existing data, and returns count.
	/// </summary>
	public int Transform(byte[] buffer, int offset, int count)
	{
		// Rejects the call once count more bytes would reach the limit, counting all bytes
		// produced since SetInput.
		if (blockSaltOfByteCount >= _blockKeySaltOfDataSize - count)
		{
			throw new ProcessingBaseException("Encrypted blocks must be less than " + _blockKeySaltOfDataSize + " bytes!");
		}
		int num = count;
		// Bytes left over in the current block are used first. E.g. with 32-byte blocks, 40 bytes
		// done and count 50, 24 bytes come from positions 8-31, then block 3 is made for the last
		// 26.
		int num2 = blockSaltOfByteCount % _blockSize;
		if (num2 != 0)
		{
			int num3 = Math.Min(_blockSize - num2, num);
			Array.Copy(blockKeyDataBuf, num2, buffer, offset, num3);
			blockSaltOfByteCount += num3;
			num -= num3;
			offset += num3;
		}
		while (num > 0)
		{
			prepare();
			int num4 = Math.Min(_blockSize, num);
			Array.Copy(blockKeyDataBuf, 0, buffer, offset, num4);
			blockSaltOfByteCount += num4;
			num -= num4;
			offset += num4;
		}
		return count;
	}

	/// <summary>
	/// The counter is the 1-based index of the block being made, written big-endian; higher bits
	/// that do not fit are dropped. E.g. width 2 and counter 258 give bytes 1, 2. MAC bit counts
	/// that give fewer than 1 or more than 4 counter bytes throw here, not in SetInput.
	/// </summary>
	private void prepare()
	{
		int num = blockSaltOfByteCount / _blockSize + 1;
		int length = blockSaltKey.Length;
		if (length < 1 || length > 4)
		{
			throw new InvalidOperationException("Do not support conversion of values to 8 - bit byte arrays");
		}
		if (length == 4)
		{
			blockSaltKey[0] = (byte)(num >> 24);
		}
		if (length >= 3)
		{
			blockSaltKey[length - 3] = (byte)(num >> 16);
		}
		if (length >= 2)
		{
			blockSaltKey[length - 2] = (byte)(num >> 8);
		}
		blockSaltKey[length - 1] = (byte)num;
		_buffer.ProcessBytes(_salt, 0, _salt.Length);
		_buffer.ProcessBytes(blockSaltKey, 0, blockSaltKey.Length);
		_buffer.ProcessBytes(_verfierHashFinal, 0, _verfierHashFinal.Length);
		_buffer.DoFinal(blockKeyDataBuf, 0);
	}
}
/// <summary>
/// Tracks extents for a node of an HtmlNode tree; the constructor sets IsLocked on a non-null
/// parent. ExtendTo only raises effectiveMin. SetEffectiveMin pushes a new value to the region in
/// parent.Value whenever it exceeds that region's value, repeating up the chain.
/// </summary>
internal sealed class MergedRegion
{
	[FieldFlag]
	internal HtmlNode parent;

	internal int origin;

	internal int minExtent;

	internal int maxExtent;

	private int effectiveMin;

	private int effectiveMax;

	private int maxDescendant;

	private int offset;

	internal bool isHidden;

	internal Hashtable childExtents;

	public MergedRegion(HtmlNode ca)
	{
		parent = ca;
		if (ca != null)
		{
			ca.IsLocked = true;
		}
	}

	internal int GetMinExtent()
	{
		return minExtent;
	}

	/// <summary>
	/// effectiveMin is seeded only while it reads 0. A hidden region always reads 0, so for it the
	/// field is overwritten on each call.
	/// </summary>
	internal void SetMinExtent(int row)
	{
		minExtent = row;
		if (GetEffectiveMin() == 0)
		{
			effectiveMin = row;
		}
	}

	internal int GetMaxExtent()
	{
		return maxExtent;
	}

	/// <summary>
	/// Unlike SetMinExtent, this checks the raw field, so isHidden has no effect here.
	/// </summary>
	internal void SetMaxExtent(int col)
	{
		maxExtent = col;
		if (effectiveMax == 0)
		{
			effectiveMax = col;
		}
	}

	/// <summary>
	/// Only raises maxDescendant, never lowers it. The result is the largest of its current value,
	/// the children's maxDescendant and the recorded child extents.
	/// </summary>
	internal int ComputeMaxDescendant()
	{
		if (parent != null && parent.Children != null)
		{
			foreach (MergedRegion item in parent.Children)
			{
				if (item.maxDescendant > maxDescendant)
				{
					maxDescendant = item.maxDescendant;
				}
			}
		}
		if (childExtents != null && childExtents.Count > 0)
		{
			foreach (int value in childExtents.Values)
			{
				if (value > maxDescendant)
				{
					maxDescendant = value;
				}
			}
		}
		return maxDescendant;
	}

	/// <summary>
	/// A changed limit also raises effectiveMin and resets offset to 0. Setting the same value
	/// again does nothing.
	/// </summary>
	internal void SetLimit(int col)
	{
		if (maxDescendant != col)
		{
			maxDescendant = col;
			ExtendTo(col);
			offset = 0;
		}
	}

	internal void AddChildExtent(int row, int xfIndex)
	{
		if (childExtents == null)
		{
			childExtents = new Hashtable();
		}
		childExtents[row] = xfIndex;
		ExtendTo(xfIndex);
	}

	/// <summary>
	/// count 0 sets the limit to the tallest descendant plus height. Otherwise height is added to
	/// the total kept under key count. E.g. AddExtent(2, 5) then AddExtent(2, 3) stores 8 and
	/// extends to 8.
	/// </summary>
	internal void AddExtent(int count, int height)
	{
		if (count == 0)
		{
			SetLimit(ComputeMaxDescendant() + height);
			return;
		}
		if (childExtents == null)
		{
			childExtents = new Hashtable();
		}
		int num = height;
		if (childExtents.ContainsKey(count))
		{
			num = (int)childExtents[count] + height;
		}
		childExtents[count] = num;
		ExtendTo(num);
	}

	internal void ExtendTo(int row)
	{
		if (row > effectiveMin)
		{
			SetEffectiveMin(row);
		}
	}

	/// <summary>
	/// Hidden regions report 0 for both effective values while the fields keep their values.
	/// </summary>
	internal int GetEffectiveMax()
	{
		if (isHidden)
		{
			return 0;
		}
		return effectiveMax;
	}

	internal int GetEffectiveMin()
	{
		if (isHidden)
		{
			return 0;
		}
		return effectiveMin;
	}

	internal void SetEffectiveMin(int value)
	{
		effectiveMin = value;
		if (parent != null && parent.Value != null && effectiveMin > parent.Value.effectiveMin)
		{
			parent.Value.SetEffectiveMin(effectiveMin);
		}
	}

	internal int GetOffset()
	{
		return offset;
	}

	/// <summary>
	/// effectiveMax only grows. With maxExtent 10, offset 5 and effectiveMax 12 it becomes 15;
	/// offset 0 leaves it at 12.
	/// </summary>
	internal void SetOffset(int value)
	{
		offset = value;
		if (offset + GetMaxExtent() > effectiveMax)
		{
			effectiveMax = offset + GetMaxExtent();
		}
	}
}
/// <summary>
/// isSnapshot is true only for copies made by the copy constructor, and only until SetTimestamp
/// changes the timestamp.
/// </summary>
internal sealed class Dimension
{
	internal string Name;

	private long timestamp;

	internal bool isSnapshot;

	internal Dimension(string fn, long sb)
	{
		Name = fn;
		timestamp = sb;
	}

	internal Dimension(Dimension v)
	{
		Name = v.Name;
		timestamp = v.timestamp;
		isSnapshot = true;
	}

	public long GetTimestamp()
	{
		return timestamp;
	}

	public void SetTimestamp(long value)
	{
		timestamp = value;
		isSnapshot = false;
	}
}
internal static class StreamUtils
{
	/// <summary>
	/// A seekable input is flushed and rewound, so it is copied from the start whatever its
	/// position; a non-seekable one is copied from where it stands. The output is neither flushed
	/// nor rewound. A bufferSize of 0 copies nothing, since a zero-length Read returns 0.
	/// </summary>
	public static void CopyStream(Stream input, Stream output, int bufferSize)
	{
		if (input.CanSeek)
		{
			input.Flush();
			input.Position = 0L;
		}
		byte[] array = new byte[bufferSize];
		int count;
		while ((count = input.Read(array, 0, array.Length)) != 0)
		{
			output.Write(array, 0, count);
		}
	}
}
/// <summary>
/// Create returns null when blockSize differs from the code of the stream's algorithm. The
/// constructor throws for codes that CodecHelper.IsGroupCode rejects. Open then accepts only a
/// codec with that same code.
/// </summary>
internal sealed class TaggedObjectBuilder : FactoryBase
{
	private readonly int code;

	private TaggedObjectBuilder(CryptoFactory2 factory, WriteStream stream, int blockSize)
		: base(factory, stream)
	{
		if (!CodecHelper.IsGroupCode(blockSize))
		{
			throw new ArgumentException(CodecHelper.FormatCode(blockSize) + " does not specify a number of bits in a word", "blockSize");
		}
		code = blockSize;
	}

	public static TaggedObjectBuilder Create(CryptoFactory2 factory, WriteStream stream, int blockSize)
	{
		if (blockSize != IdLookup.ToCodeA(stream.GetAlgorithm()))
		{
			return null;
		}
		return new TaggedObjectBuilder(factory, stream, blockSize);
	}

	public override IStreamSource Open(Codec codec)
	{
		if (codec == null || CodecHelper.GetCode(codec) != code)
		{
			string text = codec?.ToString();
			throw new InvalidOperationException("no valid parameters for IV block cipher " + text);
		}
		return new FillWriter(NamespaceLookup.Resolve(IdLookup.ToFormatB(code), true, writeStream, cryptoFactory.RandomSource()));
	}
}
/// <summary>
/// Holds a comparison tag 9-14 in the low three bits of tagValue, stored as tag - 8, with flags in
/// the higher bits. Accepts turns a compare result into a yes/no answer for that tag.
/// </summary>
internal abstract class CellAccumulator : IStepper
{
	protected readonly int tagValue;

	internal abstract CellAccumulator WithTag(byte tag);

	public abstract ValueKind4 GetEncoding();

	public abstract FormulaValue2 GetValue();

	public abstract bool TryMatch(ValueKind5 kind, object value);

	public abstract bool IsEqualTo(FormulaValue2 value);

	public abstract bool IsBetter(FormulaValue2 value);

	public abstract int Compare(FormulaValue2 value);

	public abstract int CompareValues(FormulaValue2 left, FormulaValue2 right);

	protected CellAccumulator(byte tag, int flags)
	{
		// Tags outside 9-14 are stored as 1, which reads back as tag 9. flags are OR'd in as
		// given.
		tagValue = ((tag >= 9 && tag <= 14) ? (tag - 8) : 1) | flags;
	}

	protected CellAccumulator(byte tag, CellAccumulator other)
	{
		// Keeps the other instance's flags. The mask clears the low three bits and the sign bit.
		tagValue = ((tag >= 9 && tag <= 14) ? (tag - 8) : 1) | (other.tagValue & 2147483640);
	}

	/// <summary>
	/// Only tag 14 yields the value; every other tag gives ErrorValue.Null.
	/// </summary>
	public virtual FormulaValue2 GetValueOrNull()
	{
		if (!IsOpen())
		{
			return ErrorValue.Null;
		}
		return GetValue();
	}

	public virtual bool IsNumeric()
	{
		return IsOpen();
	}

	public virtual bool IsNotNumeric()
	{
		return !IsOpen();
	}

	public virtual string[] GetStrings()
	{
		return null;
	}

	public virtual string[] GetStringsCopy()
	{
		return null;
	}

	public virtual bool IsPresent()
	{
		return IsOpen();
	}

	public virtual bool IsAbsent()
	{
		return !IsOpen();
	}

	public virtual double[] GetDoubles()
	{
		return null;
	}

	public virtual double[] GetDoublesCopy()
	{
		return null;
	}

	/// <summary>
	/// Adds 8 to the low three bits, so stored values 1-6 give tags 9-14.
	/// </summary>
	public byte GetTag()
	{
		return (byte)((tagValue & 7) + 8);
	}

	internal string GetTagName()
	{
		switch (GetTag())
		{
		case 11:
			return StringTable.Get(-301352423);
		case 14:
			return StringTable.Get(-301452268);
		case 12:
			return StringTable.Get(-301450344);
		case 10:
			return StringTable.Get(-301450335);
		case 13:
			return StringTable.Get(-301382549);
		case 9:
			return StringTable.Get(-301382652);
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// E.g. tag 12 accepts results 0 and 1 and rejects -1. Unknown tags test for 0.
	/// </summary>
	public bool Accepts(int result)
	{
		switch (GetTag())
		{
		case 11:
			return result == 0;
		case 14:
			return result != 0;
		case 12:
			return result >= 0;
		case 10:
			return result <= 0;
		case 13:
			return result > 0;
		case 9:
			return result < 0;
		default:
			return result == 0;
		}
	}

	public bool Ready()
	{
		return GetTag() == 11;
	}

	public bool IsOpen()
	{
		return GetTag() == 14;
	}

	/// <summary>
	/// True for the tags that test = 0 or != 0, which are the two tags Next leaves unchanged.
	/// </summary>
	public bool IsEmpty()
	{
		byte tag = GetTag();
		return tag == 11 || tag == 14;
	}

	/// <summary>
	/// Gives the tag that accepts the negated compare result, so the test still holds with the
	/// operands swapped. 12 (&gt;= 0) and 10 (&lt;= 0) trade places, as do 13 and 9; 11 and 14 keep
	/// their tag.
	/// </summary>
	public IStepper Next()
	{
		switch (GetTag())
		{
		case 11:
			return WithTag(11);
		case 14:
			return WithTag(14);
		case 12:
			return WithTag(10);
		case 10:
			return WithTag(12);
		case 13:
			return WithTag(9);
		case 9:
			return WithTag(13);
		default:
			return WithTag(11);
		}
	}
}
/// <summary>
/// Builds an 8-byte payload: bytes 0-3 stay zero and bytes 4-7 hold the value in BitConverter's
/// machine byte order.
/// </summary>
internal sealed class IntegerHeaderBlock : RecordBase
{
	internal IntegerHeaderBlock(int cusotmColor)
	{
		RecordType2 = 1159;
		Payload = new byte[8];
		Array.Copy(BitConverter.GetBytes(cusotmColor), 0, Payload, 4, 4);
	}
}
internal sealed class ConstrainedWrapper : RecordBase3
{
	public ConstrainedWrapper(RandomSource3 source)
		: base(source, 448)
	{
	}
}
internal sealed class DigestState
{
	private TransformFactory _hash;

	/// <summary>
	/// The hash algorithm is chosen by a name from StringTable. Reset, the update calls and both
	/// finish calls pass straight to it.
	/// </summary>
	public DigestState()
	{
		_hash = new TransformFactory(StringTable.Get(-301380335));
	}

	public void Reset()
	{
		_hash.Reset();
	}

	/// <summary>
	/// When an output buffer is given and is not the same region as the input, a log line is
	/// written and the input bytes are copied into it. The hash is always fed from snBuf.
	/// </summary>
	public void UpdateAndCopy(byte[] snBuf, int snStart, int nchars, byte[] encyptedBuffer, int encypedStart)
	{
		if (encyptedBuffer != null)
		{
			if (snBuf != encyptedBuffer || snStart != encypedStart)
			{
				ExceptionFormatter.LogMessage("BUG");
				Array.Copy(snBuf, snStart, encyptedBuffer, encypedStart, nchars);
			}
		}
		_hash.Update(snBuf, snStart, nchars);
	}

	public void Update(byte[] snBuf, int snStart, int nchars)
	{
		_hash.Update(snBuf, snStart, nchars);
	}

	public byte[] Finish()
	{
		return _hash.Finish();
	}

	public byte[] FinishWith(byte[] encyptedBuffer)
	{
		return _hash.ProcessBytes(encyptedBuffer);
	}
}
/// <summary>
/// Pairs an algorithm value with an Asn1Integer and encodes them, in that order, as a DER sequence.
/// </summary>
internal sealed class ByteStreamSource : WritableContent
{
	private readonly ConfigDefaults algorithm;

	private readonly Asn1Integer value;

	public ByteStreamSource(ConfigDefaults parameters, Org.BouncyCastle.Math.BigInteger publicKey)
	{
		// This constructor checks only parameters for null; the next one rejects a null publicKey
		// as well.
		algorithm = parameters ?? throw new ArgumentNullException("parameters");
		value = new Asn1Integer(publicKey);
	}

	public ByteStreamSource(ConfigDefaults parameters, Asn1Integer publicKey)
	{
		algorithm = parameters ?? throw new ArgumentNullException("parameters");
		value = publicKey ?? throw new ArgumentNullException("publicKey");
	}

	public ByteStreamSource(BoundRangeWrapper sin)
	{
		algorithm = sin.GetStyle();
		value = sin.GetFormat();
	}

	/// <summary>
	/// A null object gives null. An existing instance is returned as is; anything else is parsed as
	/// a collection.
	/// </summary>
	public static ByteStreamSource GetInstance(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is ByteStreamSource result)
		{
			return result;
		}
		return new ByteStreamSource(Asn1Collection.FromObject(obj));
	}

	public static ByteStreamSource GetInstance(CellRangeExpression obj, bool isExplicit)
	{
		return new ByteStreamSource(Asn1Collection.FromStream(obj, isExplicit));
	}

	/// <summary>
	/// Unlike the object overload, this one throws on null. It gives null when no collection can be
	/// made from obj.
	/// </summary>
	public static ByteStreamSource GetInstance(WritableContent obj)
	{
		if (obj == null)
		{
			throw new ArgumentNullException("obj");
		}
		if (obj is ByteStreamSource result)
		{
			return result;
		}
		Asn1Collection collection = Asn1Collection.FromItem(obj);
		if (collection != null)
		{
			return new ByteStreamSource(collection);
		}
		return null;
	}

	public static ByteStreamSource GetInstanceTagged(CellRangeExpression obj, bool isExplicit)
	{
		return new ByteStreamSource(Asn1Collection.FromStreamOptional(obj, isExplicit));
	}

	public ConfigDefaults GetAlgorithm()
	{
		return algorithm;
	}

	/// <summary>
	/// Returns the same field as GetAlgorithm.
	/// </summary>
	public ConfigDefaults GetAlgorithmId()
	{
		return algorithm;
	}

	public Asn1Integer GetParameters()
	{
		return value;
	}

	public override BinaryObject Open()
	{
		return new DerSequence(algorithm, value);
	}
}
/// <summary>
/// Wraps a parsed ReferenceFormula and reads its parts through chained getters. Only the getters
/// that use ?. tolerate an absent part.
/// </summary>
internal sealed class CertificateValidationRequest : KeyedSetProvider
{
	private readonly ReferenceFormula request;

	public CertificateValidationRequest(ReferenceFormula pfxPdu)
	{
		request = pfxPdu ?? throw new ArgumentNullException("pfxPdu");
	}

	public CertificateValidationRequest(byte[] socketBuffer)
		: this(Parse(socketBuffer))
	{
	}

	public CertificateValidationRequest(Stream stream)
		: this(Parse(stream))
	{
	}

	/// <summary>
	/// Every parse failure surfaces as IOException. An absent result becomes "No content",
	/// IOExceptions pass through, and any other exception is wrapped with its text.
	/// </summary>
	private static ReferenceFormula Parse(byte[] socketBuffer)
	{
		try
		{
			return ReferenceFormula.FromObject(BinaryObject.FromBytes(socketBuffer) ?? throw new IOException("No content"));
		}
		catch (IOException)
		{
			throw;
		}
		catch (Exception ex)
		{
			throw new IOException("Invalid encoding: " + ex);
		}
	}

	private static ReferenceFormula Parse(Stream stream)
	{
		try
		{
			return ReferenceFormula.FromObject(BinaryObject.ReadFrom(stream) ?? throw new IOException("No content"));
		}
		catch (IOException)
		{
			throw;
		}
		catch (Exception ex)
		{
			throw new IOException("Invalid encoding: " + ex);
		}
	}

	public ReferenceFormula GetContentInfo()
	{
		return request;
	}

	public int GetVersion()
	{
		return request.GetOrigin().GetIntValue();
	}

	public AlgorithmIdentifier3 GetSignedData()
	{
		return request.GetSource();
	}

	public FunctionWrapper GetDigestAlgorithms()
	{
		return request.GetSource().GetAlgorithm();
	}

	public string GetDigestAlgorithmOid()
	{
		return request.GetSource().GetAlgorithm().GetExpression().Identifier();
	}

	public BodyBlock GetSignerInfos()
	{
		return request.GetSource().GetBody();
	}

	public byte[] GetDigestBytes()
	{
		return request.GetSource().GetDigest();
	}

	public string GetEncapContentOid()
	{
		return request.GetRange()?.Identifier();
	}

	public Org.BouncyCastle.Math.BigInteger GetSerialNumber()
	{
		return request.GetOffset()?.GetValue();
	}

	public bool IsCertificatesEmpty()
	{
		// A missing options value counts as false.
		return (request.GetOptions() ?? PublicKeyInfo2.FalseValue).IsTrue();
	}

	/// <summary>
	/// The checks run in a fixed order and the first failure throws with its code. First the
	/// content type is checked, and its list is required. Then the key type is checked if a list
	/// and a key OID are present. Then every attribute key is checked if a list and the map are
	/// present. Last, the digest length is compared with the size KeySizeTable gives for the
	/// content OID.
	/// </summary>
	public void Validate(IList<string> allowedContentTypes, IList<string> allowedPublicKeyTypes, IList<string> allowedAttributeOids)
	{
		if (allowedContentTypes == null)
		{
			throw new BindingException("Required argument was null", 128);
		}
		AlgorithmIdentifier3 signedData = GetSignedData();
		ObjectIdentifier oid = signedData.GetAlgorithm().GetExpression();
		if (!allowedContentTypes.Contains(oid.GetId()))
		{
			throw new BindingException("Required content type not allowed", 128);
		}
		if (allowedPublicKeyTypes != null)
		{
			ObjectIdentifier keyOid = request.GetRange();
			if (keyOid != null && !allowedPublicKeyTypes.Contains(keyOid.GetId()))
			{
				throw new BindingException("Required public key type not allowed", 256);
			}
		}
		if (allowedAttributeOids != null && GetCertificates() != null)
		{
			foreach (ObjectIdentifier item in GetCertificates().GetKeys())
			{
				if (!allowedAttributeOids.Contains(item.GetId()))
				{
					throw new BindingException("Required attribute type not allowed", 8388608);
				}
			}
		}
		if (KeySizeTable.GetSizeOf(oid) != signedData.GetBody().GetLength())
		{
			throw new BindingException("Required digest type did not match", 4);
		}
	}

	public byte[] GetEncoded()
	{
		return request.ToBytes();
	}

	internal OrderedKeyMap GetCertificates()
	{
		return request.GetMarker();
	}

	public bool HasCertificates()
	{
		return GetCertificates() != null;
	}

	public IList<ObjectIdentifier> GetCertificateList()
	{
		return KeySizeTable.ToKeyList(GetCertificates());
	}

	protected override OrderedKeyMap GetNameSource()
	{
		return GetCertificates();
	}
}
internal sealed class CachedBlock
{
	public byte[] Data;

	public int Offset;

	public int Length;

	/// <summary>
	/// Set when the block is constructed, one tick past the current UTC time.
	/// </summary>
	public DateTime CreatedAt = DateTime.UtcNow.AddTicks(1L);

	public CachedBlock()
	{
	}
}
/// <summary>
/// Reads and writes the shape's drawing properties by numeric id on every call, with a default for
/// ids that are not set. Position and size are stored as integers in EMU and converted to points
/// with UnitConverter3 on the way in and out.
/// </summary>
internal sealed class CommentAnchor
{
	[FieldFlag]
	private Aspose.Cells.Drawing.Shape _shape;

	public CommentAnchor(Aspose.Cells.Drawing.Shape shape)
	{
		_shape = shape;
	}

	internal PropertyTable GetProperties()
	{
		return _shape.GetDrawingRecord().GetPropertyTable();
	}

	public PlacementKind GetPlacement()
	{
		return (PlacementKind)GetProperties().GetInt(512, 0);
	}

	public void SetPlacement(PlacementKind shapeType)
	{
		GetProperties().Set(512, ColorSpace.None, (int)shapeType);
	}

	internal Color GetLineColor()
	{
		// Color.FromArgb(int) reads the value as packed ARGB, so a value this small gives a
		// default with an alpha of 0.
		Color c = Color.FromArgb(8421504);
		return GetProperties().GetColor(513, c);
	}

	internal void SetLineColor(Color value)
	{
		GetProperties().Set(513, ColorSpace.Rgb, value);
	}

	internal Color GetFillColor()
	{
		Color c = Color.FromArgb(13355979);
		return GetProperties().GetColor(514, c);
	}

	internal double GetLineWeight()
	{
		return GetProperties().GetFloat(516, 1f);
	}

	internal void SetLineWeight(double value)
	{
		GetProperties().SetFloat(516, (float)value);
	}

	internal double GetLeft()
	{
		// A missing value reads as 25400 before conversion. Top, width and height use the same
		// default.
		return GetProperties().GetInt(517, 25400) / UnitConverter3.EmuPerPoint;
	}

	internal void SetLeft(double value)
	{
		int num = UnitConverter3.PointsToEmu(value);
		GetProperties().Set(517, ColorSpace.None, num);
	}

	internal double GetTop()
	{
		return GetProperties().GetInt(518, 25400) / UnitConverter3.EmuPerPoint;
	}

	internal void SetTop(double value)
	{
		int num = UnitConverter3.PointsToEmu(value);
		GetProperties().Set(518, ColorSpace.None, num);
	}

	internal double GetWidth()
	{
		return GetProperties().GetInt(519, 25400) / UnitConverter3.EmuPerPoint;
	}

	internal double GetHeight()
	{
		return GetProperties().GetInt(520, 25400) / UnitConverter3.EmuPerPoint;
	}

	internal double GetOpacity()
	{
		return GetProperties().GetFloat(521, 1f);
	}

	internal double GetOffsetX()
	{
		return GetProperties().GetFloat(522, 0f);
	}

	internal double GetOffsetY()
	{
		return GetProperties().GetFloat(523, 0f);
	}

	internal double GetAlpha()
	{
		return GetProperties().GetFloat(524, 1f);
	}

	internal double GetShadowOffsetX()
	{
		return GetProperties().GetFloat(525, 0f);
	}

	internal double GetShadowOffsetY()
	{
		return GetProperties().GetFloat(526, 0f);
	}

	internal double GetTextInset()
	{
		// Returned as the raw stored integer, with no unit conversion and a default of 256.
		return GetProperties().GetInt(527, 256);
	}

	internal double GetTextLeftInset()
	{
		return GetProperties().GetInt(528, 0) / UnitConverter3.EmuPerPoint;
	}

	internal double GetTextTopInset()
	{
		return GetProperties().GetInt(529, 0) / UnitConverter3.EmuPerPoint;
	}

	internal bool GetVisible()
	{
		// Visible and Locked share property 575 and use different flag positions, 1 and 0.
		return GetProperties().GetFlag(575, 1, false);
	}

	internal void SetVisible(bool value)
	{
		GetProperties().SetFlag(575, 1, value);
	}

	internal bool GetLocked()
	{
		return GetProperties().GetFlag(575, 0, false);
	}

	internal void SetLocked(bool value)
	{
		GetProperties().SetFlag(575, 0, value);
	}
}
internal sealed class RangeListEntryRecord : RecordBase
{
	internal RangeListEntryRecord()
	{
		RecordType2 = 152;
	}

	internal void WriteEntries(CellRangeSelection cfData)
	{
		// Payload is set only here. Layout: byte 0 holds the kind and bytes 1-3 stay zero. Row,
		// column and area index follow as 4-byte values at offsets 4, 8 and 12. The area list
		// starts at byte 16 and fills the remaining 4 + 16 bytes per area. Two areas give 52
		// bytes.
		Payload = new byte[20 + cfData.GetAreas().Count * 16];
		Payload[0] = cfData.GetKind();
		Array.Copy(BitConverter.GetBytes(cfData.GetRow()), 0, Payload, 4, 4);
		Array.Copy(BitConverter.GetBytes(cfData.GetColumn()), 0, Payload, 8, 4);
		Array.Copy(BitConverter.GetBytes(cfData.GetAreaIndex()), 0, Payload, 12, 4);
		BinaryRecordCodec.WriteCellAreaList(cfData.GetAreas(), Payload, 16);
	}
}
/// <summary>
/// Configures and creates SynchronizedRandom streams over a counter-mode cipher. WithIv stores the
/// caller's array reference, so later changes to that array reach later streams.
/// </summary>
internal sealed class CipherBuilder2
{
	private readonly RandomSource3 random;

	private IIndexedReader reader;

	private byte[] nonce;

	public CipherBuilder2()
		: this(QueryFactory.Create(), protect: false)
	{
	}

	public CipherBuilder2(RandomSource3 cipher, bool protect)
	{
		if (cipher == null)
		{
			throw new ArgumentNullException("Cipher required");
		}
		random = cipher;
		reader = new CursorFactory(random, protect);
	}

	/// <summary>
	/// random stays null for this constructor and is passed on as null by CreateStream.
	/// </summary>
	public CipherBuilder2(IIndexedReader prng)
	{
		random = null;
		reader = prng;
	}

	public CipherBuilder2 WithIv(byte[] nonce)
	{
		this.nonce = nonce;
		return this;
	}

	public SynchronizedRandom CreateStream(BlockCipher2 keyParam, ByteBuffer9 iv, bool forEncryption)
	{
		// Without a nonce from WithIv, the first 8 bytes hold the current Unix time in
		// milliseconds and the rest stay zero. The nonce must therefore be at least 8 bytes. It
		// is made anew for each call.
		byte[] streamNonce = nonce;
		if (streamNonce == null)
		{
			streamNonce = new byte[keyParam.Count()];
			ByteConverter2.WriteUInt64((ulong)UnixTime.UnixMilliseconds(), streamNonce, 0);
		}
		// The cipher is always initialised with true; forEncryption reaches only
		// SynchronizedRandom. The reader is asked for the cipher's Count() times 8.
		keyParam.Init(true, iv);
		return new SynchronizedRandom(random, new CounterModeCipher2(keyParam, streamNonce, reader.GetReader(keyParam.Count() * 8)), forEncryption);
	}
}
/// <summary>
/// Holds drawing state for one document. A WMF or placeable document starts with a fixed set of
/// default commands and a resource map. Any other document gets one empty command slot per page and
/// no map, so GetResourceMap returns null.
/// </summary>
internal sealed class ImageReader
{
	[FieldFlag]
	private readonly ImageInfoReader _document;

	private ShapeFormat4 _state;

	private readonly Stack _savers;

	private readonly IndexedTable _commands;

	private readonly Hashtable _resources;

	private ResourceLoader _clip;

	private RectangleF _rect0;

	private PointF _movector0;

	internal ImageReader(ImageInfoReader document)
	{
		_document = document;
		_state = new ShapeFormat4(this);
		_rect0 = RectangleF.Empty;
		_savers = new Stack();
		if (_document.IsWmfOrPlaceable())
		{
			_commands = new IndexedTable(true);
			InitializeDefaults();
			_resources = new Hashtable();
		}
		else
		{
			_resources = null;
			_commands = new IndexedTable(false);
			_initAbsShapePath();
		}
	}

	/// <summary>
	/// SaveState and RestoreState must be paired. The rectangle is pushed before the state and
	/// popped after it, and RestoreState on an empty stack throws from Stack.Pop. The current state
	/// is replaced by its Clone2() result, while the pushed object is kept for RestoreState.
	/// </summary>
	internal void SaveState()
	{
		_savers.Push(_rect0);
		_rect0 = new RectangleF(_rect0.X, _rect0.Y, _rect0.Width, _rect0.Height);
		_savers.Push(_state);
		_state = _state.Clone2();
	}

	internal void RestoreState()
	{
		_state = (ShapeFormat4)_savers.Pop();
		_rect0 = (RectangleF)_savers.Pop();
	}

	internal void SetLocation(PointF pt)
	{
		_rect0.Location = pt;
	}

	internal void SetSize(SizeF size)
	{
		_rect0.Size = size;
	}

	internal ImageInfoReader GetDocument()
	{
		return _document;
	}

	internal ShapeFormat4 GetCurrentState()
	{
		return _state;
	}

	internal void SetCurrentState(ShapeFormat4 value)
	{
		_state = value;
	}

	internal RectangleF GetBounds()
	{
		return _rect0;
	}

	internal void SetBounds(RectangleF value)
	{
		_rect0 = value;
	}

	internal PointF GetPoint()
	{
		return _movector0;
	}

	internal void SetPoint(PointF value)
	{
		_movector0 = value;
	}

	internal IndexedTable GetCommandList()
	{
		return _commands;
	}

	internal Hashtable GetResourceMap()
	{
		return _resources;
	}

	internal ResourceLoader GetClip()
	{
		return _clip;
	}

	internal void SetClip(ResourceLoader value)
	{
		_clip = value;
	}

	/// <summary>
	/// An empty color gives a fill of kind None instead of a fore color.
	/// </summary>
	private void AddFillFormat(Color c)
	{
		FillFormat4 fill = new FillFormat4();
		if (c.IsEmpty)
		{
			fill.SetFillKind(FillStyle.None);
		}
		else
		{
			fill.SetForeColor(c);
		}
		_commands.AddItem(fill);
	}

	/// <summary>
	/// Uses the same rule as AddFillFormat, for brushes.
	/// </summary>
	private void AddBrush(Color c)
	{
		BrushObject brush = new BrushObject();
		if (c.IsEmpty)
		{
			brush.SetMode(FillMode2.None);
		}
		else
		{
			brush.SetColor(c);
		}
		_commands.AddItem(brush);
	}

	private void AddFont(string text)
	{
		FontSource font = new FontSource();
		font.SetFaceName(text);
		_commands.AddItem(font);
	}

	private void AddOleRecord()
	{
		OleObjectTypeRecord record = new OleObjectTypeRecord();
		_commands.AddItem(record);
	}

	/// <summary>
	/// Adds 20 items in a fixed order: six fills, four brushes, five fonts, a reset command, two
	/// more fonts and two OLE records.
	/// </summary>
	private void InitializeDefaults()
	{
		AddFillFormat(Color.White);
		AddFillFormat(Color.Black);
		AddFillFormat(Color.FromArgb(128, 128, 128));
		AddFillFormat(Color.FromArgb(64, 64, 64));
		AddFillFormat(Color.Black);
		AddFillFormat(Color.Empty);
		AddBrush(Color.White);
		AddBrush(Color.Black);
		AddBrush(Color.Empty);
		AddBrush(Color.Empty);
		AddFont("0,0");
		AddFont("10800,10800");
		AddFont("0,0");
		AddFont("21600,21600");
		AddFont("0,0");
		_commands.AddItem(new ResetCommand());
		AddFont("0,0");
		AddFont("0,0");
		AddOleRecord();
		AddOleRecord();
	}

	/// <summary>
	/// Adds one null entry for each page the document reports.
	/// </summary>
	private void _initAbsShapePath()
	{
		for (uint num = 0u; num < _document.GetPageCount(); num++)
		{
			_commands.AddItem(null);
		}
	}
}
