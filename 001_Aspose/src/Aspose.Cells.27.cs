/// <summary>
/// Implements a keyed, tree-structured hash whose seven-round compression, 1024-byte chunks and
/// flag bits follow BLAKE3. Alongside it sit pivot-cache record storage and several small
/// binary-record helpers. In the hash, input collects in a 64-byte buffer and each full block is
/// compressed into a running chaining value; finished chunks push their values onto a stack that
/// merges pairs into parent nodes. Finalisation compresses the last block, folds the stack into a
/// root, and then produces output blocks from that root by counter. CacheRecordSet holds pivot
/// cache rows and can replace a field's raw values with shared items whose indexes come from
/// GetItemIndex.
/// </summary>
internal sealed class Blake2sHash : IByteStream, CounterModeCipher, IBlockStream
{
    /// <summary>
    /// The default of 256 bits makes Position and DoFinal produce 32 bytes.
    /// </summary>
    public Blake2sHash() : this(256)
    {
    }
    /// <summary>
    /// Holds the pending input block while absorbing, and the current 64-byte output block after
    /// finalisation; bufferPosition indexes into it in both modes.
    /// </summary>
    private readonly byte[] buffer = new byte[64];
    /// <summary>
    /// Every chunk's first block and every parent node start from these words: the IV in plain
    /// mode, the key in keyed mode, or the derived key after a context pass.
    /// </summary>
    private readonly uint[] keyWords = new uint[8];
    /// <summary>
    /// Chaining value of the current chunk. In output mode it holds the root node's input value,
    /// which is reused for every output block.
    /// </summary>
    private readonly uint[] chainingValue = new uint[8];
    /// <summary>
    /// Working state: words 0-7 are the chaining value, 8-11 the IV, 12-13 the counter's low and
    /// high halves, 14 the block length and 15 the flags.
    /// </summary>
    private readonly uint[] state = new uint[16];
    private readonly int digestLength;
    private readonly uint[] messageWords = new uint[16];
    /// <summary>
    /// Message word order for the current round; ResetPermutation rebuilds it at the start of each
    /// compression.
    /// </summary>
    private readonly byte[] permutation = new byte[16];
    /// <summary>
    /// Chaining values of completed subtrees, newest last; its length follows the set bits of the
    /// chunk counter.
    /// </summary>
    private readonly System.Collections.Generic.List<uint[]> chainStack = new System.Collections.Generic.List<uint[]>();
    private bool outputMode;
    /// <summary>
    /// EnterOutputMode sets this to -1 and WriteBlock only decreases it, so the length cap in
    /// WriteBlock never takes effect.
    /// </summary>
    private long outputRemaining;
    /// <summary>
    /// Domain flags added to every block: 0 plain, 16 keyed, 32 while hashing a context, 64 once a
    /// key was derived from one.
    /// </summary>
    private int modeFlags;
    private int outputFlags;
    private int outputBlockLength;
    /// <summary>
    /// Chunk index while absorbing; in output mode, the index of the current output block.
    /// </summary>
    private long counter;
    /// <summary>
    /// Bytes already compressed into the current chunk; it returns to 0 on reaching 1024.
    /// </summary>
    private int chunkPosition;
    private int bufferPosition;
    public Blake2sHash(int digestBits)
    {
        // Bits are divided down to bytes, so 256 gives 32 and any remainder is dropped.
        digestLength = digestBits / 8;
        // Starts in plain mode, with the IV as key words.
        ApplyParameters(null);
    }
    /// <summary>
    /// Between rounds Permute composes this table with the current order, so round r reads the
    /// message words through r applications of it.
    /// </summary>
    private static readonly byte[] MessagePermutation = new byte[]
    {
        2,
        6,
        3,
        10,
        7,
        0,
        4,
        13,
        1,
        11,
        12,
        5,
        9,
        14,
        15,
        8
    };
    private static readonly uint[] InitVector = new uint[]
    {
        1779033703u,
        3144134277u,
        1013904242u,
        2773480762u,
        1359893119u,
        2600822924u,
        528734635u,
        1541459225u
    };
    /// <summary>
    /// Block size in bytes, not the digest length.
    /// </summary>
    public int Length()
    {
        return 64;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public string AlgorithmName()
    {
        return StringTable.Get(-301824642);
    }
    /// <summary>
    /// Digest length in bytes, which is the amount DoFinal writes.
    /// </summary>
    public int Position()
    {
        return digestLength;
    }
    /// <summary>
    /// A key takes precedence over a context when both are present; the array returned by GetKey is
    /// zeroed after its words are loaded.
    /// </summary>
    public void ApplyParameters(HashParameters parameters)
    {
        byte[] key = parameters?.GetKey();
        byte[] context = parameters?.GetContext();
        // Flushing first makes keyed or context setup start at counter 0 with an empty buffer.
        Flush();
        if (key != null)
        {
            LoadKey(key);
            ArrayCopier.Fill(key, (byte)0);
        }
        else if (context != null)
        {
            // The context is hashed under the IV with flag 32. After DoFinal, state still holds
            // the root output, whose first eight words StoreDerivedKey turns into the key words;
            // the bytes DoFinal wrote into buffer are cleared by the following Flush.
            LoadInitVector();
            modeFlags = 32;
            ProcessBytes(context, 0, context.Length);
            DoFinal(buffer, 0);
            StoreDerivedKey();
            Flush();
        }
        else
        {
            LoadInitVector();
            modeFlags = 0;
        }
    }
    public void ProcessByte(byte input)
    {
        // Once output has been read, further input is rejected until Flush, DoFinal or ReadBlock
        // resets the mode.
        if (outputMode)
        {
            throw new System.InvalidOperationException(StringTable.Get(-301824663));
        }
        // A full buffer is compressed only when another byte arrives, so the final block always
        // stays buffered for FinishInput to mark as last.
        if (buffer.Length - bufferPosition == 0)
        {
            CompressInputBlock(buffer, 0);
            ArrayCopier.Fill(buffer, (byte)0);
            bufferPosition = 0;
        }
        buffer[bufferPosition] = input;
        bufferPosition++;
    }
    public void ProcessBytes(byte[] input, int offset, int length)
    {
        if (input == null)
        {
            return;
        }
        if (length == 0)
        {
            return;
        }
        if (outputMode)
        {
            throw new System.InvalidOperationException(StringTable.Get(-301824663));
        }
        int filled = 0;
        // A part-filled buffer is topped up first, and if the input fits, nothing is compressed;
        // for example bufferPosition 60 with length 3 leaves 4 free bytes, copies 3 and ends at
        // 63.
        if (bufferPosition != 0)
        {
            filled = 64 - bufferPosition;
            if (filled >= length)
            {
                System.Array.Copy(input, offset, buffer, bufferPosition, length);
                bufferPosition += length;
                return;
            }
            System.Array.Copy(input, offset, buffer, bufferPosition, filled);
            CompressInputBlock(buffer, 0);
            bufferPosition = 0;
            ArrayCopier.Fill(buffer, (byte)0);
        }
        int limit = offset + length - 64;
        int position = offset + filled;
        // Blocks are compressed straight from the input, but the strict < leaves at least one
        // block, possibly a full one, for the buffer so that finalisation can flag it as last.
        for (; position < limit; position += 64)
        {
            CompressInputBlock(input, position);
        }
        int rest = length - position;
        System.Array.Copy(input, position, buffer, 0, offset + rest);
        bufferPosition += offset + rest;
    }
    /// <summary>
    /// Reads exactly the digest length and then resets through ReadBlock's Flush; key words and
    /// mode flags survive, so the same instance can hash again under the same key.
    /// </summary>
    public int DoFinal(byte[] output, int offset)
    {
        return ReadBlock(output, offset, Position());
    }
    public int ReadBlock(byte[] output, int offset, int length)
    {
        // WriteBlock can be called repeatedly for longer output, whereas ReadBlock ends the stream
        // after a single call.
        int written = WriteBlock(output, offset, length);
        Flush();
        return written;
    }
    public int WriteBlock(byte[] output, int offset, int length)
    {
        ArgumentChecks.CheckRange(output, offset, length, StringTable.Get(-301823028));
        // The first output call finalises the input; later calls continue from the current output
        // block.
        if (!outputMode)
        {
            FinishInput(bufferPosition);
        }
        if (length < 0 || outputRemaining >= 0L && length > outputRemaining)
        {
            throw new System.ArgumentException(StringTable.Get(-301824688));
        }
        int remaining = length;
        int position = offset;
        // The rest of the current 64-byte output block is served first; in output mode
        // bufferPosition counts the bytes already handed out.
        if (bufferPosition < 64)
        {
            int count = System.Math.Min(remaining, 64 - bufferPosition);
            System.Array.Copy(buffer, bufferPosition, output, position, count);
            bufferPosition += count;
            position += count;
            remaining -= count;
        }
        // Each extra block recompresses the root with the next counter. For example, 100 bytes
        // right after finalisation take 64 from block 0 and 36 from block 1, leaving
        // bufferPosition at 36 for the next call.
        while (remaining > 0)
        {
            NextOutputBlock();
            int count = System.Math.Min(remaining, 64);
            System.Array.Copy(buffer, 0, output, position, count);
            bufferPosition += count;
            position += count;
            remaining -= count;
        }
        outputRemaining -= length;
        return length;
    }
    /// <summary>
    /// Clears the counters, buffer and output mode; key words, modeFlags and digest length are
    /// kept.
    /// </summary>
    public void Flush()
    {
        ResetCounters();
        bufferPosition = 0;
        outputMode = false;
        ArrayCopier.Fill(buffer, (byte)0);
    }
    string IByteStream.ReadText()
    {
        return AlgorithmName();
    }
    void IByteStream.WriteByte(byte input)
    {
        ProcessByte(input);
    }
    int IByteStream.ReadBytes(byte[] output, int offset)
    {
        return DoFinal(output, offset);
    }
    void IByteStream.WriteBytes(byte[] input, int offset, int length)
    {
        ProcessBytes(input, offset, length);
    }
    public void CopyStateFrom(CounterModeCipher source)
    {
        // Any other CounterModeCipher fails this cast. state and permutation are not carried over
        // because every compression rewrites them before use.
        Blake2sHash other = (Blake2sHash)source;
        counter = other.counter;
        chunkPosition = other.chunkPosition;
        modeFlags = other.modeFlags;
        outputMode = other.outputMode;
        outputRemaining = other.outputRemaining;
        outputFlags = other.outputFlags;
        outputBlockLength = other.outputBlockLength;
        System.Array.Copy(other.chainingValue, 0, chainingValue, 0, chainingValue.Length);
        System.Array.Copy(other.keyWords, 0, keyWords, 0, keyWords.Length);
        System.Array.Copy(other.messageWords, 0, messageWords, 0, messageWords.Length);
        chainStack.Clear();
        foreach (uint[] entry in other.chainStack)
        {
            // Each stack entry goes through ArrayCopier.Clone instead of being added as the same
            // array reference.
            chainStack.Add(ArrayCopier.Clone(entry));
        }
        System.Array.Copy(other.buffer, 0, buffer, 0, buffer.Length);
        bufferPosition = other.bufferPosition;
    }
    public CounterModeCipher CloneHash()
    {
        return new Blake2sHash(this);
    }
    public Blake2sHash(Blake2sHash source)
    {
        digestLength = source.digestLength;
        CopyStateFrom(source);
    }
    /// <summary>
    /// Compresses one non-final block; if that block completed a chunk, InitBlockState has already
    /// rolled chunkPosition to 0, and the chunk's value joins the tree.
    /// </summary>
    private void CompressInputBlock(byte[] data, int offset)
    {
        InitBlockState(64, false);
        LoadMessage(data, offset);
        Compress();
        if (chunkPosition == 0)
        {
            PushChainingValue();
        }
    }
    private void LoadMessage(byte[] data, int offset)
    {
        ByteConverter2.ConvertLittleEndian(data, offset, messageWords);
    }
    /// <summary>
    /// Runs with counter equal to the number of finished chunks, and each trailing zero bit means
    /// an equal-sized left sibling is waiting on the stack. For example, at counter 4 (binary 100)
    /// the fourth chunk merges with the third, that parent merges with the parent of the first two,
    /// and bit 1 stops the loop; the single result is then pushed.
    /// </summary>
    private void PushChainingValue()
    {
        for (long index = counter; index > 0L; index >>= 1)
        {
            if ((index & 1L) == 1L)
            {
                break;
            }
            uint[] left = chainStack[chainStack.Count - 1];
            chainStack.RemoveAt(chainStack.Count - 1);
            // The left child fills words 0-7 of the parent's message and the current value fills
            // words 8-15.
            System.Array.Copy(left, 0, messageWords, 0, 8);
            System.Array.Copy(chainingValue, 0, messageWords, 8, 8);
            InitParentState();
            Compress();
        }
        chainStack.Add(ArrayCopier.CopyOf(chainingValue, 8));
    }
    /// <summary>
    /// Compresses the zero-padded buffer with its real length as the last block; for empty input
    /// that is one zero-length block, which becomes the root.
    /// </summary>
    private void FinishInput(int blockLength)
    {
        InitBlockState(blockLength, true);
        LoadMessage(buffer, 0);
        Compress();
        MergeStack();
    }
    /// <summary>
    /// Folds the stack from the newest entry into parent nodes. The merge that empties the stack is
    /// the root and is flagged before its compression.
    /// </summary>
    private void MergeStack()
    {
        while (chainStack.Count > 0)
        {
            uint[] left = chainStack[chainStack.Count - 1];
            chainStack.RemoveAt(chainStack.Count - 1);
            System.Array.Copy(left, 0, messageWords, 0, 8);
            System.Array.Copy(chainingValue, 0, messageWords, 8, 8);
            InitParentState();
            // The root flag must be set before Compress so that FinishCompression takes the output
            // branch.
            if (chainStack.Count < 1)
            {
                EnterOutputMode();
            }
            Compress();
        }
    }
    /// <summary>
    /// Seven rounds, with the message order permuted between them, which takes six permutes.
    /// </summary>
    private void Compress()
    {
        ResetPermutation();
        for (int round = 0; round < 6; round++)
        {
            Round();
            Permute();
        }
        Round();
        FinishCompression();
    }
    /// <summary>
    /// Four column mixes are followed by four diagonal mixes; each step reads message words 2*step
    /// and 2*step+1 of the current order.
    /// </summary>
    private void Round()
    {
        Mix(0, 0, 4, 8, 12);
        Mix(1, 1, 5, 9, 13);
        Mix(2, 2, 6, 10, 14);
        Mix(3, 3, 7, 11, 15);
        Mix(4, 0, 5, 10, 15);
        Mix(5, 1, 6, 11, 12);
        Mix(6, 2, 7, 8, 13);
        Mix(7, 3, 4, 9, 14);
    }
    private void FinishCompression()
    {
        // The root keeps all 64 bytes: the upper half also absorbs its input chaining value. The
        // result is written to buffer and bufferPosition is rewound for WriteBlock; non-root nodes
        // keep only the 32-byte chaining value.
        if (outputMode)
        {
            for (int index = 0; index < 8; index++)
            {
                state[index] ^= state[index + 8];
                state[index + 8] ^= chainingValue[index];
            }
            ByteConverter2.ConvertLittleEndian(state, buffer, 0);
            bufferPosition = 0;
            return;
        }
        for (int index = 0; index < 8; index++)
        {
            chainingValue[index] = state[index] ^ state[index + 8];
        }
    }
    /// <summary>
    /// Mixes four state words with rotations of 16, 12, 8 and 7; uint addition wraps modulo 2^32.
    /// </summary>
    private void Mix(int step, int a, int b, int c, int d)
    {
        int index = step << 1;
        state[a] += state[b] + messageWords[permutation[index++]];
        state[d] = BitOperations.RotateRight(state[d] ^ state[a], 16);
        state[c] += state[d];
        state[b] = BitOperations.RotateRight(state[b] ^ state[c], 12);
        state[a] += state[b] + messageWords[permutation[index]];
        state[d] = BitOperations.RotateRight(state[d] ^ state[a], 8);
        state[c] += state[d];
        state[b] = BitOperations.RotateRight(state[b] ^ state[c], 7);
    }
    private void ResetPermutation()
    {
        for (byte index = 0; index < permutation.Length; index++)
        {
            permutation[index] = index;
        }
    }
    /// <summary>
    /// Each entry is replaced by the table value at its old value; for example entry 0 is 0, then 2
    /// after one call, then 3 after two.
    /// </summary>
    private void Permute()
    {
        for (byte index = 0; index < permutation.Length; index++)
        {
            permutation[index] = MessagePermutation[permutation[index]];
        }
    }
    private void LoadInitVector()
    {
        System.Array.Copy(InitVector, 0, keyWords, 0, 8);
    }
    /// <summary>
    /// Reads eight little-endian words from the key's start and switches to keyed mode.
    /// </summary>
    private void LoadKey(byte[] key)
    {
        ByteConverter2.ConvertLittleEndian(key, 0, keyWords);
        modeFlags = 16;
    }
    /// <summary>
    /// Meaningful only right after a context DoFinal, while state still holds the root output.
    /// </summary>
    private void StoreDerivedKey()
    {
        System.Array.Copy(state, 0, keyWords, 0, 8);
        modeFlags = 64;
    }
    private void InitBlockState(int blockLength, bool isLast)
    {
        // A chunk's first block starts from the key words and later blocks from the chaining
        // value.
        System.Array.Copy(chunkPosition == 0 ? keyWords : chainingValue, 0, state, 0, 8);
        System.Array.Copy(InitVector, 0, state, 8, 4);
        state[12] = (uint)counter;
        state[13] = (uint)(counter >> 32);
        state[14] = (uint)blockLength;
        // Flags are modeFlags plus 1 for a chunk's first block and plus 2 for the final input
        // block; for example the third block of a keyed chunk, not last, gets 16.
        state[15] = (uint)(modeFlags + (chunkPosition == 0 ? 1 : 0) + (isLast ? 2 : 0));
        chunkPosition += blockLength;
        // Reaching 1024 bytes ends the chunk, so the counter advances to the next chunk's index
        // and the end flag is ORed in; ORing rather than adding keeps it single when isLast
        // already set it.
        if (chunkPosition >= 1024)
        {
            NextChunk();
            state[15] |= 2u;
        }
        // With nothing on the stack, the input fit in one chunk and this block becomes the root.
        if (isLast && chainStack.Count < 1)
        {
            EnterOutputMode();
        }
    }
    /// <summary>
    /// Parent nodes always use the key words, counter 0, block length 64 and parent flag 4.
    /// </summary>
    private void InitParentState()
    {
        System.Array.Copy(keyWords, 0, state, 0, 8);
        System.Array.Copy(InitVector, 0, state, 8, 4);
        state[12] = 0u;
        state[13] = 0u;
        state[14] = 64u;
        state[15] = (uint)(modeFlags | 4);
    }
    private void NextOutputBlock()
    {
        // The first output block, produced during finalisation, used counter 0; this raises the
        // counter before each further block.
        counter++;
        System.Array.Copy(chainingValue, 0, state, 0, 8);
        System.Array.Copy(InitVector, 0, state, 8, 4);
        state[12] = (uint)counter;
        state[13] = (uint)(counter >> 32);
        state[14] = (uint)outputBlockLength;
        state[15] = (uint)outputFlags;
        Compress();
    }
    private void NextChunk()
    {
        counter++;
        chunkPosition = 0;
    }
    private void ResetCounters()
    {
        counter = 0L;
        chunkPosition = 0;
    }
    /// <summary>
    /// Runs before the root's Compress, while state[0..7] still holds the root's input chaining
    /// value. That value, together with the flags and block length, is saved so NextOutputBlock can
    /// recompute the root under other counters.
    /// </summary>
    private void EnterOutputMode()
    {
        state[15] |= 8u;
        outputFlags = (int)state[15];
        outputBlockLength = (int)state[14];
        counter = 0L;
        outputMode = true;
        outputRemaining = -1L;
        System.Array.Copy(state, 0, chainingValue, 0, 8);
    }
}

/// <summary>
/// Rows of pivot cache values, one Operand2 array per record with a slot for each cache field.
/// </summary>
internal sealed class CacheRecordSet : System.Collections.Generic.List<Operand2[]>
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal ElementTable ItemLookup;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [FieldFlag]
    internal Aspose.Cells.Pivot.PivotCache OwnerCache;
    internal CacheRecordSet(Aspose.Cells.Pivot.PivotCache cache)
    {
        OwnerCache = cache;
        ItemLookup = new ElementTable();
    }
    internal CacheRecordSet(Aspose.Cells.Pivot.PivotCache cache, int capacity)
    {
        OwnerCache = cache;
        this.SetCapacity(capacity);
        ItemLookup = new ElementTable();
    }
    /// <summary>
    /// Pre-fills rowCount rows, each with columnCount null slots.
    /// </summary>
    internal CacheRecordSet(Aspose.Cells.Pivot.PivotCache cache, int rowCount, int columnCount)
    {
        ItemLookup = new ElementTable();
        OwnerCache = cache;
        this.SetCapacity(rowCount);
        for (int row = 0; row < rowCount; row++)
        {
            Add(new Operand2[columnCount]);
        }
    }
    internal Aspose.Cells.Workbook GetWorkbook()
    {
        return OwnerCache.Owner.Worksheets.GetWorkbook();
    }
    private void SetCapacity(int capacity)
    {
        this.Capacity = capacity;
    }
    internal void ReserveRows(int rowCount)
    {
    }
    /// <summary>
    /// Returns null when the cache has no records or the field is not simple. Otherwise each row's
    /// value at the field position is indexed; if the shared items are kept, the values are
    /// replaced by items from ItemLookup and the key-to-index table is returned.
    /// </summary>
    internal System.Collections.Hashtable BuildItemIndex(CacheField field)
    {
        int row;
        int record;
        int[] indexes;
        ValueCollection2 items;
        int recordCount = OwnerCache.GetRecordCount();
        if (recordCount <= 0)
        {
            return null;
        }
        indexes = new int[recordCount];
        int position = field.GetFieldPosition();
        if (!field.IsSimpleField())
        {
            return null;
        }
        field.NumericRange = null;
        System.Collections.Hashtable lookup = new System.Collections.Hashtable();
        items = new ValueCollection2();
        for (record = 0; record < Count; record++)
        {
            int index = GetItemIndex(base[record][position], field, items, lookup);
            indexes[record] = index;
        }
        // The unique-item limit applies only to legacy caches. When it is exceeded, flag 16384 is
        // set, SharedItems is cleared and null is returned.
        if (items.Count < OwnerCache.Owner.Worksheets.GetWorkbook().Settings.MaxUniqueItemsPerField || !OwnerCache.IsLegacyFormat)
        {
            field.SharedItems = items;
            field.SetCompactStorage(true);
            field.ComputeNumericRange(false);
        }
        else
        {
            field.SetFlag16384(true);
            field.SharedItems = null;
            return null;
        }
        if (indexes.Length != 0)
        {
            for (row = 0; row < Count; row++)
            {
                if (row < indexes.Length)
                {
                    Operand2[] values = base[row];
                    this.StoreIndexedItem(values, position, indexes[row]);
                }
            }
        }
        return lookup;
    }
    /// <summary>
    /// Maps a value to its index in items, adding it when its key is new, so values with equal keys
    /// share one index. The first time a kind of value is added, it also sets that kind's option
    /// flag on the field.
    /// </summary>
    internal static int GetItemIndex(Operand2 value, CacheField field, ValueCollection2 items, System.Collections.Hashtable lookup)
    {
        object existing;
        string key = null;
        existing = null;
        double dateValue, number;
        string text;
        double fraction;
        bool isInteger;
        int index;
        if (value == null || value.GetKind() == ValueKind7.Empty)
        {
            key = Aspose.Cells.Pivot.PivotTable.MissingItemKey;
            existing = lookup[key];
            if (existing == null)
            {
                items.AddEmpty();
                field.SetOptionOne(true);
            }
        }
        else
        {
            switch (value.GetKind())
            {
                case ValueKind7.Boolean:
                    // The key is chosen by IsEmpty(), and items records the same bool.
                    key = value.IsEmpty() ? StringTable.Get(-301184312) : StringTable.Get(-301184287);
                    existing = lookup[key];
                    if (existing != null)
                    {
                        break;
                    }
                    field.SetOptionSixteen(true);
                    items.AddBoolean(value.IsEmpty());
                    break;
                case ValueKind7.Error:
                    key = StringTable.Get(-301184464) + AlignmentCode.ToText(value.GetTypeCode());
                    existing = lookup[key];
                    if (existing != null)
                    {
                        break;
                    }
                    field.SetOptionThirtyTwo(true);
                    items.AddByte(value.GetTypeCode());
                    break;
                case ValueKind7.String:
                    text = value.GetStringValue();
                    // In legacy caches, strings over 255 characters are truncated, so strings
                    // sharing their first 255 characters become one item. Otherwise they stay
                    // whole and flag 128 is set.
                    if (text.Length > 255)
                    {
                        if (field.GetPivotCache().IsLegacyFormat)
                        {
                            text = text.Substring(0, 255);
                        }
                        else
                        {
                            field.SetFlag128(true);
                        }
                    }
                    // The uppercased key makes matching case-insensitive; the first spelling seen
                    // is the one stored.
                    key = text.ToUpper();
                    existing = lookup[key];
                    if (existing != null)
                    {
                        break;
                    }
                    items.AddString(text);
                    field.SetOptionSixtyFour(true);
                    break;
                case ValueKind7.Date:
                    dateValue = ((SerialDateValue)value).GetNumber();
                    // The key uses the workbook formatter's rendering of the serial value, not the
                    // raw double.
                    key = StringTable.Get(-301184475) + field.GetPivotCache().Owner.Worksheets.GetWorkbook().Settings.GetFormatter().Format(StringTable.Get(-301118837), dateValue, true).ToText();
                    existing = lookup[key];
                    if (existing != null)
                    {
                        break;
                    }
                    // New dates are stored rounded to whole seconds; for example a fraction of
                    // 0.5000001 day is 43200.0086 seconds, which rounds to 43200, so x.5 is
                    // stored.
                    fraction = dateValue - (int)dateValue;
                    if (fraction != 0d)
                    {
                        double seconds = fraction * 86400d;
                        dateValue = (int)dateValue + System.Math.Round(seconds) / 86400d;
                    }
                    items.AddReal(dateValue);
                    field.SetOptionEight(true);
                    break;
                case ValueKind7.Number:
                    number = value.GetNumber();
                    if (number == 0d)
                    {
                        key = StringTable.Get(-301184501);
                    }
                    key = StringTable.Get(-301184386) + NumberFormatter.FormatDoubleDigits(number, 15);
                    existing = lookup[key];
                    if (existing == null)
                    {
                        isInteger = false;
                        // The integer test is limited to long's range; for example 3.0 sets option
                        // two and 3.5 sets option four.
                        if (System.Math.Abs(number) <= 9.223372036854776e+18 && number == (long)number)
                        {
                            isInteger = true;
                        }
                        existing = lookup[key];
                        if (existing == null)
                        {
                            items.AddDouble(number);
                            if (isInteger)
                            {
                                field.SetOptionTwo(true);
                            }
                            else
                            {
                                field.SetOptionFour(true);
                            }
                        }
                    }
                    break;
            }
        }
        // A new item is the last one added, so its index is Count - 1, and that index is recorded
        // under its key.
        if (existing == null)
        {
            index = items.Count - 1;
            lookup[key] = index;
            return index;
        }
        return (int)existing;
    }
    /// <summary>
    /// Adds the same row array references, so both sets share the rows.
    /// </summary>
    internal void AppendRecords(CacheRecordSet records)
    {
        for (int row = 0; row < records.Count; row++)
        {
            Add(records[row]);
        }
    }
    /// <summary>
    /// Each Store method writes its value into row[column] and returns that value.
    /// </summary>
    public Operand2 StoreBoolItem(Operand2[] row, int column, bool value)
    {
        Operand2 item = value ? BooleanValue.TrueValue : BooleanValue.FalseValue;
        row[column] = item;
        return item;
    }
    public Operand2 StoreNumberItem(Operand2[] row, int column, double value)
    {
        NumericValue item = new NumericValue(value);
        row[column] = item;
        return item;
    }
    public Operand2 StoreDateItem(Operand2[] row, int column, double value)
    {
        SerialDateValue item = new SerialDateValue(value);
        row[column] = item;
        return item;
    }
    public Operand2 StoreStringItem(Operand2[] row, int column, string value)
    {
        TextValue2 item = new TextValue2(value);
        row[column] = item;
        return item;
    }
    public Operand2 StoreByteItem(Operand2[] row, int column, byte value)
    {
        FormatCodeToken item = FormatCodeToken.FromCode(value);
        row[column] = item;
        return item;
    }
    public Operand2 StoreMissingItem(Operand2[] row, int column)
    {
        Operand2 item = EmptyValue.Instance;
        row[column] = item;
        return item;
    }
    public Operand2 StoreIndexedItem(Operand2[] row, int column, int index)
    {
        Operand2 item = ItemLookup.GetOrCreate(index);
        // Falls back to EmptyValue when ItemLookup yields null.
        if (item == null)
        {
            item = EmptyValue.Instance;
        }
        row[column] = item;
        return item;
    }
}

/// <summary>
/// Holds a payload passed through ArrayCopier.Clone on construction, and again on each read.
/// </summary>
internal sealed class RecordWrapper : ContextualBase
{
    internal readonly byte[] Payload;
    public RecordWrapper(ChannelContext context, byte[] data) : base(false, context)
    {
        Payload = ArrayCopier.Clone(data);
    }
    public byte[] GetPayloadCopy()
    {
        return ArrayCopier.Clone(Payload);
    }
    public byte[] GetPayloadData()
    {
        return GetPayloadCopy();
    }
}

/// <summary>
/// Cell references and 32-bit values for a primary and a secondary side, read from tagged records.
/// </summary>
internal sealed class TableLayout
{
    internal CellRef PrimaryItem;
    internal uint PrimaryValue;
    internal CellRef SecondaryItem;
    internal uint SecondaryValue;
    internal System.Collections.Generic.List<CellRef> PrimaryItems;
    internal System.Collections.Generic.List<CellRef> SecondaryItems;
    internal uint[] PrimaryValues;
    internal uint[] SecondaryValues;
    internal TableLayout(int primaryCount, int secondaryCount)
    {
        PrimaryValues = new uint[primaryCount];
        SecondaryValues = new uint[secondaryCount];
        PrimaryItems = new System.Collections.Generic.List<CellRef>();
        SecondaryItems = new System.Collections.Generic.List<CellRef>();
    }
    /// <summary>
    /// Reads tags until kind 0. Kinds 1 and 4 append cell references, and kinds 2 and 5 fill the
    /// value arrays in order, so the constructor's counts must be at least the number of values
    /// present. The single fields keep the last item read.
    /// </summary>
    internal TableLayout ReadRecords(RecordReader4 reader)
    {
        int primaryIndex = 0;
        int secondaryIndex = 0;
        while (true)
        {
            ParseToken token = reader.ReadTag();
            switch (token.Kind)
            {
            case 0:
                return this;
            case 1:
                PrimaryItem = CellRef.Read(reader);
                PrimaryItems.Add(PrimaryItem);
                continue;
            case 2:
                PrimaryValue = reader.ReadUInt32();
                PrimaryValues[primaryIndex] = PrimaryValue;
                primaryIndex++;
                continue;
            case 4:
                SecondaryItem = CellRef.Read(reader);
                SecondaryItems.Add(SecondaryItem);
                continue;
            case 5:
                SecondaryValue = reader.ReadUInt32();
                SecondaryValues[secondaryIndex] = SecondaryValue;
                secondaryIndex++;
                continue;
            }
            // Unknown tags are skipped using their payload.
            reader.SkipField(token.Payload);
        }
    }
}

/// <summary>
/// Flags uses bit 64 as an inactive marker and bits 0-1 as a two-bit state; these methods leave the
/// other bits untouched.
/// </summary>
internal sealed class CellItem2
{
    internal readonly int Index;
    internal object Tag;
    internal byte Flags;
    internal CellItem2(int index)
    {
        Index = index;
    }
    internal CellItem2(int index, int flags)
    {
        Index = index;
        Flags = (byte)flags;
    }
    internal bool IsActive()
    {
        return (Flags & 64) == 0;
    }
    internal void MarkInactive()
    {
        Flags |= 64;
    }
    internal int GetState()
    {
        return Flags & 3;
    }
    /// <summary>
    /// state should be 0-3, since any higher bits would be ORed into the other flags.
    /// </summary>
    internal void SetState(int state)
    {
        Flags &= 252;
        Flags = (byte)(Flags | state);
    }
    /// <summary>
    /// The state becomes 3 - first - second; for example (1,1) gives 1, (0,0) gives 3 and (1,2)
    /// gives 0.
    /// </summary>
    internal void SetStateFromPair(int first, int second)
    {
        Flags &= 252;
        Flags = (byte)(Flags | 3 - first - second);
    }
    /// <summary>
    /// The state becomes 1 when flag is 0, and 0 otherwise.
    /// </summary>
    internal void SetStateFromFlag(int flag)
    {
        Flags &= 252;
        Flags = (byte)(Flags | (flag == 0 ? 1 : 0));
    }
}

/// <summary>
/// Wraps one Asn1Tag, encodes it to a stream on request and reports a fixed content type.
/// </summary>
internal sealed class ChunkWriter2 : ContainerStream, IStreamConsumer
{
    private readonly Asn1Tag content;
    public ChunkWriter2(DataSource source) : this(new Asn1Tag(source.Token()))
    {
    }
    public ChunkWriter2(Asn1Tag tag)
    {
        // A null tag is rejected here, so WriteContent never sees a null tag.
        content = tag ?? throw new System.ArgumentNullException(StringTable.Get(-301788200));
    }
    public void WriteContent(System.IO.Stream output)
    {
        content.Encode(output);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public ObjectIdentifier ContentType()
    {
        return ChartRecordKeys.ChartKey046;
    }
}

/// <summary>
/// Builds record type 275 from three dimension strings plus a leading flag byte.
/// </summary>
internal sealed class ExtendedStringRecord : RecordBase
{
    internal ExtendedStringRecord(CacheDimension dimension)
    {
        RecordType = 275;
        // The size reserves 1 byte plus, for each string, 4 bytes and 2 per character; for example
        // lengths 3, 0 and 5 give 1 + 10 + 4 + 14 = 29.
        int size = 1;
        size += 4 + dimension.FirstText.Length * 2;
        size += 4 + dimension.SecondText.Length * 2;
        size += 4 + dimension.ThirdText.Length * 2;
        RecordData = new byte[size];
        if (dimension.IsFlagged)
        {
            RecordData[0] = 1;
        }
        int offset = 1;
        offset = BinaryRecordCodec.WriteEmptyableString(RecordData, offset, dimension.FirstText);
        offset = BinaryRecordCodec.WriteEmptyableString(RecordData, offset, dimension.SecondText);
        offset = BinaryRecordCodec.WriteEmptyableString(RecordData, offset, dimension.ThirdText);
    }
}

/// <summary>
/// SetScope must run before Scope, because Scope hands the stored random source to a new
/// WriterTarget on every call.
/// </summary>
internal sealed class ReaderSession : IScopeHolder
{
    private RandomSource3 randomSource;
    public ReaderSession()
    {
    }
    public void SetScope(RecordBase3 scope)
    {
        randomSource = scope.GetRandomSource();
    }
    public OperandPair Scope()
    {
        WriterTarget target = new WriterTarget(randomSource);
        // Pairs the target's result with the target itself.
        return new OperandPair(target.GetResult(), target);
    }
}
