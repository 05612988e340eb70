/*
 * Models one versioned block tied to a font as a flat set of 16-bit fields, four byte and word
 * arrays, and an accessor for each. An instance is either built with fixed defaults at version 3
 * or tied to a source range and filled by the reader override. That override reads the fields in a
 * fixed big-endian order gated by version, and Serialize writes them back in the same order when
 * the instance owns its source. ScaleParameters and LoadBaseMetrics adjust the size-like fields,
 * and the copy override takes every field from another instance of the same type.
 */
using System;
using System.IO;
internal sealed class EncryptionContext : DataBlock7
{
    private ushort version;
    private short secondaryScale;
    private ushort threshold;
    private ushort roundCount;
    private ushort blockSize;
    private short coefficient1;
    private short coefficient2;
    private short coefficient3;
    private short coefficient4;
    private short coefficient5;
    private short coefficient6;
    private short coefficient7;
    private short coefficient8;
    private short coefficient9;
    private short coefficient10;
    private short offset;
    private ushort flags;
    private ushort padding;
    private ushort modulus;
    private short baseScale;
    private short baseOffset;
    private short baseAdvance;
    private ushort scaledWidth;
    private ushort negatedOffset;
    private short extraScale;
    private short extraOffset;
    private ushort extraFlags;
    private ushort extraPadding;
    private ushort extraCount;
    private ushort trailerA;
    private ushort trailerB;
    /// <summary>
    /// Exactly ten bytes are read into this array, and Serialize writes its full length, so it must
    /// stay ten bytes long for a written block to read back in step.
    /// </summary>
    private byte[] keyBuffer = new byte[10];
    /// <summary>
    /// Four 32-bit words, read with ReadUInt32 and written with WriteTag; SetWorkingKey enforces
    /// the length of four.
    /// </summary>
    private uint[] workingKey = new uint[4];
    /// <summary>
    /// Four bytes read and written as a raw run after the working key.
    /// </summary>
    private byte[] tailBlock = new byte[4];
    /// <summary>
    /// Two words present only from version 1 on; older blocks get zeros here.
    /// </summary>
    private uint[] extraState = new uint[2];

    /// <summary>
    /// Creates a fresh block with built-in defaults at version 3, so Serialize later writes the
    /// base fields, the extra-state words and the five extra fields but no trailers. Only bytes 0
    /// and 2 of the key buffer are set; the other bytes stay zero, as do the working key, trailerA
    /// and trailerB.
    /// </summary>
    internal EncryptionContext(ComponentRegistry3 registry, OpenTypeFont font) : base(registry, font)
    {
        version = 3;
        flags = 64;
        blockSize = 8;
        extraOffset = 0;
        offset = 0;
        baseScale = 1434;
        baseOffset = -410;
        baseAdvance = 205;
        extraScale = 1024;
        extraPadding = 32;
        extraFlags = 0;
        padding = 32;
        modulus = 64258;
        extraCount = 0;
        threshold = 400;
        roundCount = 5;
        scaledWidth = 1716;
        negatedOffset = 418;
        secondaryScale = 1072;
        coefficient10 = 530;
        coefficient9 = 102;
        coefficient3 = 0;
        coefficient1 = 1434;
        coefficient4 = 283;
        coefficient2 = 1331;
        coefficient7 = 0;
        coefficient5 = 1434;
        coefficient8 = 977;
        coefficient6 = 1331;
        extraState[0] = 0u;
        extraState[1] = 0u;
        workingKey[0] = 0u;
        workingKey[1] = 0u;
        keyBuffer[0] = 2;
        keyBuffer[2] = 5;
    }

    /// <summary>
    /// Ties the block to a source range; scalar fields stay zero and the arrays keep their
    /// zero-filled initializers until the reader override fills them.
    /// </summary>
    internal EncryptionContext(FallbackChainNode node, uint tag, uint start, uint size) : base(node, tag, start, size)
    {
    }

    /// <summary>
    /// Rescales the size-like fields by newScale over the current baseScale and moves baseScale
    /// itself to about newScale, so a later call measures from the new base. Each product is
    /// truncated toward zero: with the defaults and newScale 2048 the factor is about 1.428, so
    /// baseOffset -410 becomes -585 and baseAdvance 205 becomes 292. Version, threshold, round
    /// count, block size, offset, flags, padding, modulus, the arrays and the other extra fields
    /// are not touched.
    /// </summary>
    internal void ScaleParameters(short newScale)
    {
        // A zero base would make the factor infinite or NaN, so the call does nothing instead.
        if (baseScale == 0)
        {
            return;
        }
        float factor = (float)newScale / (float)baseScale;
        baseScale = (short)(baseScale * factor);
        baseOffset = (short)(baseOffset * factor);
        baseAdvance = (short)(baseAdvance * factor);
        extraScale = (short)(extraScale * factor);
        scaledWidth = (ushort)(scaledWidth * factor);
        negatedOffset = (ushort)(negatedOffset * factor);
        secondaryScale = (short)(secondaryScale * factor);
        coefficient10 = (short)(coefficient10 * factor);
        coefficient9 = (short)(coefficient9 * factor);
        coefficient3 = (short)(coefficient3 * factor);
        coefficient1 = (short)(coefficient1 * factor);
        coefficient4 = (short)(coefficient4 * factor);
        coefficient2 = (short)(coefficient2 * factor);
        coefficient7 = (short)(coefficient7 * factor);
        coefficient5 = (short)(coefficient5 * factor);
        coefficient8 = (short)(coefficient8 * factor);
        coefficient6 = (short)(coefficient6 * factor);
    }
    /// <summary>
    /// The same decoded string is returned for every instance and is used in the copy error
    /// message.
    /// </summary>
    public static string GetKindName()
    {
        return StringDecoder2.GetString(1580594259);
    }
    public ushort GetVersion()
    {
        return version;
    }
    public short GetSecondaryScale()
    {
        return secondaryScale;
    }
    public ushort GetThreshold()
    {
        return threshold;
    }
    internal void SetThreshold(ushort a)
    {
        threshold = a;
    }
    public ushort GetRoundCount()
    {
        return roundCount;
    }
    internal void SetRoundCount(ushort a)
    {
        roundCount = a;
    }
    public ushort GetBlockSize2()
    {
        return blockSize;
    }
    internal void SetBlockSize(ushort a)
    {
        blockSize = a;
    }
    public short GetCoefficient1()
    {
        return coefficient1;
    }
    public short GetCoefficient2()
    {
        return coefficient2;
    }
    public short GetCoefficient3()
    {
        return coefficient3;
    }
    public short GetCoefficient4()
    {
        return coefficient4;
    }
    public short GetCoefficient5()
    {
        return coefficient5;
    }
    public short GetCoefficient6()
    {
        return coefficient6;
    }
    public short GetCoefficient7()
    {
        return coefficient7;
    }
    public short GetCoefficient8()
    {
        return coefficient8;
    }
    public short GetCoefficient9()
    {
        return coefficient9;
    }
    public short GetCoefficient10()
    {
        return coefficient10;
    }
    public short GetOffset()
    {
        return offset;
    }
    /// <summary>
    /// Returns the live array, so changes made by the caller change this block's state.
    /// </summary>
    public byte[] GetKeyBuffer()
    {
        return keyBuffer;
    }
    internal void SetKeyBuffer(byte[] a)
    {
        keyBuffer = a;
    }
    public uint[] GetWorkingKey()
    {
        return workingKey;
    }
    internal void SetWorkingKey(uint[] a)
    {
        // Rejects any array that is not exactly four words long, since the reader, writer and copy
        // all index words 0 to 3; the array is stored by reference, not copied.
        if (a.Length != 4)
        {
            throw new InvalidSeriesException(StringDecoder2.GetString(1580469186));
        }
        workingKey = a;
    }
    public byte[] GetTailBlock()
    {
        return tailBlock;
    }
    public ushort GetFlags()
    {
        return flags;
    }
    internal void SetFlags(ushort a)
    {
        flags = a;
    }
    public ushort GetPadding()
    {
        return padding;
    }
    public ushort GetModulus()
    {
        return modulus;
    }
    public short GetBaseScale()
    {
        return baseScale;
    }
    internal void SetBaseScale(short a)
    {
        baseScale = a;
    }
    public short GetBaseOffset()
    {
        return baseOffset;
    }
    internal void SetBaseOffset(short a)
    {
        baseOffset = a;
    }
    public short GetBaseAdvance()
    {
        return baseAdvance;
    }
    public ushort GetScaledWidth()
    {
        return scaledWidth;
    }
    internal void SetScaledWidth(ushort a)
    {
        scaledWidth = a;
    }
    public ushort GetNegatedOffset()
    {
        return negatedOffset;
    }
    internal void SetNegatedOffset(ushort a)
    {
        negatedOffset = a;
    }
    public uint[] GetExtraState()
    {
        return extraState;
    }
    public short GetExtraScale()
    {
        return extraScale;
    }
    internal void SetExtraScale(short a)
    {
        extraScale = a;
    }
    public short GetExtraOffset()
    {
        return extraOffset;
    }
    internal void SetExtraOffset(short a)
    {
        extraOffset = a;
    }
    public ushort GetExtraFlags()
    {
        return extraFlags;
    }
    public ushort GetExtraPadding()
    {
        return extraPadding;
    }
    public ushort GetExtraCount()
    {
        return extraCount;
    }
    public ushort GetTrailerA()
    {
        return trailerA;
    }
    public ushort GetTrailerB()
    {
        return trailerB;
    }
    public CharacterFlags CreateBlockHandle()
    {
        // A zero block size selects the parameterless constructor instead of passing zero on.
        if (blockSize == 0)
        {
            return new CharacterFlags();
        }
        return new CharacterFlags(blockSize);
    }
    internal void SetPadding(ushort a)
    {
        padding = a;
    }
    internal void SetModulus(ushort a)
    {
        modulus = a;
    }
    internal void ResetExtraOffset(short a)
    {
        extraOffset = a;
    }
    internal void SetExtraPadding(ushort a)
    {
        extraPadding = a;
    }
    internal void SetSecondaryScale(short a)
    {
        secondaryScale = a;
    }
    internal void SetExtraCount(ushort a)
    {
        extraCount = a;
    }
    internal void SetTrailerA(ushort a)
    {
        trailerA = a;
    }
    internal void SetTrailerB(ushort a)
    {
        trailerB = a;
    }
    /// <summary>
    /// Copies every field from another block of the same type. A null argument is ignored, and any
    /// other type throws a CipherException built from the Error3005 code and message with this
    /// type's kind name.
    /// </summary>
    internal override void __n13c259144b9684caed529411(DataBlock7 obj)
    {
        if (obj == null)
        {
            return;
        }
        EncryptionContext other = obj as EncryptionContext;
        if (other == null)
        {
            throw ExceptionHelper2.ajoh(typeof(CipherException), ErrorInfo5.Create(ErrorCodes.Error3005.GetCode(), ErrorCodes.Error3005.GetMessage(), new object[1] { GetKindName() }));
        }

        version = other.version;
        secondaryScale = other.secondaryScale;
        threshold = other.threshold;
        roundCount = other.roundCount;
        blockSize = other.blockSize;
        coefficient1 = other.coefficient1;
        coefficient2 = other.coefficient2;
        coefficient3 = other.coefficient3;
        coefficient4 = other.coefficient4;
        coefficient5 = other.coefficient5;
        coefficient6 = other.coefficient6;
        coefficient7 = other.coefficient7;
        coefficient8 = other.coefficient8;
        coefficient9 = other.coefficient9;
        coefficient10 = other.coefficient10;
        offset = other.offset;
        // Array contents go into this block's own arrays instead of sharing the other block's;
        // CopyTo throws if the source key buffer or tail block is longer than this block's.
        other.keyBuffer.CopyTo(keyBuffer, 0);
        workingKey[0] = other.workingKey[0];
        workingKey[1] = other.workingKey[1];
        workingKey[2] = other.workingKey[2];
        workingKey[3] = other.workingKey[3];
        other.tailBlock.CopyTo(tailBlock, 0);
        flags = other.flags;
        padding = other.padding;
        modulus = other.modulus;
        baseScale = other.baseScale;
        baseOffset = other.baseOffset;
        baseAdvance = other.baseAdvance;
        scaledWidth = other.scaledWidth;
        negatedOffset = other.negatedOffset;
        extraState[0] = other.extraState[0];
        extraState[1] = other.extraState[1];
        extraScale = other.extraScale;
        extraOffset = other.extraOffset;
        extraFlags = other.extraFlags;
        extraPadding = other.extraPadding;
        extraCount = other.extraCount;
        trailerA = other.trailerA;
        trailerB = other.trailerB;
    }
    /// <summary>
    /// Replaces the base metrics with those of the source's metrics table: ascent feeds baseScale
    /// and scaledWidth, descent feeds baseOffset and, negated, negatedOffset, and the line gap
    /// feeds baseAdvance. A descent of -410 thus gives baseOffset -410 and negatedOffset 410.
    /// </summary>
    internal void LoadBaseMetrics()
    {
        MetricsTable metrics = GetSource().GetCursor();
        baseScale = metrics.GetAscent();
        baseOffset = metrics.GetDescent();
        baseAdvance = metrics.GetLineGap();
        scaledWidth = (ushort)metrics.GetAscent();
        negatedOffset = (ushort)(-metrics.GetDescent());
    }
    internal override void __n4deed728285d7e8fddd012cd(BigEndianReader tag)
    {
        // Positions the reader at the offset GetLength returns; the field order below must match
        // Serialize exactly.
        tag.Seek(GetLength());
        version = tag.ReadUInt16();
        // version is unsigned, so this base block is read for every version.
        if (version >= 0)
        {
            secondaryScale = tag.ReadInt16();
            threshold = tag.ReadUInt16();
            roundCount = tag.ReadUInt16();
            blockSize = tag.ReadUInt16();
            coefficient1 = tag.ReadInt16();
            coefficient2 = tag.ReadInt16();
            coefficient3 = tag.ReadInt16();
            coefficient4 = tag.ReadInt16();
            coefficient5 = tag.ReadInt16();
            coefficient6 = tag.ReadInt16();
            coefficient7 = tag.ReadInt16();
            coefficient8 = tag.ReadInt16();
            coefficient9 = tag.ReadInt16();
            coefficient10 = tag.ReadInt16();
            offset = tag.ReadInt16();
            tag.ReadBytes(10, keyBuffer, 0);
            workingKey[0] = tag.ReadUInt32();
            workingKey[1] = tag.ReadUInt32();
            workingKey[2] = tag.ReadUInt32();
            workingKey[3] = tag.ReadUInt32();
            tag.ReadBytes(4, tailBlock, 0);
            flags = tag.ReadUInt16();
            padding = tag.ReadUInt16();
            modulus = tag.ReadUInt16();
            baseScale = tag.ReadInt16();
            baseOffset = tag.ReadInt16();
            baseAdvance = tag.ReadInt16();
            scaledWidth = tag.ReadUInt16();
            negatedOffset = tag.ReadUInt16();
        }
        // Blocks below version 1 carry no extra-state words, so the words are zeroed instead of
        // keeping values from an earlier read or the defaults.
        if (version >= 1)
        {
            extraState[0] = tag.ReadUInt32();
            extraState[1] = tag.ReadUInt32();
        }
        else
        {
            extraState[0] = 0u;
            extraState[1] = 0u;
        }
        // Below version 2 the five extra fields are not read and keep whatever values they already
        // held.
        if (version >= 2)
        {
            extraScale = tag.ReadInt16();
            extraOffset = tag.ReadInt16();
            extraFlags = tag.ReadUInt16();
            extraPadding = tag.ReadUInt16();
            extraCount = tag.ReadUInt16();
        }
        // Versions 3 and 4 read nothing beyond version 2; only version 5 and later carry the two
        // trailer words.
        if (version >= 5)
        {
            trailerA = tag.ReadUInt16();
            trailerB = tag.ReadUInt16();
        }
        // The base reader runs only after this block's own fields have been consumed.
        base.__n4deed728285d7e8fddd012cd(tag);
    }
    internal override void Serialize(out byte[] buffer, out uint offsetValue, out uint length)
    {
        // Only a block that owns its source is rebuilt from its fields; otherwise the base
        // implementation sets the outputs.
        if (GetOwnsSource())
        {
            if (version >= 0)
            {
                // Fields go into a memory stream in the same order and under the same version
                // gates the reader uses, so a block written at version 3 reads back with extra
                // state and extra fields but no trailers.
                MemoryStream memoryStream = new MemoryStream();
                FontWriter3 writer = new FontWriter3(memoryStream, true);
                try
                {
                    writer.WriteUInt16(version);
                    writer.WriteInt16(secondaryScale);
                    writer.WriteUInt16(threshold);
                    writer.WriteUInt16(roundCount);
                    writer.WriteUInt16(blockSize);
                    writer.WriteInt16(coefficient1);
                    writer.WriteInt16(coefficient2);
                    writer.WriteInt16(coefficient3);
                    writer.WriteInt16(coefficient4);
                    writer.WriteInt16(coefficient5);
                    writer.WriteInt16(coefficient6);
                    writer.WriteInt16(coefficient7);
                    writer.WriteInt16(coefficient8);
                    writer.WriteInt16(coefficient9);
                    writer.WriteInt16(coefficient10);
                    writer.WriteInt16(offset);
                    writer.WriteBytes(keyBuffer);
                    writer.WriteTag(workingKey[0]);
                    writer.WriteTag(workingKey[1]);
                    writer.WriteTag(workingKey[2]);
                    writer.WriteTag(workingKey[3]);
                    writer.WriteBytes(tailBlock);
                    writer.WriteUInt16(flags);
                    writer.WriteUInt16(padding);
                    writer.WriteUInt16(modulus);
                    writer.WriteInt16(baseScale);
                    writer.WriteInt16(baseOffset);
                    writer.WriteInt16(baseAdvance);
                    writer.WriteUInt16(scaledWidth);
                    writer.WriteUInt16(negatedOffset);
                    if (version >= 1)
                    {
                        writer.WriteTag(extraState[0]);
                        writer.WriteTag(extraState[1]);
                    }
                    if (version >= 2)
                    {
                        writer.WriteInt16(extraScale);
                        writer.WriteInt16(extraOffset);
                        writer.WriteUInt16(extraFlags);
                        writer.WriteUInt16(extraPadding);
                        writer.WriteUInt16(extraCount);
                    }
                    if (version >= 5)
                    {
                        writer.WriteUInt16(trailerA);
                        writer.WriteUInt16(trailerB);
                    }
                    // FinishWrite receives the writer and the stream and sets the three outputs;
                    // the finally block disposes the writer whether or not this succeeds.
                    FinishWrite(writer, memoryStream, out buffer, out offsetValue, out length);
                    return;
                }
                finally
                {
                    ((IDisposable)writer).Dispose();
                }
            }
            base.Serialize(out buffer, out offsetValue, out length);
        }
        else
        {
            base.Serialize(out buffer, out offsetValue, out length);
        }

    }
}
