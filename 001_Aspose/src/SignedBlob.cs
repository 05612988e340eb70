using System;

/// <summary>
/// Wraps a dwr packet, with an optional trust packet, and streams data through an IBinaryChannel.
/// InitializeEngine must run before any write, because it creates and configures the channel. The
/// Write methods send length-prefixed headers and bodies, then Finish appends the packet's
/// signature data and returns the channel's TryWrite result for ComputeSignature. With status 1,
/// line endings become CR LF. Other members read packet fields, serialize the packet and merge two
/// packets that share a key.
/// </summary>
internal sealed class SignedBlob
{
    private readonly dwr packet;

    /// <summary>
    /// Status is read once at construction and drives line-ending handling, while GetStatus reads
    /// the packet again.
    /// </summary>
    private readonly int status;

    private readonly KeyTrustPacket trustPacket;

    /// <summary>
    /// Created on the first InitializeEngine call and kept, so later calls only reconfigure it.
    /// </summary>
    private IBinaryChannel channel;

    /// <summary>
    /// Previous byte in line-ending mode, so a CR ending one write and an LF starting the next
    /// count as one break.
    /// </summary>
    private byte lastByte = 0;
    /// <summary>
    /// Takes the source's bxqz context, which must be a dwr; otherwise ToPacket throws an
    /// IOException naming it.
    /// </summary>
    internal SignedBlob(BlockSource source)		
		: this(ToPacket(source.bxqz()))
	{
	}
    
    internal SignedBlob(dwr packet)
        : this(packet, (KeyTrustPacket)null)
	{
	}

    internal SignedBlob(dwr packet, KeyTrustPacket trust)
	{
        this.packet = packet ?? throw new System.ArgumentNullException(StringTable.xjd(-301790012));
		status = this.packet.apby();
		trustPacket = trust;
	}

    private static dwr ToPacket(ContextBase2 context)
	{
		dwr result = context as dwr;
		if(result != null)
		{
			return result;
		}
		throw new System.IO.IOException(StringTable.xjd(-301780050) + context);
	}
	public int GetSize()
	{
		return packet.apbx();
	}

    public BinaryKindTag GetAlgorithm()
	{
		return packet.apcd();
	}

    public HashKind GetDomain()
	{
		return packet.apce();
	}

    public byte[] GetSecret()
    {
        return packet.apca();
    }

    public bool IsValidType()
    {
        return IsRangeStatus(this.GetStatus());
    }
    
    /// <summary>
    /// Resets the line-ending state; a CustomException from Configure is rethrown as
    /// ComputeException.
    /// </summary>
    public void InitializeEngine(RangeSpec spec)
    {
        lastByte = 0;
		FlagOperand operand = spec.apre();
		
		if(channel == null)
		{
            channel = HashFactory.blwm(packet.apcd(), packet.apce(), operand);
		}
		try
		{
            channel.Configure(false, (CipherParameters)operand);
        }
        catch (CustomException ex)
        {
            throw new ComputeException(StringTable.xjd(-301778946), ex);
        }
    }
    
    public void WriteByte(byte value)
	{
        if (status == 1)
        {
            this.WriteNormalizedByte(value);
            return;
        }
        channel.WriteByte(value);
	}

    /// <summary>
    /// CR becomes CR LF, an LF right after a CR is dropped, and a lone LF becomes CR LF: a LF b and
    /// a CR LF b both send a, CR, LF, b.
    /// </summary>
    private void WriteNormalizedByte(byte value)
	{
        if (value == 13)
        {
            WriteLineBreak();
        }
        else if (value == 10)
        {
            if (lastByte != 13)
            {
                WriteLineBreak();
            }
        }
        else
        {
            channel.WriteByte(value);
        }
        lastByte = value;
	}

    private void WriteLineBreak()
    {
        channel.WriteByte(13);
        channel.WriteByte(10);
    }
    
	public void WriteBytes(byte[] data)
	{
		this.WriteRange(data, 0, data.Length);
	}

	/// <summary>
	/// In line-ending mode each byte from offset up to offset+count goes through normalization; a
	/// count of zero writes nothing.
	/// </summary>
	public void WriteRange(byte[] data, int offset, int count)
	{
		if(status == 1)
		{
			int end = offset + count;
			for(int index = offset; index != end; index++)
			{
				this.WriteNormalizedByte(data[index]);
			}
		}
		else
		{
			channel.WriteBytes(data, offset, count);
		}
	}

	public bool Finish()
	{
		byte[] signatureData = this.GetSignatureData();
		// Signature data goes straight to the channel, so it is never line-normalized.
		channel.WriteBytes(signatureData, 0, signatureData.Length);

		return channel.TryWrite(ComputeSignature());
	}
	/// <summary>
	/// Writes the tag byte, then the data length as four big-endian bytes, then the data: 300 bytes
	/// under tag 180 send 180, 0, 0, 1, 44.
	/// </summary>
	private void WriteTagged(int tag, byte[] data)
	{
		this.WriteBytes(new byte[]{(byte)tag, (byte)((data.Length >> 24)), (byte)((data.Length >> 16)), (byte)((data.Length >> 8)), (byte)data.Length});
		this.WriteBytes(data);
	}
    
	/// <summary>
	/// Writes byte 153, then the encoded key's length as two big-endian bytes, then the encoding;
	/// 270 bytes give 153, 1, 14.
	/// </summary>
	private void WriteKeyHeader(RangeSpec key)
	{
		byte[] encoded = GetEncoded(key);
		
		this.WriteBytes(new byte[]{153, (byte)((encoded.Length >> 8)), (byte)encoded.Length});

		this.WriteBytes(encoded);
	}

    /// <summary>
    /// The key header is written before the try, so only certificate encoding failures become
    /// ComputeException; the items are concatenated in order and sent under tag 209.
    /// </summary>
    public bool WriteCertificates(StyleSetCollection certificates, RangeSpec key)
	{
		this.WriteKeyHeader(key);
		try
		{
			System.IO.MemoryStream stream = new System.IO.MemoryStream();
			TaggedPayload2[] items = certificates.auej();
			int count = items.Length;
		    for (int index = 0; index < count; index++)
			{
				TaggedPayload2 item = items[index];
				item.WriteTo(stream);
			}
            this.WriteTagged(209, stream.ToArray());
		}
        catch (System.IO.IOException ex)
		{
            throw new ComputeException(StringTable.xjd(-301790159), ex);
        }
		return Finish();
	}
    
	public bool WriteText(string text, RangeSpec key)
	{
		this.WriteKeyHeader(key);
		this.WriteTagged(180, TextCodec2.ncn(text));

		return Finish();
	}
    
	public bool WriteTwoKeys(RangeSpec first, RangeSpec second)
	{
		this.WriteKeyHeader(first);
		this.WriteKeyHeader(second);
		
		return Finish();
	}

	public bool WriteCommand(RangeSpec key)
	{
        int kind = this.GetStatus();
        if (kind != 32 && kind != 40)
        {
            throw new System.InvalidOperationException(StringTable.xjd(-301790187));
        }
		this.WriteKeyHeader(key);
		return Finish();
	}
	public int GetStatus()
	{
		return packet.apby();
	}
	public long GetLongValue()
	{
		return packet.apbz();
	}
	public System.DateTime GetCreationTime()
	{
		return UnixTime.UnixMilliseconds(packet.apcj());
	}
	public byte[] GetSignatureData()
	{
		return packet.apcc();
	}
	public bool HasAttributes()
	{
		return packet.apch() != null || packet.apci() != null;
	}
	public PropertyCollection3 GetAttributesA()
	{
		return ToCollection(packet.apch());
	}
	public PropertyCollection3 GetAttributesB()
	{
		return ToCollection(packet.apci());
	}
	/// <summary>
	/// A null block array gives a null collection, so GetAttributesA and GetAttributesB may return
	/// null.
	/// </summary>
	private static PropertyCollection3 ToCollection(EncodedBlock[] blocks)
	{
		if (blocks != null)
		{
			return new PropertyCollection3(blocks);
		}
		return null;
	}
    internal byte[] GetSecretData()
    {
        return packet.apcb();
    }
	public byte[] ComputeSignature()
	{
		// With no values the packet's raw apcg bytes are used. One value gives its cjlr bytes. Two
		// values give a fixed-width pair for EdDsa, or a DER SEQUENCE of two INTEGERs otherwise.
		FieldElement[] values = packet.apcf();
		byte[] result;
		if (values != null)
		{
			if (values.Length == 1)
			{
				result = values[0].zfn().cjlr();
			}
			else
			{
				if (this.GetAlgorithm() == BinaryKindTag.EdDsa)
				{
					if (values.Length != 2)
					{
						throw new System.InvalidOperationException();
					}
					Org.BouncyCastle.Math.BigInteger first = values[0].zfn();
					Org.BouncyCastle.Math.BigInteger second = values[1].zfn();
					// A first value passing these cjlc, cjlj and cjkb checks is encoded alone,
					// after cjln(918), into an agxf-length buffer.
					if (first.cjlc() == 918 && second.Equals(Org.BouncyCastle.Math.BigInteger.cjkb) && first.cjlj(912).Equals(Org.BouncyCastle.Math.BigInteger.cjla(64)))
					{
						byte[] encoded = new byte[CipherCore3.agxf];
						BigIntegerGenerator.ToBytesInto(first.cjln(918), encoded, 0, encoded.Length);
						result = encoded;
					}
					else
					{
						// Otherwise both values must pass the 256 limit on cjlc, and each goes
						// into its own 32-byte half of the azrz buffer, at offsets 0 and 32.
						if (first.cjlc() > 256 || second.cjlc() > 256)
						{
							throw new ComputeException(StringTable.xjd(-301790098));
						}
						byte[] encoded = new byte[CryptoConstants.azrz];
						BigIntegerGenerator.ToBytesInto(values[0].zfn(), encoded, 0, 32);
						BigIntegerGenerator.ToBytesInto(values[1].zfn(), encoded, 32, 32);
						result = encoded;
					}
				}
				else
				{
					if (values.Length != 2)
					{
						throw new System.InvalidOperationException();
					}
					try
					{
						result = new DerSequence(new Asn1Integer(values[0].zfn()), new Asn1Integer(values[1].zfn())).ToBytes();
					}
					catch (System.IO.IOException ex)
					{
						throw new ComputeException(StringTable.xjd(-301789782), ex);
					}
				}
			}
		}
		else
		{
			result = packet.apcg();
		}
		return result;
	}

    public byte[] ToBytes()
    {
        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        this.WriteTo(stream);
        return stream.ToArray();
    }

    public void WriteTo(System.IO.Stream stream)
    {
        this.WriteToCore(stream, false);
    }

    public void WriteToCore(System.IO.Stream stream, bool excludeTrust)
    {
        // With excludeTrust set, a packet with either attribute collection passing HasItems is not
        // written at all. Otherwise the packet is encoded, and the trust packet follows unless it
        // is excluded or absent.
        if (excludeTrust && (HasItems(GetAttributesA()) || HasItems(GetAttributesB())))
        {
            return;
        }

        EncodingWriter writer = EncodingWriter.bbjf(stream);
        packet.msq(writer);

        if (!excludeTrust)
        {
            trustPacket?.msq(writer);
        }
    }

    private static byte[] GetEncoded(RangeSpec key)
    {
        try
        {
            return key.apqj.msp();
        }
        catch (System.IO.IOException ex)
        {
            throw new ComputeException(StringTable.xjd(-301789816), ex);
        }
    }

    public static bool IsRangeStatus(int value)
    {
        // Unsigned wrap makes one comparison cover 16 through 19: 15 becomes 4294967295 and fails,
        // and 19 becomes 3 and passes.
        if ((uint)(value - 16) <= 3u)
        {
            return true;
        }
        return false;
    }
    private static bool HasItems(PropertyCollection3 collection)
	{
		return collection != null && !collection.IsFlagFourClear();
	}

    public static bool SameKey(SignedBlob first, SignedBlob second)
	{
		return ArrayCopier.acro(first.packet.apcg(), second.packet.apcg());
	}
    
	/// <summary>
	/// Keeps the first packet's B blocks in order and appends those of the second packet that are
	/// not already present by Equals. All other fields come from the first packet, and no trust
	/// packet is carried over.
	/// </summary>
	public static SignedBlob Combine(SignedBlob first, SignedBlob second)
	{
		if (!SameKey(first, second))
		{
			throw new System.ArgumentException(StringTable.xjd(-301789719));
		}
		EncodedBlock[] firstBlocks = first.GetAttributesB().GetItemsInternal();
		
		System.Collections.Generic.List<EncodedBlock> list = new System.Collections.Generic.List<EncodedBlock>(firstBlocks);
		EncodedBlock[] secondBlocks = second.GetAttributesB().GetItemsInternal();
		foreach(EncodedBlock block in secondBlocks)
		{
			if(!list.Contains(block))
			{
				list.Add(block);
			}
		}
		EncodedBlock[] merged = list.ToArray();
		return new SignedBlob(new dwr(first.GetStatus(), first.GetLongValue(), first.GetAlgorithm(), first.GetDomain(), first.GetAttributesA().GetItemsInternal(), merged, first.GetSecret(), first.packet.apcf()));
	}
}
