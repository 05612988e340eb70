/*
 * Walks a stream of records, each a 2-byte type usually followed by a 2-byte length and a body,
 * and rewrites bodies in place through a transformer. Four passes share this walk and differ in
 * three ways: which record types they skip, how far they skip, and what does the transforming (a
 * WorkbookEncryption, a CustomOptions object, or a KeyCodec that scrambles or unscrambles). Each
 * helper works out a block's stream offset from the position right after the block was read. So
 * every branch must keep the order read, transform, seek back, write. Bad lengths raise
 * PatchException.
 */
using System;
using System.IO;

internal sealed class BinaryPatcher
{
    /// <summary>
    /// Set only through SetEncryption at the start of PatchWithTransformer and read by
    /// TransformBlock; the other passes do not touch it.
    /// </summary>
    private WorkbookEncryption encryption;

    public BinaryPatcher()
    {
    }

    /// <summary>
    /// Replaces a null argument with WorkbookEncryption.CreateDefault() instead of storing null.
    /// </summary>
    private void SetEncryption(WorkbookEncryption value)
    {
        if (value == null)
        {
            encryption = WorkbookEncryption.CreateDefault();
            return;
        }
        encryption = value;
    }

    /// <summary>
    /// Rejects only negative lengths, which is how a raw 16-bit length above 32767 reads as a
    /// short. It does not compare against the bytes left, so a skip can move past the end, and then
    /// the walk's loop stops because Position is no longer below Length.
    /// </summary>
    private static void CheckRecordSkip(int length)
    {
        if (length < 0)
        {
            throw new PatchException("Invalid record length.");
        }
    }

    /// <summary>
    /// Requires minimum &lt;= length &lt;= bytes after the current position; e.g. at position 100
    /// in a 110-byte stream, a length of 12 throws and 10 passes.
    /// </summary>
    private static void CheckRecordBody(Stream stream, int length, int minimum)
    {
        if (length < minimum || length > stream.Length - stream.Position)
        {
            throw new PatchException("Invalid record length.");
        }
    }

    /// <summary>
    /// The transformer must be stored before the walk, because TransformBlock reads the field; the
    /// stream is rewound so every call starts from the first record.
    /// </summary>
    internal void PatchWithTransformer(Stream stream, WorkbookEncryption transformer)
    {
        SetEncryption(transformer);
        stream.Seek(0L, SeekOrigin.Begin);
        while (stream.Position < stream.Length)
        {
            // A fresh 2-byte buffer per record; it is reused for the length field, then replaced
            // by the body buffer.
            byte[] array = new byte[2];
            stream.Read(array, 0, 2);
            var dataViewRecordType = (ushort)BitConverter.ToUInt16(array, 0);
            switch (dataViewRecordType)
            {
                case 2057:
                    // Fixed-size skip of 18 bytes after the type; no length field is read for this
                    // type.
                    stream.Seek(18L, SeekOrigin.Current);
                    break;
                case 225:
                    stream.Seek(4L, SeekOrigin.Current);
                    break;
                // Length-prefixed records whose bodies are passed over unchanged.
                case 47:
                case 312:
                case 404:
                case 405:
                    stream.Read(array, 0, 2);
                    short count = (short)BitConverter.ToInt16(array, 0);
                    CheckRecordSkip(count);
                    stream.Seek(count, SeekOrigin.Current);
                    break;
                case 133:
                    stream.Read(array, 0, 2);
                    short count2 = (short)BitConverter.ToInt16(array, 0);
                    CheckRecordBody(stream, count2, 4);
                    // The first 4 body bytes stay as they are; only the remaining count2 - 4 bytes
                    // are transformed, still at their true stream offset.
                    stream.Seek(4L, SeekOrigin.Current);
                    array = new byte[count2 - 4];
                    stream.Read(array, 0, count2 - 4);
                    array = TransformBlock(stream, array);
                    // Steps back over the transformed part before overwriting it; e.g. count2 = 12
                    // reads 8 bytes, steps back 8 and writes 8.
                    stream.Seek(4 - count2, SeekOrigin.Current);
                    stream.Write(array, 0, count2 - 4);
                    break;
                default:
                    {
                        stream.Read(array, 0, 2);
                        short num6 = (short)BitConverter.ToInt16(array, 0);
                        // A zero or negative length leaves the body alone; the next iteration
                        // reads a type from the bytes right after the length field.
                        if (num6 <= 0)
                        {
                            break;
                        }
                        CheckRecordBody(stream, num6, 0);
                        array = new byte[num6];
                        stream.Read(array, 0, num6);
                        array = TransformBlock(stream, array);
                        stream.Seek(-num6, SeekOrigin.Current);
                        stream.Write(array, 0, num6);
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Same walk as PatchWithTransformer, but transforms through options.aooq, and type 92 also
    /// hands its rewritten body back to options.
    /// </summary>
    internal void PatchWithOffsets(Stream stream, CustomOptions options)
    {
        stream.Seek(0L, SeekOrigin.Begin);
        while (stream.Position < stream.Length)
        {
            byte[] array = new byte[2];
            byte[] array2 = null;
            stream.Read(array, 0, 2);
            var recNumberRecordId = BitConverter.ToUInt16(array, 0);
            switch ((ushort)recNumberRecordId)
            {
                case 2057:
                    stream.Seek(18L, SeekOrigin.Current);
                    break;
                case 225:
                    stream.Seek(4L, SeekOrigin.Current);
                    break;
                case 47:
                case 312:
                case 404:
                case 405:
                    stream.Read(array, 0, 2);
                    short count = (short)BitConverter.ToInt16(array, 0);
                    CheckRecordSkip(count);
                    stream.Seek(count, SeekOrigin.Current);
                    break;
                case 133:
                    stream.Read(array, 0, 2);
                    short count2 = (short)BitConverter.ToInt16(array, 0);
                    CheckRecordBody(stream, count2, 4);
                    stream.Seek(4L, SeekOrigin.Current);
                    array = new byte[count2 - 4];
                    stream.Read(array, 0, count2 - 4);
                    array = TransformWithOptions(stream, array, options);
                    stream.Seek(4 - count2, SeekOrigin.Current);
                    stream.Write(array, 0, count2 - 4);
                    break;
                case 92:
                    {
                        stream.Read(array, 0, 2);
                        var num6 = (short)BitConverter.ToInt16(array, 0);
                        // A zero length passes this check here, so the two aoop calls below still
                        // run for an empty body.
                        CheckRecordBody(stream, num6, 0);
                        array2 = new byte[(int)num6];
                        stream.Read(array2, 0, (int)num6);
                        array2 = TransformWithOptions(stream, array2, options);
                        stream.Seek(-num6, SeekOrigin.Current);
                        stream.Write(array2, 0, (int)num6);
                        // aoop(0u) runs before aoop(array2, offset). The offset is taken after the
                        // write, when Position is back at the body's end, so it is the body's
                        // start.
                        options.aoop(0u);
                        uint offset = (uint)(stream.Position - num6);
                        options.aoop(array2, offset);
                        break;
                    }
                default:
                    {
                        stream.Read(array, 0, 2);
                        var num6 = (short)BitConverter.ToInt16(array, 0);
                        // Negative lengths are not skipped here: CheckRecordBody throws for them,
                        // whereas PatchWithTransformer passes over them.
                        if (num6 != 0)
                        {
                            CheckRecordBody(stream, num6, 0);
                            array2 = new byte[(int)num6];
                            stream.Read(array2, 0, (int)num6);
                            array2 = TransformWithOptions(stream, array2, options);
                            stream.Seek(-num6, SeekOrigin.Current);
                            stream.Write(array2, 0, (int)num6);
                        }
                        break;
                    }
            }
        }
    }

    private byte[] TransformWithOptions(Stream stream, byte[] block, CustomOptions options)
    {
        // The helper is called right after the block is read, so Position minus its length is
        // where it began; e.g. 10 bytes ending at 30 give offset 20.
        uint offset = (uint)(stream.Position - block.Length);
        return options.aooq(block, offset);
    }

    private byte[] TransformBlock(Stream stream, byte[] block)
    {
        // The same start-offset rule as TransformWithOptions; the length is narrowed to ushort and
        // the transform starts at index 0.
        var num = (uint)(stream.Position - block.Length);
        return encryption.Transform(block, 0, (ushort)block.Length, num);
    }

    private byte[] ScrambleBlock(Stream stream, byte[] block, KeyCodec codec)
    {
        // Passes the block's start offset as int and its length as short to Scramble.
        var offset = (int)(stream.Position - block.Length);
        return codec.Scramble(block, offset, (short)block.Length);
    }

    private byte[] UnscrambleBlock(Stream stream, byte[] block, KeyCodec codec)
    {
        // Mirrors ScrambleBlock with Unscramble.
        var offset = (int)(stream.Position - block.Length);
        return codec.Unscramble(block, offset, (short)block.Length);
    }

    /// <summary>
    /// A decoding pass with a KeyCodec. Types 47, 225 and 2057 are length-prefixed skips here,
    /// unlike the fixed-size skips in the other passes.
    /// </summary>
    internal void PatchWithBlockTransformer(Stream stream, KeyCodec codec)
    {
        stream.Seek(0L, SeekOrigin.Begin);
        while (stream.Position < stream.Length)
        {
            byte[] array = new byte[2];
            stream.Read(array, 0, 2);
            var dataViewRecordType = (ushort)BitConverter.ToUInt16(array, 0);
            switch (dataViewRecordType)
            {
                case 47:
                case 225:
                case 2057:
                    stream.Read(array, 0, 2);
                    short count = (short)BitConverter.ToInt16(array, 0);
                    CheckRecordSkip(count);
                    stream.Seek(count, SeekOrigin.Current);
                    break;
                case 133:
                    {
                        stream.Read(array, 0, 2);
                        var num6 = (short)BitConverter.ToInt16(array, 0);
                        CheckRecordBody(stream, num6, 4);
                        // Reads the whole body, including its first 4 bytes, so the codec sees the
                        // full block at its real start offset.
                        var array2 = new byte[(int)num6];
                        stream.Read(array2, 0, (int)num6);
                        array2 = UnscrambleBlock(stream, array2, codec);
                        // Steps back to 4 bytes into the body and writes from index 4, so the
                        // first 4 decoded bytes are dropped; e.g. num6 = 12 steps back 8 and
                        // writes 8 bytes.
                        stream.Seek(4 - num6, SeekOrigin.Current);
                        stream.Write(array2, 4, num6 - 4);
                        break;
                    }
                default:
                    {
                        stream.Read(array, 0, 2);
                        var num6 = (short)BitConverter.ToInt16(array, 0);
                        // A zero length has no body; a negative one reaches CheckRecordBody and
                        // throws.
                        if (num6 == 0)
                            break;
                        CheckRecordBody(stream, num6, 0);
                        var array3 = new byte[(int)num6];
                        stream.Read(array3, 0, (int)num6);
                        array3 = UnscrambleBlock(stream, array3, codec);
                        stream.Seek(-num6, SeekOrigin.Current);
                        stream.Write(array3, 0, (int)num6);
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// The encoding counterpart of PatchWithBlockTransformer, using Scramble. Its skips match
    /// PatchWithTransformer except for type 47, which here is a fixed 8-byte skip with no length
    /// read.
    /// </summary>
    internal void PatchWithAltBlockTransformer(Stream stream, KeyCodec codec)
    {
        stream.Seek(0L, SeekOrigin.Begin);
        while (stream.Position < stream.Length)
        {
            byte[] array = new byte[2];
            stream.Read(array, 0, 2);
            var dataViewRecordType = (ushort)BitConverter.ToUInt16(array, 0);
            switch (dataViewRecordType)
            {
                case 2057:
                    stream.Seek(18L, SeekOrigin.Current);
                    break;
                case 225:
                    stream.Seek(4L, SeekOrigin.Current);
                    break;
                case 47:
                    stream.Seek(8L, SeekOrigin.Current);
                    break;
                case 133:
                    {
                        stream.Read(array, 0, 2);
                        var num6 = (short)BitConverter.ToInt16(array, 0);
                        CheckRecordBody(stream, num6, 4);
                        var array2 = new byte[(int)num6];
                        stream.Read(array2, 0, (int)num6);
                        array2 = ScrambleBlock(stream, array2, codec);
                        stream.Seek(4 - num6, SeekOrigin.Current);
                        // As in the decoding pass, the whole body is scrambled but only bytes from
                        // index 4 onward are written back.
                        stream.Write(array2, 4, num6 - 4);
                        break;
                    }
                default:
                    {
                        stream.Read(array, 0, 2);
                        var num6 = (short)BitConverter.ToInt16(array, 0);
                        if (num6 == 0)
                            break;
                        CheckRecordBody(stream, num6, 0);
                        var array3 = new byte[(int)num6];
                        stream.Read(array3, 0, (int)num6);
                        var array4 = ScrambleBlock(stream, array3, codec);
                        stream.Seek(-num6, SeekOrigin.Current);
                        stream.Write(array4, 0, (int)num6);
                        break;
                    }
            }
        }
    }
}
