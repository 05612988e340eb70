/*
 * Decodes the compressed symbols of one DEFLATE block into the sliding window owned by an
 * Inflater3, using Huffman tables laid out as flat int arrays of (operation, bit count, value)
 * triples. Process is a resumable state machine. Mode, need, length, distance, literal and the
 * current tree live in fields, while the bit buffer, bit count and window write position are
 * copied in from blocks at entry and written back before every return. Decoding can therefore stop
 * whenever input or window space runs out and continue on the next call. Init must run before a
 * block's first Process call. When enough input and space are available, Process hands the work to
 * InflateFast, which decodes many symbols without those checks and returns at its limits.
 */
using System;

using System.Runtime;

namespace DraneZo
{
    internal sealed class InflateCodes
    {
        /// <summary>
        /// Current decoding step: 0 starts a symbol, 1 reads a literal/length code, 2 reads its
        /// extra bits, 3 reads a distance code, 4 reads its extra bits, 5 copies a match and 6
        /// writes a literal. 7 and 8 finish the block and 9 reports a data error; any other value
        /// makes Process return -2.
        /// </summary>
        private int mode;
        private int length;
        /// <summary>
        /// Table walked by modes 1 and 3, with treeIndex as its entry offset and need as the bits
        /// the next lookup takes; all three change when a code continues into a subtable.
        /// </summary>
        private int[] tree;
        private int treeIndex;
        private int need;
        private int literal;
        private int extraBits;
        private int distance;
        private byte literalTreeBits;
        private byte distanceTreeBits;
        private int[] literalTree;
        private int literalTreeIndex;
        private int[] distanceTree;
        private int distanceTreeIndex;
        /// <summary>
        /// inflateMask[n] serves as the mask that keeps the low n bits of the bit buffer.
        /// </summary>
        private static int[] inflateMask;
        internal InflateCodes()
        {
        }

        /// <summary>
        /// Stores the two tables and their bit widths and resets to mode 0; stream is not used
        /// here.
        /// </summary>
        internal void Init(int literalBits, int distanceBits, int[] literalTable, int literalTableIndex, int[] distanceTable, int distanceTableIndex, CompressionStream stream)
        {
            mode = 0;
            literalTreeBits = (byte)literalBits;
            distanceTreeBits = (byte)distanceBits;
            literalTree = literalTable;
            literalTreeIndex = literalTableIndex;
            distanceTree = distanceTable;
            distanceTreeIndex = distanceTableIndex;
            tree = null;
        }

        /// <summary>
        /// Each exit returns whatever blocks.Flush returns, with status passed in as the default
        /// result when decoding stops for lack of input. Every return path first saves the bit
        /// buffer, bit count, input position, remaining count, consumed total and write position.
        /// </summary>
        internal int Process(Inflater3 blocks, CompressionStream stream, int status)
        {
            int writePosition, bitCount, inputIndex;
            int bitBuffer = 0;
            bitCount = 0;
            inputIndex = 0;
            inputIndex = stream.decd;
            int availableIn = stream.dece;
            bitBuffer = blocks.BitBuffer;
            bitCount = blocks.BitCount;
            writePosition = blocks.WindowWritePosition;
            // Free window space before the read position or the window end. With write 50 and read
            // 100 this is 49, one slot short so that a full window is not mistaken for an empty
            // one. With write 200, read 100 and blocks.fcto 32768 it is 32568; wrapping to the
            // start is handled where bytes are written.
            int space = writePosition < blocks.WindowReadPosition ? blocks.WindowReadPosition - writePosition - 1 : blocks.fcto - writePosition;
            while (true)
            {
                int tableIndex, operation, bitsNeeded, result, copyFrom;
                int currentMode = mode;
                switch (currentMode)
                {
                    case 0:
                        // 258 is the longest DEFLATE match, so with that much space and at least
                        // 10 input bytes the fast loop can write a whole match and refill bits
                        // without checking either limit.
                        if (space >= 258 && availableIn >= 10)
                        {
                            // InflateFast reads and updates this state through blocks and stream,
                            // so it is stored before the call and reloaded after it.
                            blocks.BitBuffer = bitBuffer;
                            blocks.BitCount = bitCount;
                            stream.dece = availableIn;
                            stream.decf += inputIndex - stream.decd;
                            stream.decd = inputIndex;
                            blocks.WindowWritePosition = writePosition;
                            status = InflateFast(literalTreeBits, distanceTreeBits, literalTree, literalTreeIndex, distanceTree, distanceTreeIndex, blocks, stream);
                            inputIndex = stream.decd;
                            availableIn = stream.dece;
                            bitBuffer = blocks.BitBuffer;
                            bitCount = blocks.BitCount;
                            writePosition = blocks.WindowWritePosition;
                            space = writePosition < blocks.WindowReadPosition ? blocks.WindowReadPosition - writePosition - 1 : blocks.fcto - writePosition;
                            if (status != 0)
                            {
                                // A result of 1 means the fast loop reached end of block, giving
                                // mode 7; any other nonzero result is a data error, giving mode 9.
                                mode = status == 1 ? 7 : 9;
                                break;
                            }
                        }

                        // Otherwise, or after the fast loop stops at its limits with 0, the next
                        // symbol is decoded step by step from the root of the literal/length
                        // table.
                        need = literalTreeBits;
                        tree = literalTree;
                        treeIndex = literalTreeIndex;
                        mode = 1;
                        goto case 1;
                    case 1:
                        bitsNeeded = need;
                        // Pulls whole bytes into the bit buffer, lowest bits first, until need
                        // bits are present. With no input left, the state is saved and Process
                        // returns; mode and need stay in fields, so the next call resumes this
                        // lookup. Once a byte is available, status becomes 0, so a later stop for
                        // lack of input reports that progress rather than the incoming status.
                        while (bitCount < bitsNeeded)
                        {
                            if (availableIn != 0)
                            {
                                status = 0;
                            }
                            else
                            {
                                blocks.BitBuffer = bitBuffer;
                                blocks.BitCount = bitCount;
                                stream.dece = availableIn;
                                stream.decf += inputIndex - stream.decd;
                                stream.decd = inputIndex;
                                blocks.WindowWritePosition = writePosition;
                                result = blocks.Flush(stream, status);
                                return result;
                            }

                            availableIn--;
                            bitBuffer |= (stream.decc[inputIndex++] & 0xff) << bitCount;
                            bitCount += 8;
                        }

                        // Each table entry is three ints: operation, code length in bits and
                        // value. The entry's bit count is dropped from the buffer before its
                        // operation is examined.
                        tableIndex = (treeIndex + (bitBuffer & inflateMask[bitsNeeded])) * 3;
                        bitBuffer >>= tree[tableIndex + 1];
                        bitCount -= tree[tableIndex + 1];
                        operation = tree[tableIndex];
                        // Operation 0 is a literal byte, which mode 6 writes.
                        if (operation == 0)
                        {
                            literal = tree[tableIndex + 2];
                            mode = 6;
                            break;
                        }

                        // Bit 16 marks a length base, whose low four bits give the number of extra
                        // bits that mode 2 reads.
                        if ((operation & 16) != 0)
                        {
                            extraBits = operation & 15;
                            length = tree[tableIndex + 2];
                            mode = 2;
                            break;
                        }

                        // Without bit 64 the entry links to a subtable. Operation gives the bits
                        // for the next lookup and value the offset from this entry, and the loop
                        // runs mode 1 again.
                        if ((operation & 64) == 0)
                        {
                            need = operation;
                            treeIndex = tableIndex / 3 + tree[tableIndex + 2];
                            break;
                        }

                        // Bit 32 marks end of block.
                        if ((operation & 32) != 0)
                        {
                            mode = 7;
                            break;
                        }

                        // Any other entry is an invalid code. A message is stored in stream.deck
                        // and the machine stays in mode 9, so later calls keep returning -3.
                        mode = 9;
                        stream.deck = global::DraneZo.StringDecoder2.GetString(1580256761);
                        status = -3;
                        blocks.BitBuffer = bitBuffer;
                        blocks.BitCount = bitCount;
                        stream.dece = availableIn;
                        stream.decf += inputIndex - stream.decd;
                        stream.decd = inputIndex;
                        blocks.WindowWritePosition = writePosition;
                        result = blocks.Flush(stream, status);
                        return result;
                    case 2:
                        bitsNeeded = extraBits;
                        while (bitCount < bitsNeeded)
                        {
                            if (availableIn != 0)
                            {
                                status = 0;
                            }
                            else
                            {
                                blocks.BitBuffer = bitBuffer;
                                blocks.BitCount = bitCount;
                                stream.dece = availableIn;
                                stream.decf += inputIndex - stream.decd;
                                stream.decd = inputIndex;
                                blocks.WindowWritePosition = writePosition;
                                result = blocks.Flush(stream, status);
                                return result;
                            }

                            availableIn--;
                            bitBuffer |= (stream.decc[inputIndex++] & 0xff) << bitCount;
                            bitCount += 8;
                        }

                        // Example: a length base of 11 with one extra bit set gives length 12.
                        length += bitBuffer & inflateMask[bitsNeeded];
                        bitBuffer >>= bitsNeeded;
                        bitCount -= bitsNeeded;
                        need = distanceTreeBits;
                        tree = distanceTree;
                        treeIndex = distanceTreeIndex;
                        mode = 3;
                        goto case 3;
                    case 3:
                        bitsNeeded = need;
                        while (bitCount < bitsNeeded)
                        {
                            if (availableIn != 0)
                            {
                                status = 0;
                            }
                            else
                            {
                                blocks.BitBuffer = bitBuffer;
                                blocks.BitCount = bitCount;
                                stream.dece = availableIn;
                                stream.decf += inputIndex - stream.decd;
                                stream.decd = inputIndex;
                                blocks.WindowWritePosition = writePosition;
                                result = blocks.Flush(stream, status);
                                return result;
                            }

                            availableIn--;
                            bitBuffer |= (stream.decc[inputIndex++] & 0xff) << bitCount;
                            bitCount += 8;
                        }

                        // Same lookup as mode 1, but the distance table has no literal or
                        // end-of-block entries, so only a distance base or a subtable link is
                        // valid.
                        tableIndex = (treeIndex + (bitBuffer & inflateMask[bitsNeeded])) * 3;
                        bitBuffer >>= tree[tableIndex + 1];
                        bitCount -= tree[tableIndex + 1];
                        operation = tree[tableIndex];
                        if ((operation & 16) != 0)
                        {
                            extraBits = operation & 15;
                            distance = tree[tableIndex + 2];
                            mode = 4;
                            break;
                        }

                        if ((operation & 64) == 0)
                        {
                            need = operation;
                            treeIndex = tableIndex / 3 + tree[tableIndex + 2];
                            break;
                        }

                        mode = 9;
                        stream.deck = global::DraneZo.StringDecoder2.GetString(1580256667);
                        status = -3;
                        blocks.BitBuffer = bitBuffer;
                        blocks.BitCount = bitCount;
                        stream.dece = availableIn;
                        stream.decf += inputIndex - stream.decd;
                        stream.decd = inputIndex;
                        blocks.WindowWritePosition = writePosition;
                        result = blocks.Flush(stream, status);
                        return result;
                    case 4:
                        bitsNeeded = extraBits;
                        while (bitCount < bitsNeeded)
                        {
                            if (availableIn != 0)
                            {
                                status = 0;
                            }
                            else
                            {
                                blocks.BitBuffer = bitBuffer;
                                blocks.BitCount = bitCount;
                                stream.dece = availableIn;
                                stream.decf += inputIndex - stream.decd;
                                stream.decd = inputIndex;
                                blocks.WindowWritePosition = writePosition;
                                result = blocks.Flush(stream, status);
                                return result;
                            }

                            availableIn--;
                            bitBuffer |= (stream.decc[inputIndex++] & 0xff) << bitCount;
                            bitCount += 8;
                        }

                        distance += bitBuffer & inflateMask[bitsNeeded];
                        bitBuffer >>= bitsNeeded;
                        bitCount -= bitsNeeded;
                        mode = 5;
                        goto case 5;
                    case 5:
                        // The source lies distance bytes behind the write position in the circular
                        // window; with write 10, distance 30 and blocks.fcto 32768 it is 32748. It
                        // is recomputed from the stored distance on each entry. That stays correct
                        // because the write position and the source advance together while length
                        // counts down.
                        copyFrom = writePosition - distance;
                        while (copyFrom < 0)
                        {
                            copyFrom += blocks.fcto;
                        }

                        // Bytes are copied one at a time, so a distance shorter than the length
                        // repeats recent output; distance 1 with length 5 repeats the last byte
                        // five times.
                        while (length != 0)
                        {
                            // With no space, the write position first wraps to the window start if
                            // it sits at the end and the read position is not at the start.
                            // Otherwise a flush drains the window. Process returns only if that
                            // still frees nothing, keeping length for the next call.
                            if (space == 0)
                            {
                                if (writePosition == blocks.fcto && blocks.WindowReadPosition != 0)
                                {
                                    writePosition = 0;
                                    space = writePosition < blocks.WindowReadPosition ? blocks.WindowReadPosition - writePosition - 1 : blocks.fcto - writePosition;
                                }

                                if (space == 0)
                                {
                                    blocks.WindowWritePosition = writePosition;
                                    status = blocks.Flush(stream, status);
                                    writePosition = blocks.WindowWritePosition;
                                    space = writePosition < blocks.WindowReadPosition ? blocks.WindowReadPosition - writePosition - 1 : blocks.fcto - writePosition;
                                    if (writePosition == blocks.fcto && blocks.WindowReadPosition != 0)
                                    {
                                        writePosition = 0;
                                        space = writePosition < blocks.WindowReadPosition ? blocks.WindowReadPosition - writePosition - 1 : blocks.fcto - writePosition;
                                    }

                                    if (space == 0)
                                    {
                                        blocks.BitBuffer = bitBuffer;
                                        blocks.BitCount = bitCount;
                                        stream.dece = availableIn;
                                        stream.decf += inputIndex - stream.decd;
                                        stream.decd = inputIndex;
                                        blocks.WindowWritePosition = writePosition;
                                        result = blocks.Flush(stream, status);
                                        return result;
                                    }
                                }
                            }

                            blocks.Window[writePosition++] = blocks.Window[copyFrom++];
                            space--;
                            if (copyFrom == blocks.fcto)
                            {
                                copyFrom = 0;
                            }

                            length--;
                        }

                        mode = 0;
                        break;
                    case 6:
                        // A literal needs one free byte and frees space the same way as the copy
                        // in mode 5.
                        if (space == 0)
                        {
                            if (writePosition == blocks.fcto && blocks.WindowReadPosition != 0)
                            {
                                writePosition = 0;
                                space = writePosition < blocks.WindowReadPosition ? blocks.WindowReadPosition - writePosition - 1 : blocks.fcto - writePosition;
                            }

                            if (space == 0)
                            {
                                blocks.WindowWritePosition = writePosition;
                                status = blocks.Flush(stream, status);
                                writePosition = blocks.WindowWritePosition;
                                space = writePosition < blocks.WindowReadPosition ? blocks.WindowReadPosition - writePosition - 1 : blocks.fcto - writePosition;
                                if (writePosition == blocks.fcto && blocks.WindowReadPosition != 0)
                                {
                                    writePosition = 0;
                                    space = writePosition < blocks.WindowReadPosition ? blocks.WindowReadPosition - writePosition - 1 : blocks.fcto - writePosition;
                                }

                                if (space == 0)
                                {
                                    blocks.BitBuffer = bitBuffer;
                                    blocks.BitCount = bitCount;
                                    stream.dece = availableIn;
                                    stream.decf += inputIndex - stream.decd;
                                    stream.decd = inputIndex;
                                    blocks.WindowWritePosition = writePosition;
                                    result = blocks.Flush(stream, status);
                                    return result;
                                }
                            }
                        }

                        status = 0;
                        blocks.Window[writePosition++] = (byte)literal;
                        space--;
                        mode = 0;
                        break;
                    case 7:
                        // More than seven buffered bits means a whole byte was fetched past the
                        // end-of-block code, so one byte is handed back to the input for the next
                        // block.
                        if (bitCount > 7)
                        {
                            bitCount -= 8;
                            availableIn++;
                            inputIndex--;
                        }

                        blocks.WindowWritePosition = writePosition;
                        status = blocks.Flush(stream, status);
                        writePosition = blocks.WindowWritePosition;
                        space = writePosition < blocks.WindowReadPosition ? blocks.WindowReadPosition - writePosition - 1 : blocks.fcto - writePosition;
                        // If the window still holds data the reader has not taken, Process returns
                        // and stays in mode 7, so a later call can flush again before reporting
                        // end of block.
                        if (blocks.WindowReadPosition != blocks.WindowWritePosition)
                        {
                            blocks.BitBuffer = bitBuffer;
                            blocks.BitCount = bitCount;
                            stream.dece = availableIn;
                            stream.decf += inputIndex - stream.decd;
                            stream.decd = inputIndex;
                            blocks.WindowWritePosition = writePosition;
                            result = blocks.Flush(stream, status);
                            return result;
                        }

                        mode = 8;
                        goto case 8;
                    // Block finished: every call in this mode returns status 1 through Flush.
                    case 8:
                        status = 1;
                        blocks.BitBuffer = bitBuffer;
                        blocks.BitCount = bitCount;
                        stream.dece = availableIn;
                        stream.decf += inputIndex - stream.decd;
                        stream.decd = inputIndex;
                        blocks.WindowWritePosition = writePosition;
                        result = blocks.Flush(stream, status);
                        return result;
                    // Persistent data error: later calls keep returning -3.
                    case 9:
                        status = -3;
                        blocks.BitBuffer = bitBuffer;
                        blocks.BitCount = bitCount;
                        stream.dece = availableIn;
                        stream.decf += inputIndex - stream.decd;
                        stream.decd = inputIndex;
                        blocks.WindowWritePosition = writePosition;
                        result = blocks.Flush(stream, status);
                        return result;
                    default:
                        status = -2;
                        blocks.BitBuffer = bitBuffer;
                        blocks.BitCount = bitCount;
                        stream.dece = availableIn;
                        stream.decf += inputIndex - stream.decd;
                        stream.decd = inputIndex;
                        blocks.WindowWritePosition = writePosition;
                        result = blocks.Flush(stream, status);
                        return result;
                }
            }
        }

        /// <summary>
        /// Does nothing; no resources are held here.
        /// </summary>
        internal void Free(CompressionStream stream)
        {
        }

        /// <summary>
        /// Decodes symbols while at least 258 window bytes and 10 input bytes remain, without
        /// checking input or window limits inside the loop. Returns 0 when those limits stop it, 1
        /// at end of block and -3 on an invalid code. On each return it hands unused whole bytes
        /// back to the input and saves the state to blocks and stream.
        /// </summary>
        internal int InflateFast(int literalBits, int distanceBits, int[] literalTable, int literalTableIndex, int[] distanceTable, int distanceTableIndex, Inflater3 blocks, CompressionStream stream)
        {
            int bitCount, copyLength, writePosition, copyFrom, bitBuffer, availableIn, operation;
            int inputIndex = stream.decd;
            availableIn = stream.dece;
            bitBuffer = blocks.BitBuffer;
            bitCount = blocks.BitCount;
            writePosition = blocks.WindowWritePosition;
            int tableIndex;
            int[] table;
            int entry;
            int space = writePosition < blocks.WindowReadPosition ? blocks.WindowReadPosition - writePosition - 1 : blocks.fcto - writePosition;
            int tableBase, distanceValue;
            int literalMask = inflateMask[literalBits];
            int distanceMask = inflateMask[distanceBits];
            do
            {
                // Twenty bits cover the longest literal/length code plus its extra bits. The
                // refill does not test availableIn and relies on the loop condition for input.
                while (bitCount < 20)
                {
                    availableIn--;
                    bitBuffer |= (stream.decc[inputIndex++] & 0xff) << bitCount;
                    bitCount += 8;
                }

                entry = bitBuffer & literalMask;
                table = literalTable;
                tableBase = literalTableIndex;
                tableIndex = (tableBase + entry) * 3;
                // A literal at the root is written directly. continue jumps to the do-while
                // condition, so the limits are rechecked after every literal.
                if ((operation = table[tableIndex]) == 0)
                {
                    bitBuffer >>= table[tableIndex + 1];
                    bitCount -= table[tableIndex + 1];
                    blocks.Window[writePosition++] = (byte)table[tableIndex + 2];
                    space--;
                    continue;
                }

                while (true)
                {
                    // Reached with an entry from the root or from a subtable; its code bits are
                    // dropped before the operation is tested.
                    bitBuffer >>= table[tableIndex + 1];
                    bitCount -= table[tableIndex + 1];
                    if ((operation & 16) != 0)
                    {
                        operation &= 15;
                        // Example: base 35 with three extra bits holding 5 gives copyLength 40.
                        copyLength = table[tableIndex + 2] + (bitBuffer & inflateMask[operation]);
                        bitBuffer >>= operation;
                        bitCount -= operation;
                        // Fifteen bits hold the longest distance code; extra distance bits are
                        // fetched separately below, as many as the entry asks for.
                        while (bitCount < 15)
                        {
                            availableIn--;
                            bitBuffer |= (stream.decc[inputIndex++] & 0xff) << bitCount;
                            bitCount += 8;
                        }

                        entry = bitBuffer & distanceMask;
                        table = distanceTable;
                        tableBase = distanceTableIndex;
                        tableIndex = (tableBase + entry) * 3;
                        operation = table[tableIndex];
                        while (true)
                        {
                            bitBuffer >>= table[tableIndex + 1];
                            bitCount -= table[tableIndex + 1];
                            if ((operation & 16) != 0)
                            {
                                operation &= 15;
                                while (bitCount < operation)
                                {
                                    availableIn--;
                                    bitBuffer |= (stream.decc[inputIndex++] & 0xff) << bitCount;
                                    bitCount += 8;
                                }

                                distanceValue = table[tableIndex + 2] + (bitBuffer & inflateMask[operation]);
                                bitBuffer >>= operation;
                                bitCount -= operation;
                                // The whole match is charged to space at once, since the loop
                                // began with at least 258 free bytes.
                                space -= copyLength;
                                // No wrap: the source sits directly behind the write position. The
                                // first two bytes are copied alone, one at a time when distance is
                                // 1 so that the second byte copies the first, and otherwise by one
                                // BlockCopy.
                                if (writePosition >= distanceValue)
                                {
                                    copyFrom = writePosition - distanceValue;
                                    if (writePosition - copyFrom > 0 && 2 > writePosition - copyFrom)
                                    {
                                        blocks.Window[writePosition++] = blocks.Window[copyFrom++];
                                        blocks.Window[writePosition++] = blocks.Window[copyFrom++];
                                        copyLength -= 2;
                                    }
                                    else
                                    {
                                        System.Buffer.BlockCopy((System.Array)blocks.Window, copyFrom, (System.Array)blocks.Window, writePosition, 2);
                                        writePosition += 2;
                                        copyFrom += 2;
                                        copyLength -= 2;
                                    }
                                }
                                else
                                {
                                    // Wrap: the source starts near the window end. Example:
                                    // blocks.fcto 32768, write 5 and distance 10 give copyFrom
                                    // 32763 and 5 bytes to the end. A match of 8 copies those 5,
                                    // restarts the source at 0 and copies the last 3 below.
                                    copyFrom = writePosition - distanceValue;
                                    do
                                    {
                                        copyFrom += blocks.fcto;
                                    }
                                    while (copyFrom < 0);
                                    operation = blocks.fcto - copyFrom;
                                    if (copyLength > operation)
                                    {
                                        copyLength -= operation;
                                        if (writePosition - copyFrom > 0 && operation > writePosition - copyFrom)
                                        {
                                            do
                                            {
                                                blocks.Window[writePosition++] = blocks.Window[copyFrom++];
                                            }
                                            while (--operation != 0);
                                        }
                                        else
                                        {
                                            System.Buffer.BlockCopy((System.Array)blocks.Window, copyFrom, (System.Array)blocks.Window, writePosition, operation);
                                            writePosition += operation;
                                            copyFrom += operation;
                                            operation = 0;
                                        }

                                        copyFrom = 0;
                                    }
                                }

                                // Buffer.BlockCopy copies overlapping ranges as if through a
                                // temporary buffer. So when the source sits closer behind than the
                                // remaining length, bytes go one at a time to repeat the pattern;
                                // otherwise one BlockCopy moves the rest.
                                if (writePosition - copyFrom > 0 && copyLength > writePosition - copyFrom)
                                {
                                    do
                                    {
                                        blocks.Window[writePosition++] = blocks.Window[copyFrom++];
                                    }
                                    while (--copyLength != 0);
                                }
                                else
                                {
                                    System.Buffer.BlockCopy((System.Array)blocks.Window, copyFrom, (System.Array)blocks.Window, writePosition, copyLength);
                                    writePosition += copyLength;
                                    copyFrom += copyLength;
                                    copyLength = 0;
                                }

                                break;
                            }

                            // A distance entry without bit 16 or 64 links to a subtable: entry
                            // advances by the value plus the next operation bits of input, and the
                            // lookup repeats.
                            if ((operation & 64) == 0)
                            {
                                entry += table[tableIndex + 2];
                                entry += bitBuffer & inflateMask[operation];
                                tableIndex = (tableBase + entry) * 3;
                                operation = table[tableIndex];
                                continue;
                            }

                            // Any other distance entry is invalid. The message goes to
                            // stream.deck, and -3 is returned after the same give-back of input as
                            // the normal exit.
                            stream.deck = global::DraneZo.StringDecoder2.GetString(1580256667);
                            copyLength = stream.dece - availableIn;
                            copyLength = bitCount >> 3 < copyLength ? bitCount >> 3 : copyLength;
                            availableIn += copyLength;
                            inputIndex -= copyLength;
                            bitCount -= copyLength << 3;
                            blocks.BitBuffer = bitBuffer;
                            blocks.BitCount = bitCount;
                            stream.dece = availableIn;
                            stream.decf += inputIndex - stream.decd;
                            stream.decd = inputIndex;
                            blocks.WindowWritePosition = writePosition;
                            return -3;
                        }

                        break;
                    }

                    // A literal/length subtable link is resolved the same way. A literal found
                    // there is written and ends this symbol, while any other entry loops back to
                    // drop its bits and be tested.
                    if ((operation & 64) == 0)
                    {
                        entry += table[tableIndex + 2];
                        entry += bitBuffer & inflateMask[operation];
                        tableIndex = (tableBase + entry) * 3;
                        if ((operation = table[tableIndex]) == 0)
                        {
                            bitBuffer >>= table[tableIndex + 1];
                            bitCount -= table[tableIndex + 1];
                            blocks.Window[writePosition++] = (byte)table[tableIndex + 2];
                            space--;
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    }

                    // Bit 32 is end of block; returning 1 makes Process move to mode 7.
                    if ((operation & 32) != 0)
                    {
                        copyLength = stream.dece - availableIn;
                        copyLength = bitCount >> 3 < copyLength ? bitCount >> 3 : copyLength;
                        availableIn += copyLength;
                        inputIndex -= copyLength;
                        bitCount -= copyLength << 3;
                        blocks.BitBuffer = bitBuffer;
                        blocks.BitCount = bitCount;
                        stream.dece = availableIn;
                        stream.decf += inputIndex - stream.decd;
                        stream.decd = inputIndex;
                        blocks.WindowWritePosition = writePosition;
                        return 1;
                    }

                    // Anything else is an invalid literal/length code.
                    stream.deck = global::DraneZo.StringDecoder2.GetString(1580256761);
                    copyLength = stream.dece - availableIn;
                    copyLength = bitCount >> 3 < copyLength ? bitCount >> 3 : copyLength;
                    availableIn += copyLength;
                    inputIndex -= copyLength;
                    bitCount -= copyLength << 3;
                    blocks.BitBuffer = bitBuffer;
                    blocks.BitCount = bitCount;
                    stream.dece = availableIn;
                    stream.decf += inputIndex - stream.decd;
                    stream.decd = inputIndex;
                    blocks.WindowWritePosition = writePosition;
                    return -3;
                }
            }
            while (space >= 258 && availableIn >= 10);
            // copyLength is reused here for the bytes to return: no more than were read in this
            // call, and no more than the whole bytes still unused in the bit buffer. With 12 bytes
            // read and 19 bits buffered, 2 bytes go back and 3 bits remain.
            copyLength = stream.dece - availableIn;
            copyLength = bitCount >> 3 < copyLength ? bitCount >> 3 : copyLength;
            availableIn += copyLength;
            inputIndex -= copyLength;
            bitCount -= copyLength << 3;
            blocks.BitBuffer = bitBuffer;
            blocks.BitCount = bitCount;
            stream.dece = availableIn;
            stream.decf += inputIndex - stream.decd;
            stream.decd = inputIndex;
            blocks.WindowWritePosition = writePosition;
            return 0;
        }
    }
}
