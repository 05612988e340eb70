/*
 * Groups several independent internal types that share no state with one another. AeadCipherEngine
 * protects outgoing records and checks incoming ones, deriving a key and base nonce per direction
 * from a context's secrets and mixing each record's sequence number into the nonce.
 * NameAttributeBlob and SignedDataBlock lay out binary and tagged structures, AeadParameters holds
 * validated key material, and SignatureSection and ShapeVisitor serve visitor-style rendering.
 * ItemCollector supplies generic collection helpers, ArrayInitHelper forwards array initialisation
 * to the runtime, and ConfigParser2 reads an XML entry of a zip archive into a TextEntry with
 * nested items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

/// <summary>
/// Seals outgoing records with the write channel and opens incoming ones with the read channel.
/// Each channel's Position() value is used as its tag size and as the length of its base nonce and
/// derived key.
/// </summary>
internal sealed class AeadCipherEngine : tormenex, hsc
{
	/// <summary>
	/// Supplies the border whose secrets key both channels, and the IsVisible flag that decides
	/// which secret each direction takes.
	/// </summary>
	private readonly ViewAdapter context;

	private readonly IExtendedChannel readChannel;

	private readonly IExtendedChannel writeChannel;

	/// <summary>
	/// Base nonces for each direction, filled by DeriveKeys whenever InitCipherState or
	/// InitMacState runs, and combined with each record's sequence number by MakeNonce.
	/// </summary>
	private readonly byte[] readNonce;

	private readonly byte[] writeNonce;

	public AeadCipherEngine(ViewAdapter context, IExtendedChannel readChannel, IExtendedChannel writeChannel)
	{
		// Construction fails with code 80 unless SignatureVerifier.HasSealFlag accepts the
		// context.
		if (!SignatureVerifier.HasSealFlag(context))
		{
			throw new ShortCodeException(80);
		}
		this.context = context;
		this.readChannel = readChannel;
		this.writeChannel = writeChannel;
		// The nonce arrays must exist before InitCipherState and InitMacState run, because
		// DeriveKeys copies the derived base nonce into them.
		readNonce = new byte[((IBufferedChannel)this.readChannel).Position()];
		writeNonce = new byte[((IBufferedChannel)this.writeChannel).Position()];
		InitCipherState();
		InitMacState();
	}

	/// <summary>
	/// Sealed size for a plaintext of length: the payload, one content-type byte, then the read
	/// channel's tag. With a 16-byte tag, 100 gives 117.
	/// </summary>
	public int GetEncryptedLength(int length)
	{
		return length + 1 + ((IBufferedChannel)readChannel).Position();
	}

	/// <summary>
	/// Like GetEncryptedLength, but clamps the plaintext to limit first and uses the write
	/// channel's tag size. Length 500, limit 300 and tag 16 give 317.
	/// </summary>
	public int GetTaggedLength(int length, int limit)
	{
		return Math.Min(length, limit) + 1 + ((IBufferedChannel)writeChannel).Position();
	}

	public int GetMacPayloadLength(int length)
	{
		return ComputeMacPayloadLength(length);
	}

	/// <summary>
	/// Inverse of GetEncryptedLength: removes the read channel's tag and the content-type byte, so
	/// 117 with a 16-byte tag gives 100. Short input gives a negative result.
	/// </summary>
	public int GetCipherPayloadLength(int length)
	{
		return length - ((IBufferedChannel)readChannel).Position() - 1;
	}

	/// <summary>
	/// Same inverse, using the write channel's tag size.
	/// </summary>
	public int ComputeMacPayloadLength(int length)
	{
		return length - ((IBufferedChannel)writeChannel).Position() - 1;
	}

	/// <summary>
	/// Builds output as headerSize leading bytes left zero, then the payload, the content-type byte
	/// and macSize trailing bytes filled by the write channel. The channel receives the record
	/// nonce, then a 5-byte header with type 23 and the sealed length, then the inner plaintext.
	/// Example: length 100, macSize 16 and headerSize 5 give innerLength 101, outputLength 117 and
	/// a 122-byte array.
	/// </summary>
	public ByteSegment SealMessage(long sequence, short contentType, CellFill version, int headerSize, byte[] input, int offset, int length)
	{
		int macSize = ((IBufferedChannel)writeChannel).Position();
		// The write channel is flushed before each record and then fed the nonce, header and
		// payload in that order. OpenMessage follows the same order on the read channel.
		writeChannel.Flush();
		byte[] nonce = MakeNonce(writeNonce, sequence);
		((IBufferedChannel)writeChannel).Read(nonce, 0, nonce.Length);
		int innerLength = length + 1;
		int outputLength = innerLength + macSize;
		byte[] output = new byte[headerSize + outputLength];
		int position = headerSize;
		// The outer header always carries type 23, whatever contentType was passed. The real type
		// travels as the last inner byte.
		short recordType = 23;
		byte[] header = MakeHeader(sequence, recordType, version, outputLength);
		try
		{
			Array.Copy(input, offset, (Array)output, position, length);
			// The caller's content type is appended after the payload, so the inner plaintext is
			// one byte longer than the input.
			output[position + length] = (byte)contentType;
			((IBufferedChannel)writeChannel).Read(header, 0, header.Length);
			((IBufferedChannel)writeChannel).Read(output, position, innerLength);
			((IBufferedChannel)writeChannel).Fill(output, position + innerLength);
			position += innerLength + macSize;
		}
		catch (IOException)
		{
			throw;
		}
		catch (Exception ex)
		{
			// IOException keeps its own type, while any other failure is wrapped with code 80.
			throw new ShortCodeException(80, ex);
		}
		if (position != output.Length)
		{
			throw new ShortCodeException(80);
		}
		return new ByteSegment(output, 0, output.Length, recordType);
	}

	/// <summary>
	/// Checks and unwraps a record in place. The last macSize bytes of the span are the tag, and
	/// everything before them is the inner plaintext. The header fed to the read channel uses the
	/// caller's contentType and the full length, mirroring SealMessage. The returned ByteRecord
	/// points into buffer, with its length cut before the content-type byte and any zero padding.
	/// </summary>
	public ByteRecord OpenMessage(long sequence, short contentType, CellFill version, byte[] buffer, int offset, int length)
	{
		int macSize = ((IBufferedChannel)readChannel).Position();
		int payloadLength = length - macSize;
		// A record must hold at least the content-type byte beyond the tag; otherwise it fails
		// with code 50.
		if (payloadLength < 1)
		{
			throw new ShortCodeException(50);
		}
		readChannel.Flush();
		byte[] nonce = MakeNonce(readNonce, sequence);
		((IBufferedChannel)readChannel).Read(nonce, 0, nonce.Length);
		byte[] header = MakeHeader(sequence, contentType, version, length);
		try
		{
			((IBufferedChannel)readChannel).Read(header, 0, header.Length);
			((IBufferedChannel)readChannel).Read(buffer, offset, payloadLength);
			// Buffer() yields the channel's tag. If ArrayCopier.acrp rejects its first macSize
			// bytes against the received tag after the payload, the record fails with code 20.
			byte[] mac = ((IBufferedChannel)readChannel).Buffer();
			if (!ArrayCopier.acrp(macSize, mac, 0, buffer, offset + payloadLength))
			{
				throw new ShortCodeException(20);
			}
		}
		catch (IOException)
		{
			throw;
		}
		catch (Exception innerException)
		{
			// Any non-I/O failure during checking is reported with the same code 20 as a tag
			// mismatch.
			throw new ShortCodeException(20, innerException);
		}
		short innerType = contentType;
		int index = payloadLength;
		// Scans backwards over trailing zero padding to the first nonzero byte, which is the real
		// content type. For example, payload bytes 'h','i',0x16,0,0 give index 2, type 0x16 and a
		// record length of 2. A payload of only zeros throws code 10.
		while (true)
		{
			if (--index < 0)
			{
				throw new ShortCodeException(10);
			}
			byte value = buffer[offset + index];
			if (value != 0)
			{
				innerType = (short)(value & 0xFF);
				break;
			}
		}
		return new ByteRecord(buffer, offset, index, innerType);
	}

	/// <summary>
	/// Keys the read channel, taking the debug stream secret when the context is not visible.
	/// InitMacState makes the opposite choice, so each direction takes the secret the other does
	/// not.
	/// </summary>
	public void InitCipherState()
	{
		InitChannel(context.GetOutline(), readChannel, readNonce, !context.IsVisible());
	}

	public void InitMacState()
	{
		InitChannel(context.GetOutline(), writeChannel, writeNonce, context.IsVisible());
	}

	public bool IsAeadSupported()
	{
		return true;
	}

	/// <summary>
	/// Selects one of the border's two secrets and derives the channel key and base nonce from it,
	/// using GetBlobCount as the hash kind. A missing secret fails with code 80.
	/// </summary>
	private void InitChannel(CellBorder border, IExtendedChannel channel, byte[] nonce, bool useDebugStream)
	{
		Decoder secret = (useDebugStream ? border.GetStreamDebug() : border.GetStreamRelocs());
		if (secret == null)
		{
			throw new ShortCodeException(80);
		}
		DeriveKeys(channel, nonce, secret, border.GetBlobCount());
	}

	/// <summary>
	/// Derives two values of size bytes from secret under two fixed labels. The first is written
	/// into the channel as its key, and the second is copied into nonce. size comes from the
	/// channel's Position(), the same value used to size the nonce arrays.
	/// </summary>
	private void DeriveKeys(IExtendedChannel channel, byte[] nonce, Decoder secret, int hashKind)
	{
		int size = ((IBufferedChannel)channel).Position();
		byte[] key = DeriveSecret(secret, hashKind, StringTable.xjd(-301143396), size).ahkj();
		((IBufferedChannel)channel).Write(key, 0, size);
		Array.Copy(DeriveSecret(secret, hashKind, StringTable.xjd(-300958934), size).ahkj(), 0, nonce, 0, size);
	}

	/// <summary>
	/// Places sequence in the last 8 bytes of a zero array the size of baseNonce, then lets
	/// BlockCrypto.XorInPlace combine baseNonce into it. With a 12-byte base, for example, sequence
	/// lands in bytes 4 to 11. baseNonce must hold at least 8 bytes.
	/// </summary>
	private static byte[] MakeNonce(byte[] baseNonce, long sequence)
	{
		int size = baseNonce.Length;
		byte[] nonce = new byte[size];
		BinaryHelper3.bhlw(sequence, nonce, size - 8);
		BlockCrypto.XorInPlace(size, baseNonce, nonce);
		return nonce;
	}

	/// <summary>
	/// Lays out five bytes: content type at 0, version at 1 to 2 and length at 3 to 4.
	/// </summary>
	private static byte[] MakeHeader(long sequence, short contentType, CellFill version, int length)
	{
		byte[] header = new byte[5];
		BinaryHelper3.bhlu(contentType, header, 0);
		BinaryHelper3.bhlu(version, header, 1);
		BinaryHelper3.bhlv(length, header, 3);
		return header;
	}

	/// <summary>
	/// Passes BinaryHelper3.bhln to KeyLength.brki together with the label and the output size.
	/// </summary>
	private static Decoder DeriveSecret(Decoder secret, int hashKind, string label, int size)
	{
		return KeyLength.brki(secret, hashKind, label, BinaryHelper3.bhln, size);
	}
}
/// <summary>
/// Text node of a visitor tree. Its children are the base class's bjtt collection, rendered in
/// order after this node's own text.
/// </summary>
internal class SignatureSection : VisitableNode
{
	/// <summary>
	/// Default text kept by the parameterless constructor; the other constructor replaces it.
	/// </summary>
	internal string text = StringTable.xjd(-301382615);

	internal SignatureSection(string text)
	{
		this.text = text;
	}

	internal SignatureSection()
	{
	}

	/// <summary>
	/// Assigns text to visitor.Content before the children render, so a child that also sets
	/// Content replaces this value.
	/// </summary>
	internal override void Render(Visitor visitor)
	{
		visitor.Content = text;
		foreach (object child in base.bjtt)
		{
			((VisitableNode)child).Render(visitor);
		}
	}

	/// <summary>
	/// Appends text, then each child's output depth first, so output grows in tree order. A child
	/// that is not a VisitableNode makes the cast throw.
	/// </summary>
	internal override void Render(ref string output)
	{
		output += text;
		foreach (object child in base.bjtt)
		{
			((VisitableNode)child).Render(ref output);
		}
	}
}
/// <summary>
/// Binary record for a FormulaValue3. It holds the string value, followed by an extended block when
/// any extra attribute is set. The record type is 31 with the block and 24 without it.
/// </summary>
internal sealed class NameAttributeBlob : RecordBase
{
	internal NameAttributeBlob(FormulaValue3 value)
	{
		int size = 0;
		byte[] extended = BuildExtendedBlock(value);
		if (extended != null)
		{
			RecordType2 = 31;
			size += extended.Length;
		}
		else
		{
			RecordType2 = 24;
		}
		// Each string is sized as a 4-byte prefix plus two bytes per character, the same rule
		// BuildExtendedBlock uses. A 5-character value with no extended block gives a 14-byte
		// payload.
		size += value.GetStringValue().Length * 2 + 4;
		Payload = new byte[size];
		int position = 0;
		// The string goes first; position then marks where the extended block starts.
		position = BinaryRecordCodec.WriteEmptyableString(Payload, position, value.GetStringValue());
		if (extended != null)
		{
			Array.Copy(extended, 0, Payload, position, extended.Length);
		}
	}

	/// <summary>
	/// The block is needed when either flag is set or when bhir or bhis is present.
	/// </summary>
	internal static bool NeedsExtendedBlock(FormulaValue3 value)
	{
		if (value.bhip || value.IsShared)
		{
			return true;
		}
		if (value.bhir != null)
		{
			return true;
		}
		if (value.bhis != null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Layout: a 2-byte flag word, then bhir as a string when present, then a 4-byte count of bhis
	/// and its 4-byte entries. The base 6 bytes hold the flag word and the count slot, which stays
	/// zero when bhis is null. Example: a 2-character bhir and two bhis values give 6 + 8 + 8 = 22
	/// bytes. Returns null when NeedsExtendedBlock is false.
	/// </summary>
	internal static byte[] BuildExtendedBlock(FormulaValue3 value)
	{
		if (NeedsExtendedBlock(value))
		{
			int size = 6;
			if (value.bhir != null)
			{
				size += value.bhir.Length * 2 + 4;
			}
			if (value.bhis != null)
			{
				size += value.bhis.Length * 4;
			}
			byte[] block = new byte[size];
			int position = 0;
			// Flag bits live in the first byte: 2 for bhip, 1 for IsShared and 4 when bhir is
			// present. The second byte stays zero.
			if (value.bhip)
			{
				block[position] |= 2;
			}
			if (value.IsShared)
			{
				block[position] |= 1;
			}
			if (value.bhir != null)
			{
				block[position] |= 4;
			}
			position += 2;
			if (value.bhir != null)
			{
				position = BinaryRecordCodec.WriteEmptyableString(block, position, value.bhir);
			}
			if (value.bhis != null)
			{
				// BitConverter writes integers in the machine's byte order, which is little-endian
				// on common platforms.
				Array.Copy(BitConverter.GetBytes(value.bhis.Length), 0, (Array)block, position, 4);
				position += 4;
				for (int i = 0; i < value.bhis.Length; i++)
				{
					Array.Copy((Array)BitConverter.GetBytes(value.bhis[i]), 0, (Array)block, position, 4);
					position += 4;
				}
			}
			return block;
		}
		return null;
	}
}
/// <summary>
/// Holder for a key, an optional nonce, optional associated data and a tag size in bits.
/// </summary>
internal sealed class AeadParameters : ByteSequenceBase
{
	private byte[] key;

	private byte[] nonce;

	private byte[] associatedData;

	private int macBits;

	/// <summary>
	/// Chains to the full constructor with a null nonce, which becomes an empty array.
	/// </summary>
	public AeadParameters(byte[] key, byte[] associatedData, int macBits)
		: this(key, null, associatedData, macBits)
	{
	}

	/// <summary>
	/// key is required. A null nonce or associatedData becomes an empty array, and macBits must be
	/// 8, 16, 24 or 32; any other value throws ArgumentException.
	/// </summary>
	public AeadParameters(byte[] key, byte[] nonce, byte[] associatedData, int macBits)
	{
		if (key == null)
		{
			throw new ArgumentException(StringTable.xjd(-301848905));
		}
		this.key = ArrayCopier.acrp(key);
		if (nonce == null)
		{
			this.nonce = new byte[0];
		}
		else
		{
			this.nonce = ArrayCopier.acrp(nonce);
		}
		if (associatedData == null)
		{
			this.associatedData = new byte[0];
		}
		else
		{
			this.associatedData = ArrayCopier.acrp(associatedData);
		}
		switch (macBits)
		{
		case 8:
		case 16:
		case 24:
		case 32:
			this.macBits = macBits;
			return;
		}
		throw new ArgumentException(StringTable.xjd(-301848947));
	}

	/// <summary>
	/// Returns the stored key array itself, while the nonce and associated-data getters go through
	/// ArrayCopier.acrp.
	/// </summary>
	public byte[] GetKey()
	{
		return key;
	}

	public byte[] GetAssociatedData()
	{
		return ArrayCopier.acrp(associatedData);
	}

	public byte[] GetNonce()
	{
		return ArrayCopier.acrp(nonce);
	}

	/// <summary>
	/// Gives the same result as GetAssociatedData.
	/// </summary>
	public byte[] GetAssociatedDataCopy()
	{
		return ArrayCopier.acrp(associatedData);
	}

	public int GetMacBits()
	{
		return macBits;
	}
}
/// <summary>
/// Base visitor for drawing elements. Every Enter and Leave hook is an empty virtual method for
/// subclasses to override, and Sections keeps one list per TitleFlags value.
/// </summary>
internal class ShapeVisitor
{
	private bool suppressed;

	private bool expanded;

	/// <summary>
	/// Created with three keys, each mapped to an ArrayList; ClearSections expects all three to be
	/// present.
	/// </summary>
	public Hashtable Sections;

	public Hashtable Tags = new Hashtable();

	private AbstractTextRenderer renderer;

	/// <summary>
	/// Set only by the two-argument constructor and false otherwise.
	/// </summary>
	private bool isRoot;

	public ShapeVisitor(AbstractTextRenderer renderer)
	{
		this.renderer = renderer;
		Sections = new Hashtable();
		Sections.Add(TitleFlags.Body, new ArrayList());
		Sections.Add(TitleFlags.RowTitle, new ArrayList());
		Sections.Add(TitleFlags.ColumnTitle, new ArrayList());
	}

	public ShapeVisitor(AbstractTextRenderer renderer, bool isRoot)
		: this(renderer)
	{
		this.isRoot = isRoot;
	}

	[BoolFlag(true)]
	public virtual void Enter(IDrawable2 element)
	{
	}

	[BoolFlag(true)]
	public virtual void Enter(SizedElement element)
	{
	}

	[BoolFlag(true)]
	public virtual void Leave(SizedElement element)
	{
	}

	[BoolFlag(true)]
	public virtual void Enter(DrawingElement element)
	{
	}

	[BoolFlag(true)]
	public virtual void Leave(DrawingElement element)
	{
	}

	[BoolFlag(true)]
	public virtual void Enter(TextDecoration element)
	{
	}

	[BoolFlag(true)]
	public virtual void Enter(FilledShape element)
	{
	}

	[BoolFlag(true)]
	public virtual void Leave(FilledShape element)
	{
	}

	[BoolFlag(true)]
	public virtual void Enter(ShapePath2 element)
	{
	}

	[BoolFlag(true)]
	public virtual void Leave(ShapePath2 element)
	{
	}

	[BoolFlag(true)]
	public virtual void Enter(BoundsGeometry element)
	{
	}

	[BoolFlag(true)]
	public virtual void Enter(BezierSegment2 element)
	{
	}

	[BoolFlag(true)]
	public virtual void Enter(ArcData element)
	{
	}

	[BoolFlag(true)]
	public virtual void Enter(RenderRequest element)
	{
	}

	[BoolFlag(true)]
	public virtual void Enter(TextAtPoint element)
	{
	}

	[BoolFlag(true)]
	public virtual void Enter(PositionedLabel element)
	{
	}

	[BoolFlag(true)]
	public virtual void Enter(TextElement element)
	{
	}

	[BoolFlag(true)]
	public virtual void Enter(PictureData element)
	{
	}

	[BoolFlag(true)]
	public virtual void Enter(LineShape2 element)
	{
	}

	[BoolFlag(true)]
	public virtual void Enter(ShapeFormat3 element)
	{
	}

	[BoolFlag(true)]
	public virtual void EnterScope()
	{
	}

	/// <summary>
	/// Returns the visitor that should receive calls: this instance by default, though overrides
	/// may return another.
	/// </summary>
	public virtual ShapeVisitor ResolveTarget()
	{
		return this;
	}

	public AbstractTextRenderer GetContext()
	{
		return renderer;
	}

	public bool IsSuppressed()
	{
		return suppressed;
	}

	public void SetSuppressed(bool value)
	{
		suppressed = value;
	}

	public bool IsExpanded()
	{
		return expanded;
	}

	public void SetExpanded(bool value)
	{
		expanded = value;
	}

	/// <summary>
	/// Empties the three lists but keeps them in the table, so callers can still cast and append. A
	/// removed key would make Clear throw NullReferenceException.
	/// </summary>
	public void ClearSections()
	{
		((ArrayList)Sections[TitleFlags.Body]).Clear();
		((ArrayList)Sections[TitleFlags.RowTitle]).Clear();
		((ArrayList)Sections[TitleFlags.ColumnTitle]).Clear();
	}

	public bool IsRoot()
	{
		return isRoot;
	}
}

internal sealed partial class SignedDataBlock : WritableContent
{
	/// <summary>
	/// Computed by CalculateKind in the first constructor and supplied by the caller in the second.
	/// </summary>
	private readonly Asn1Integer kind;

	private readonly Chain callee;

	private readonly SequenceWrapper3 signature;

	private readonly Chain firstArgument;

	private readonly Chain secondArgument;

	private readonly Chain lastArgument;

	/// <summary>
	/// Each of these flags records whether a part is a Converter2. Any of them, or a signature that
	/// is not IsDirect, makes Open produce a CompositeComponent.
	/// </summary>
	private readonly bool firstIsConverted;

	private readonly bool secondIsConverted;

	private readonly bool calleeIsConverted;

	private readonly bool lastIsConverted;

	/// <summary>
	/// callee, signature and lastArgument are required and are checked before CalculateKind runs,
	/// so HasModeThree never sees a null chain. The two middle arguments are optional.
	/// </summary>
	public SignedDataBlock(Chain callee, SequenceWrapper3 signature, Chain firstArgument, Chain secondArgument, Chain lastArgument)
	{
		this.callee = callee ?? throw new ArgumentNullException(StringTable.xjd(-301989429));
		this.signature = signature ?? throw new ArgumentNullException(StringTable.xjd(-301989440));
		this.firstArgument = firstArgument;
		this.secondArgument = secondArgument;
		this.lastArgument = lastArgument ?? throw new ArgumentNullException(StringTable.xjd(-301989571));
		kind = CalculateKind(signature.GetSource(), firstArgument, secondArgument, lastArgument);
		firstIsConverted = this.firstArgument is Converter2;
		secondIsConverted = this.secondArgument is Converter2;
		calleeIsConverted = this.callee is Converter2;
		lastIsConverted = this.lastArgument is Converter2;
	}

	/// <summary>
	/// Same as the other constructor, but takes kind as given instead of computing it.
	/// </summary>
	public SignedDataBlock(Asn1Integer kind, Chain callee, SequenceWrapper3 signature, Chain firstArgument, Chain secondArgument, Chain lastArgument)
	{
		this.kind = kind ?? throw new ArgumentNullException(StringTable.xjd(-301989590));
		this.callee = callee ?? throw new ArgumentNullException(StringTable.xjd(-301989593));
		this.signature = signature ?? throw new ArgumentNullException(StringTable.xjd(-301989604));
		this.firstArgument = firstArgument;
		this.secondArgument = secondArgument;
		this.lastArgument = lastArgument ?? throw new ArgumentNullException(StringTable.xjd(-301989623));
		firstIsConverted = this.firstArgument is Converter2;
		secondIsConverted = this.secondArgument is Converter2;
		calleeIsConverted = this.callee is Converter2;
		lastIsConverted = this.lastArgument is Converter2;
	}

	/// <summary>
	/// null gives null, and an existing block is returned as is. Anything else is read as a
	/// collection through Asn1Collection.FromObject.
	/// </summary>
	public static SignedDataBlock FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		return value as SignedDataBlock ?? new SignedDataBlock(Asn1Collection.FromObject(value));
	}

	/// <summary>
	/// The two factories differ only in reading the expression with Asn1Collection.FromStream or
	/// with FromStreamOptional.
	/// </summary>
	public static SignedDataBlock CreateFromCall(CellRangeExpression expression, bool isExplicit)
	{
		return new SignedDataBlock(Asn1Collection.FromStream(expression, isExplicit));
	}

	public static SignedDataBlock CreateFromCallRaw(CellRangeExpression expression, bool isExplicit)
	{
		return new SignedDataBlock(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public Asn1Integer GetKind()
	{
		return kind;
	}

	public Chain GetCallee()
	{
		return callee;
	}

	public SequenceWrapper3 GetSignature()
	{
		return signature;
	}

	public Chain GetFirstArgument()
	{
		return firstArgument;
	}

	public Chain GetSecondArgument()
	{
		return secondArgument;
	}

	public Chain GetLastArgument()
	{
		return lastArgument;
	}

	/// <summary>
	/// Emits kind, callee and signature, then the first argument under tag 0 and the second under
	/// tag 1 when present, then lastArgument; the capacity of 6 covers every element. Converted
	/// arguments are wrapped in ExpressionFactory and the others in TaggedObject, both with the
	/// first flag false.
	/// </summary>
	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(6);
		vector.aguv(new WritableContent[3] { kind, callee, signature });
		if (firstArgument != null)
		{
			if (firstIsConverted)
			{
				vector.aguv(new ExpressionFactory(false, 0, firstArgument));
			}
			else
			{
				vector.aguv(new TaggedObject(false, 0, firstArgument));
			}
		}
		if (secondArgument != null)
		{
			if (secondIsConverted)
			{
				vector.aguv(new ExpressionFactory(false, 1, secondArgument));
			}
			else
			{
				vector.aguv(new TaggedObject(false, 1, secondArgument));
			}
		}
		vector.aguv(lastArgument);
		if (!signature.IsDirect() || firstIsConverted || secondIsConverted || calleeIsConverted || lastIsConverted)
		{
			return new CompositeComponent(vector);
		}
		return new ArraySequence(vector);
	}

	/// <summary>
	/// Picks the kind in priority order: axfq if any second item matches column 1 or any first item
	/// matches column 3; else axfp if any first item matches column 2; else axfo if a first item
	/// matches column 1, source differs from Defaults.Oid01 or a last item has mode 3; else axfm.
	/// First items matching only columns 1 and 2 give axfp.
	/// </summary>
	private static Asn1Integer CalculateKind(ObjectIdentifier source, Chain firstItems, Chain secondItems, Chain lastItems)
	{
		if (secondItems != null)
		{
			IEnumerator enumerator = secondItems.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					if (CellRangeExpression.FromSourceStrict((WritableContent)enumerator.Current)?.MatchesColumn(1) ?? false)
					{
						return Asn1Integer.axfq;
					}
				}
			}
			finally
			{
				// Disposes the enumerator when it supports disposal, including after an early
				// return.
				IDisposable disposable;
				if ((disposable = enumerator as IDisposable) != null)
				{
					disposable.Dispose();
				}
			}
		}
		bool hasFirstKind = false;
		if (firstItems != null)
		{
			bool hasSecondKind = false;
			foreach (WritableContent item in firstItems)
			{
				CellRangeExpression expression = CellRangeExpression.FromSourceStrict(item);
				if (expression != null)
				{
					if (expression.MatchesColumn(3))
					{
						return Asn1Integer.axfq;
					}
					hasSecondKind = hasSecondKind || expression.MatchesColumn(2);
					hasFirstKind = hasFirstKind || expression.MatchesColumn(1);
				}
			}
			if (hasSecondKind)
			{
				return Asn1Integer.axfp;
			}
		}
		// hasFirstKind stays false when firstItems is null.
		if (hasFirstKind || !Defaults.Oid01.IsSameAs(source) || HasModeThree(lastItems))
		{
			return Asn1Integer.axfo;
		}
		return Asn1Integer.axfm;
	}

	/// <summary>
	/// Returns true at the first item whose mode passes axfu(3); items must not be null.
	/// </summary>
	private static bool HasModeThree(Chain items)
	{
		foreach (WritableContent item in items)
		{
			if (DataFieldDescriptor.FromObject(item).GetMode().axfu(3))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Consumes sequence[index] only when it is a CellRangeExpression matching tag; index then
	/// advances, and isExpression tells whether it was an ExpressionFactory. Otherwise index is
	/// left alone and null is returned, so optional parts can be skipped in order.
	/// </summary>
	private static Chain ReadOptionalTagged(Asn1Collection sequence, ref int index, int tag, out bool isExpression)
	{
		if (index < sequence.Count && sequence[index] is CellRangeExpression expression && expression.MatchesColumn(tag))
		{
			Chain result = Chain.FromStreamLenient(expression, false);
			index++;
			isExpression = expression is ExpressionFactory;
			return result;
		}
		isExpression = false;
		return null;
	}
}

/// <summary>
/// Static helpers for collections; the abstract class only groups them.
/// </summary>
internal abstract class ItemCollector
{
	protected ItemCollector()
	{
	}

	/// <summary>
	/// Adds every match of every non-null source to target in enumeration order. A null sources
	/// adds nothing, but a null target throws ArgumentNullException.
	/// </summary>
	public static void AddMatches<T>(ICollection<T> target, IMatchable<T> matcher, IEnumerable<IMatchEnumerable<T>> sources)
	{
		if (target == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301654745));
		}
		if (sources == null)
		{
			return;
		}
		foreach (IMatchEnumerable<T> source in sources)
		{
			if (source == null)
			{
				continue;
			}
			foreach (T match in source.EnumerateMatches(matcher))
			{
				target.Add(match);
			}
		}
	}

	public static IMatchEnumerable<T> CreateMatchSequence<T>(IEnumerable<T> items)
	{
		return new FilteredSequence<T>(items);
	}

	/// <summary>
	/// Returns the first element even when it is null, so a null result does not prove the sequence
	/// is empty.
	/// </summary>
	public static T FirstOrNull<T>(IEnumerable<T> items) where T : class
	{
		if (items != null)
		{
			foreach (T item in items)
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Falls back to the key itself, so unmapped keys pass through unchanged.
	/// </summary>
	public static T GetValueOrKey<T>(IDictionary<T, T> dictionary, T key)
	{
		if (!dictionary.TryGetValue(key, out var value))
		{
			return key;
		}
		return value;
	}

	public static V GetValueOrDefault<K, V>(IDictionary<K, V> dictionary, K key) where V : class
	{
		if (!dictionary.TryGetValue(key, out var value))
		{
			return null;
		}
		return value;
	}

	/// <summary>
	/// A null collection counts as empty.
	/// </summary>
	public static bool IsNullOrEmpty<T>(ICollection<T> items)
	{
		if (items != null)
		{
			return items.Count < 1;
		}
		return true;
	}

	public static TResult[] SelectArray<T, TResult>(T[] items, Func<T, TResult> selector)
	{
		int length = items.Length;
		TResult[] result = new TResult[length];
		for (int i = 0; i < length; i++)
		{
			result[i] = selector(items[i]);
		}
		return result;
	}

	/// <summary>
	/// If enumeration yields more items than Count, the array write throws
	/// IndexOutOfRangeException. Fewer items throw InvalidOperationException, so a partly filled
	/// array is never returned.
	/// </summary>
	public static TResult[] SelectReadOnly<T, TResult>(IReadOnlyCollection<T> items, Func<T, TResult> selector)
	{
		int count = items.Count;
		int index = 0;
		TResult[] result = new TResult[count];
		foreach (T item in items)
		{
			result[index++] = selector(item);
		}
		if (index != count)
		{
			throw new InvalidOperationException();
		}
		return result;
	}

	public static IEnumerable<T> WrapEnumerable<T>(IEnumerable<T> items)
	{
		return new ReadOnlyEnumerable<T>(items);
	}

	public static ICollection<T> WrapCollection<T>(ICollection<T> items)
	{
		return new ReadOnlyCollectionWrapper<T>(items);
	}

	public static IDictionary<K, V> WrapDictionary<K, V>(IDictionary<K, V> dictionary)
	{
		return new DictionaryAdapter<K, V>(dictionary);
	}

	public static IList<T> WrapList<T>(IList<T> items)
	{
		return new ReadOnlyListWrapper<T>(items);
	}

	public static ISet<T> WrapSet<T>(ISet<T> items)
	{
		return new edr<T>(items);
	}

	/// <summary>
	/// Reads the value, then removes the entry. A key that is found but not removed throws
	/// InvalidOperationException.
	/// </summary>
	public static bool TryRemove<K, V>(IDictionary<K, V> dictionary, K key, out V value)
	{
		if (!dictionary.TryGetValue(key, out value))
		{
			return false;
		}
		if (!dictionary.Remove(key))
		{
			throw new InvalidOperationException();
		}
		return true;
	}

	public static T NextOrThrow<T>(IEnumerator<T> enumerator)
	{
		if (!enumerator.MoveNext())
		{
			throw new InvalidOperationException();
		}
		return enumerator.Current;
	}

	/// <summary>
	/// Deferred: selector runs during enumeration, and again each time the result is enumerated.
	/// </summary>
	public static IEnumerable<TResult> SelectLazy<TSource, TResult>(IEnumerable<TSource> items, Func<TSource, TResult> selector)
	{
		foreach (TSource item in items)
		{
			yield return selector(item);
		}
	}

	/// <summary>
	/// Applies the same count check as SelectReadOnly, without a selector.
	/// </summary>
	public static T[] ToArrayChecked<T>(IReadOnlyCollection<T> items)
	{
		int count = items.Count;
		int index = 0;
		T[] result = new T[count];
		foreach (T item in items)
		{
			result[index++] = item;
		}
		if (index != count)
		{
			throw new InvalidOperationException();
		}
		return result;
	}

	/// <summary>
	/// An empty sequence returns a fixed string. Otherwise the items follow an opening string,
	/// separated by another fixed string, and a closing ']' is appended.
	/// </summary>
	public static string FormatSequence<T>(IEnumerable<T> items)
	{
		IEnumerator<T> enumerator = items.GetEnumerator();
		if (!enumerator.MoveNext())
		{
			return StringTable.xjd(-301358181);
		}
		StringBuilder stringBuilder = new StringBuilder(StringTable.xjd(-301393983));
		stringBuilder.Append(enumerator.Current);
		while (enumerator.MoveNext())
		{
			stringBuilder.Append(StringTable.xjd(-301355181));
			stringBuilder.Append(enumerator.Current);
		}
		stringBuilder.Append(']');
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Leaves an existing entry untouched and returns false where Add would throw.
	/// </summary>
	public static bool TryAdd<K, V>(IDictionary<K, V> dictionary, K key, V value)
	{
		if (dictionary.ContainsKey(key))
		{
			return false;
		}
		dictionary.Add(key, value);
		return true;
	}
}

/// <summary>
/// Forwards array initialisation from a field handle to RuntimeHelpers.InitializeArray through a
/// cached delegate.
/// </summary>
internal static class ArrayInitHelper
{
	private delegate void ArrayInitializeHandler(Array array, RuntimeFieldHandle fieldHandle);

	private static readonly ArrayInitializeHandler initializer = RuntimeHelpers.InitializeArray;

	public static void InitializeArray(Array array, RuntimeFieldHandle fieldHandle)
	{
		// When hvf.bkjn() is true, the field's metadata token is read and discarded; the array is
		// initialised the same way either way.
		if (hvf.bkjn())
		{
			_ = FieldInfo.GetFieldFromHandle(fieldHandle).MetadataToken;
		}
		initializer(array, fieldHandle);
	}
}

/// <summary>
/// Reads an XML entry of a zip archive into a TextEntry, walking child elements and skipping any it
/// does not recognise.
/// </summary>
internal sealed class ConfigParser2
{
	/// <summary>
	/// Returns null when the entry cannot be opened or its root element is empty. Under the root, a
	/// text child of one element sets entry.aruz, with the last such child winning. Another element
	/// yields an Options whose matching children are parsed by ParseItem into options.ycm().
	/// </summary>
	public static TextEntry ParseDocument(ZipArchive archive, string entryName)
	{
		XmlTokenReader reader = StreamHelper.OpenEntry(archive, entryName, true);
		if (reader == null)
		{
			return null;
		}
		reader.MoveToContent();
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return null;
		}
		TextEntry entry = new TextEntry();
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (!(name == StringTable.xjd(-301426283)))
			{
				if (name == StringTable.xjd(-301426298))
				{
					reader.Read();
					Options options = new Options();
					entry.options = options;
					while (DocumentHelpers.AdvanceToStart(reader))
					{
						if (reader.GetQualifiedName() == StringTable.xjd(-301426191))
						{
							ParseItem(reader, options.ycm());
						}
						else
						{
							reader.SkipElementContent();
						}
					}
				}
				else
				{
					reader.SkipElementContent();
				}
				continue;
			}
			reader.Read();
			while (DocumentHelpers.AdvanceToStart(reader))
			{
				if (reader.GetQualifiedName() == StringTable.xjd(-301361690))
				{
					entry.aruz = reader.ReadElementText();
				}
				else
				{
					reader.SkipElementContent();
				}
			}
		}
		return entry;
	}

	/// <summary>
	/// Builds one hsl from an element. Two attributes fill bjuu and bjuw, a child's text fills
	/// bjux, and another child's attribute fills bjuy. Nested elements with the same name as the
	/// items under options are parsed recursively into bjuz. The item joins items only after its
	/// children are read, so its nested items are already in bjuz.
	/// </summary>
	private static void ParseItem(XmlTokenReader reader, List<hsl> items)
	{
		hsl item = new hsl();
		item.bjuu = reader.GetAttributeValue(StringTable.xjd(-301379500), null);
		string text = reader.GetAttributeValue(StringTable.xjd(-301426206), null);
		if (!string.IsNullOrEmpty(text))
		{
			// int.Parse throws FormatException on a non-numeric value, while an absent or empty
			// attribute leaves bjuw unchanged.
			item.bjuw = int.Parse(text);
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (!(name == StringTable.xjd(-301426222)))
			{
				if (name == StringTable.xjd(-301426237))
				{
					item.bjuy = reader.GetAttributeValue(StringTable.xjd(-301426371), null);
					reader.SkipElementContent();
				}
				else if (name == StringTable.xjd(-301426191))
				{
					ParseItem(reader, item.bjuz);
				}
				else
				{
					reader.SkipElementContent();
				}
			}
			else
			{
				reader.Read();
				while (DocumentHelpers.AdvanceToStart(reader))
				{
					if (reader.GetQualifiedName() == StringTable.xjd(-301361690))
					{
						item.bjux = reader.ReadElementText();
					}
					else
					{
						reader.SkipElementContent();
					}
				}
			}
		}
		items.Add(item);
	}
}
