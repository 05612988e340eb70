/*
 * Represents a secret key packet: one constructor parses it from a BlockSource, the others build
 * it from parts, and ToBytes5 and WriteContent serialise it again. The usage octet m_usage decides
 * the layout. Values 255, 254 and 253 are followed by a cipher byte, 253 also by an AEAD mode
 * byte, and then a PacketAlgorithm; most protected cases then carry a salt, and the rest is key
 * data. The owner version changes the framing: the length-prefixed version adds a count byte and a
 * 4-byte data length, and the extended version adds a count byte when usage is nonzero plus a
 * length byte before the PacketAlgorithm.
 */
using System;
using System.IO;

internal class SecretKeyPacketBase : BinaryWritable
{
    internal SecretKeyPacketBase(BlockSource input) : this(input, false)
    {
    }

    internal SecretKeyPacketBase(BlockSource input, bool newFormat) : this(BlockKey.SecretKey, input, newFormat)
    {
    }

    /// <summary>
    /// Parses in a fixed order: owner key, usage, optional count byte, cipher, AEAD mode,
    /// parameters, salt, data. A SecretSubkeyPacket instance reads its owner as a
    /// PublicSubkeyPacket, and any other instance as an OwnerHandle.
    /// </summary>
    internal SecretKeyPacketBase(BlockKey tag, BlockSource input, bool newFormat) : base(tag, newFormat)
    {
        if (this is SecretSubkeyPacket)
        {
            this.m_owner = new PublicSubkeyPacket(input, newFormat);
        }
        else
        {
            this.m_owner = new OwnerHandle(input, newFormat);
        }
        long length;
        byte version = this.m_owner.GetVersion();
        this.m_usage = input.ReadOctet();
        // The count byte in front of the parameter block is read and discarded; the fields that
        // follow are parsed directly instead.
        if (version == OwnerHandle.LengthPrefixedVersion || (version == OwnerHandle.ExtendedVersion && this.m_usage != 0))
        {
            input.ReadOctet();
        }
        // Usage 255, 254 and 253 carry an explicit cipher byte; for any other usage value, that
        // value itself is cast to CipherAlgorithm2.
        if (this.m_usage == 255 || this.m_usage == 254 || this.m_usage == 253)
        {
            this.m_keyType = (CipherAlgorithm2)input.ReadOctet();
        }
        else
        {
            this.m_keyType = (CipherAlgorithm2)this.m_usage;
        }
        if (this.m_usage == 253)
        {
            this.m_hashType = (AeadMode)input.ReadOctet();
        }
        // For the extended version with usage 254 or 253, the parameters have a one-byte length
        // and are parsed from exactly that many bytes in a separate stream. A parse error there is
        // rethrown as InvalidFileFormatException.
        if (version == OwnerHandle.ExtendedVersion && (this.m_usage == 254 || this.m_usage == 253))
        {
            byte[] buffer = new byte[input.ReadOctet()];
            input.ReadExactly(buffer);
            try
            {
                this.m_extraData = new PacketAlgorithm(new MemoryStream(buffer, false));
            }
            catch (InvalidPacketException ex)
            {
                throw new InvalidFileFormatException(StringTable.GetString(-301786477), ex);
            }
        }
        else if (this.m_usage == 255 || this.m_usage == 254 || this.m_usage == 253)
        {
            // Otherwise the parameters are parsed straight from input, with no length bound.
            this.m_extraData = new PacketAlgorithm((Stream)input);
        }
        if (this.m_usage == 253)
        {
            try
            {
                // For usage 253 the salt size comes from the AEAD mode; an unknown mode makes
                // GetNonceSize throw ArgumentException, which is reported as
                // InvalidFileFormatException.
                this.m_salt = new byte[AeadModeHelper.GetNonceSize(this.m_hashType)];
            }
            catch (ArgumentException ex2)
            {
                throw new InvalidFileFormatException(StringTable.GetString(-301786376), ex2);
            }
            input.ReadExactly(this.m_salt);
        }
        else if (!(this.m_extraData != null && this.m_extraData.GetKind() == 101 && this.m_extraData.GetProtectionMode() == 1) && this.m_usage != 0)
        {
            // With any nonzero usage other than 253, a salt is read unless the parameters report
            // kind 101 with protection mode 1. Ciphers ordered before Aes128 in the enum get 8
            // bytes, and Aes128 or later get 16.
            if (this.m_keyType < CipherAlgorithm2.Aes128)
            {
                this.m_salt = new byte[8];
            }
            else
            {
                this.m_salt = new byte[16];
            }
            input.ReadExactly(this.m_salt);
        }
        if (version == OwnerHandle.LengthPrefixedVersion)
        {
            // The length-prefixed version stores a 32-bit data length that leaves out 2 bytes when
            // usage is 255 or 0, so 2 is added back: a stored 30 reads 32 bytes. Lengths above
            // MaxDataLength are rejected before the buffer is allocated.
            length = BufferUtil.ReadUInt32(input);
            if (this.m_usage == 255 || this.m_usage == 0)
            {
                length += 2L;
            }
            if (length > OwnerHandle.MaxDataLength)
            {
                throw new InvalidFileFormatException(string.Format(StringTable.GetString(-301786405), length, OwnerHandle.MaxDataLength));
            }
            this.m_data = new byte[(int)length];
            input.ReadExactly(this.m_data);
        }
        else
        {
            // Other versions take everything left in input as the data.
            this.m_data = input.ReadAll();
        }
    }

    public SecretKeyPacketBase(OwnerHandle owner, CipherAlgorithm2 keyType, PacketAlgorithm extraData, byte[] salt, byte[] data) : this(BlockKey.SecretKey, owner, keyType, extraData, salt, data)
    {
    }

    /// <summary>
    /// Usage defaults to 255 when a cipher is given and to 0 for CipherAlgorithm2.None.
    /// </summary>
    internal SecretKeyPacketBase(BlockKey tag, OwnerHandle owner, CipherAlgorithm2 keyType, PacketAlgorithm extraData, byte[] salt, byte[] data) : this(tag, owner, keyType, AeadMode.None, keyType != CipherAlgorithm2.None ? 255 : 0, extraData, salt, data)
    {
    }

    public SecretKeyPacketBase(OwnerHandle owner, CipherAlgorithm2 keyType, int usage, PacketAlgorithm extraData, byte[] salt, byte[] data) : this(BlockKey.SecretKey, owner, keyType, AeadMode.None, usage, extraData, salt, data)
    {
    }

    public SecretKeyPacketBase(OwnerHandle owner, CipherAlgorithm2 keyType, AeadMode hashType, int usage, PacketAlgorithm extraData, byte[] salt, byte[] data) : this(BlockKey.SecretKey, owner, keyType, hashType, usage, extraData, salt, data)
    {
    }

    /// <summary>
    /// Builds the packet from parts without checking salt size or data. It rejects parameters of
    /// kind 4 unless usage is 253, and it rejects usage 255 with the extended owner version. The
    /// salt passes through ArrayCopier.Clone, as it does again in GetSalt, while data is kept as
    /// the given reference.
    /// </summary>
    internal SecretKeyPacketBase(BlockKey tag, OwnerHandle owner, CipherAlgorithm2 keyType, AeadMode hashType, int usage, PacketAlgorithm extraData, byte[] salt, byte[] data) : base(tag, owner.IsNewFormat())
    {
        this.m_owner = owner;
        this.m_keyType = keyType;
        this.m_hashType = hashType;
        this.m_usage = usage;
        this.m_extraData = extraData;
        this.m_salt = ArrayCopier.Clone(salt);
        this.m_data = data;
        if (extraData != null && extraData.GetKind() == 4 && usage != 253)
        {
            throw new ArgumentException(StringTable.GetString(-301786582));
        }
        if (owner.GetVersion() == OwnerHandle.ExtendedVersion && usage == 255)
        {
            throw new ArgumentException(StringTable.GetString(-301786512));
        }
    }

    public CipherAlgorithm2 GetKeyType()
    {
        return this.m_keyType;
    }

    public AeadMode GetHashType()
    {
        return this.m_hashType;
    }

    public int GetCipherId()
    {
        return this.m_usage;
    }

    public byte[] GetSalt()
    {
        return ArrayCopier.Clone(this.m_salt);
    }

    public PacketAlgorithm GetExtraData()
    {
        return this.m_extraData;
    }

    public OwnerHandle GetAlgorithm()
    {
        return this.m_owner;
    }

    public byte[] GetData()
    {
        return this.m_data;
    }

    /// <summary>
    /// Serialises the body in parse order: owner encoding, usage byte, an optional one-byte count
    /// of the parameter block, the block itself, then the data.
    /// </summary>
    public byte[] ToBytes5()
    {
        MemoryStream memoryStream = new MemoryStream();
        EncodingWriter writer = new EncodingWriter(memoryStream);
        try
        {
            writer.WriteBytes(this.m_owner.GetEncoded());
            writer.WriteByte((byte)this.m_usage);
            byte[] bytes = this.GetBytes();
            if (this.m_owner.GetVersion() == OwnerHandle.LengthPrefixedVersion || (this.m_owner.GetVersion() == OwnerHandle.ExtendedVersion && this.m_usage != 0))
            {
                writer.WriteBytes(new byte[]
                {
                    (byte)bytes.Length
                });
            }
            writer.WriteBytes(bytes);
            // Null or empty data writes nothing, not even the length-prefixed version's 4-byte
            // length.
            if (this.m_data != null && this.m_data.Length != 0)
            {
                if (this.m_owner.GetVersion() == OwnerHandle.LengthPrefixedVersion)
                {
                    int num = this.m_data.Length;
                    // Reverse of the parser's +2: for usage 255 or 0 the written length is 2 less
                    // than the data length, so 32 bytes are stored as 30.
                    if (this.m_usage == 255 || this.m_usage == 0)
                    {
                        num -= 2;
                    }
                    BufferUtil.WriteUInt32((Stream)writer, (uint)num);
                }
                writer.WriteBytes(this.m_data);
            }
        }
        finally
        {
            ((IDisposable)writer).Dispose();
        }
        return memoryStream.ToArray();
    }

    /// <summary>
    /// Builds the parameter block: cipher byte, AEAD mode byte for usage 253, the PacketAlgorithm
    /// encoding (preceded by a one-byte length for the extended version), and then the salt if it
    /// is set. For usage 255, 254 or 253, m_extraData must be non-null here.
    /// </summary>
    private byte[] GetBytes()
    {
        MemoryStream memoryStream = new MemoryStream();
        if (this.m_usage == 255 || this.m_usage == 254 || this.m_usage == 253)
        {
            memoryStream.WriteByte((byte)this.m_keyType);
            if (this.m_usage == 253)
            {
                memoryStream.WriteByte((byte)this.m_hashType);
            }
            byte[] array = this.m_extraData.GetEncoded();
            if (this.m_owner.GetVersion() == OwnerHandle.ExtendedVersion)
            {
                memoryStream.WriteByte((byte)array.Length);
            }
            memoryStream.Write(array, 0, array.Length);
        }
        if (this.m_salt != null)
        {
            memoryStream.Write(this.m_salt, 0, this.m_salt.Length);
        }
        return memoryStream.ToArray();
    }

    /// <summary>
    /// Wraps the body from ToBytes5 in a packet using this instance's format flag and tag.
    /// </summary>
    public override void WriteContent(EncodingWriter writer)
    {
        writer.WritePacket(this.IsNewFormat(), this.GetPacketTag(), this.ToBytes5());
    }

    private OwnerHandle m_owner;

    private readonly byte[] m_data;

    private int m_usage;

    private CipherAlgorithm2 m_keyType;

    private AeadMode m_hashType;

    private PacketAlgorithm m_extraData;

    private byte[] m_salt;
}
