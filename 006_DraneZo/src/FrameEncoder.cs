/*
 * Holds the buffers and counters for one encoding pass over a content byte block tied to a source
 * cipher state. The constructor copies the content into the input buffer, may take a pending count
 * and mode from the first two bytes, derives per-byte flags and keeps the given state as the
 * source. TryAppend writes UTF-16 text to the output buffer and advances the counters. SetTarget
 * records a second state, and Finish compares the tail of the input buffer with that target's key
 * words, so SetTarget must come before Finish.
 */
using System.IO;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

internal sealed class FrameEncoder
{
    private readonly MemoryStream inputBuffer = new MemoryStream();
    private byte[] flags;
    private int counter;
    private readonly CipherState source;
    private CipherState target;
    /// <summary>
    /// Stays at this default unless the constructor's header bytes or ReadModes replace it.
    /// </summary>
    private byte mode = 0xFF;
    private byte pendingCount;
    private readonly MemoryStream outputBuffer = new MemoryStream();

    internal FrameEncoder(CipherState gstate, byte[] content, bool isOpenFile, bool isContentKeyOpen)
    {
        // The first two bytes are read only when exactly one of the two flags is true; content
        // must then hold at least two bytes. Empty content fails in any case, because ComputeFlags
        // reads flags[0].
        if (isOpenFile != isContentKeyOpen)
        {
            pendingCount = content[0];
            mode = content[1];
        }

        inputBuffer.Write(content, 0, content.Length);

        if (ComputeFlags(content))
        {
            counter = 10;
        }
        if (!gstate.GetHasHighBytes())
        {
            CipherState.Mix(0);
        }
        source = gstate;
    }

    internal bool ComputeFlags(byte[] content)
    {
        flags = new byte[content.Length];
        for (int i = 0; i < content.Length; i++)
        {
            // Keeps only the top bit of each content byte and adds bit 0x2, e.g. 0xC5 → 0x82 and
            // 0x41 → 0x02.
            flags[i] = (byte)(content[i] & 0x80);
            flags[i] |= 0x2;
        }

        return (flags[0] & 0x8) == 0x8;
    }

    internal bool TryAppend(byte[] bContentKeyFix, string contentValues)
    {
        // Encoding.Unicode is UTF-16 little-endian, two bytes per BMP character.
        var contentValuesByteArr = Encoding.Unicode.GetBytes(contentValues);
        outputBuffer.Write(contentValuesByteArr, 0, contentValuesByteArr.Length);
        Advance();

        // The output length is cumulative across calls: appending "abc" (6 bytes) to an empty
        // buffer returns true, while eight characters (16 bytes) return false.
        if (outputBuffer.Length < 0x10)
        {
            return true;
        }
        return false;
    }

    internal CipherState SetTarget(int[] setting, CipherState gstate)
    {
        target = gstate;

        return source;
    }

    internal void Finish(bool nowPublic)
    {
        byte[] contentArr;
        byte bContentKey;

        // Zeroes the pending count before the tail is scanned.
        if (nowPublic)
        {
            bContentKey = 0;
            pendingCount = bContentKey;
        }

        if (inputBuffer.Length > 0)
        {
            // Scans length/2 + 1 bytes backwards from the last byte; example: length 6 gives 4
            // steps over indices 5, 4, 3, 2. This count never exceeds the length when the length
            // is at least 1.
            var len = (int)inputBuffer.Length / 2 + 1;

            contentArr = inputBuffer.ToArray();
            int headIdx = contentArr.Length - 1;
            if (RuntimeFlags.GetDepth() == 0xFF)
            {
                RuntimeFlags.SetDepth(0x80);
            }

            for (int i = 0; i < len; i++)
            {
                if (contentArr[headIdx] == 0xFF)
                {
                    counter++;
                }
                // Each byte is compared with the low 8 bits of the target key word at the same
                // index, so the key words must reach that index.
                if (contentArr[headIdx] != (byte)target.GetKeyWords()[headIdx])
                {
                    RuntimeFlags.SetThreadDepth(0x80);
                }
                headIdx--;
            }
        }
    }

    internal void ReadModes(string sValue, bool isInit)
    {
        SignatureChecker checker = new SignatureChecker(this);
        // The mode is replaced only when at least ten values come back; otherwise it keeps its
        // current value.
        int[] prefix = checker.ComparePrefix(5, 5);
        if (prefix.Length >= 10)
        {
            mode = (byte)prefix[9];
        }
    }

    /// <summary>
    /// The counter grows by 5 until it is exactly 10 and then stays there (0 → 5 → 10 → 10). The
    /// byte pending count wraps from 0 to 255.
    /// </summary>
    private void Advance()
    {
        if (counter != 10)
        {
            counter += 5;
        }
        pendingCount -= 1;
    }

    internal MemoryStream GetInputBuffer()
    {
        return inputBuffer;
    }

    internal byte GetPendingCount()
    {
        return pendingCount;
    }

    internal byte GetMode()
    {
        return mode;
    }

    internal MemoryStream GetOutputBuffer()
    {
        return outputBuffer;
    }
    internal CipherState GetSource()
    {
        return source;
    }

    internal CipherState GetTarget()
    {
        return target;
    }
}
