/*
 * Decompresses LZSS-style data. A flag byte decides, bit by bit from the lowest, whether each
 * following item is a literal byte or a two-byte back-reference into a 4096-byte ring window.
 * DecodeStream holds the whole decoder inline, while Decode hands each call to a fresh
 * DecoderState. The two public wrappers collect output in a MemoryStream and return its bytes.
 */
using System.Collections.Generic;
using System.IO;

internal sealed partial class LzssCodec
{
    public LzssCodec()
    {
    }

    /// <summary>
    /// Keeps the low eight bits under default unchecked arithmetic, e.g. 300 becomes 44.
    /// </summary>
    public static byte ToByte(int i)
    {
        return (byte)i;
    }

    /// <summary>
    /// byte is unsigned in C#, so the first branch always applies and the result is b itself, 0 to
    /// 255.
    /// </summary>
    public static int ToUnsignedInt(byte b)
    {
        return b >= 0 ? (int)b : (int)b + 256;
    }

    //<summary>
    //Gets the byte data.
    //</summary>
    //<param name="inStream">The in stream.</param>
    //<returns></returns>
    public byte[] DecompressBytes(Stream inStream)
    {
        // Disposed in finally so the buffer is released even if decoding throws; ToArray copies
        // the bytes out before that.
        MemoryStream outStream = new MemoryStream();
        try
        {
            this.Decode(inStream, outStream);
            return outStream.ToArray();
        }
        finally
        {
            outStream.Dispose();
        }
    }

    //<summary>
    //Gets the byte data.
    //</summary>
    //<param name="inStream">The in stream.</param>
    //<returns></returns>
    public byte[] DecompressBuffered(Stream inStream)
    {
        MemoryStream outStream = new MemoryStream();
        try
        {
            this.DecodeStream(inStream, outStream);
            return outStream.ToArray();
        }
        finally
        {
            outStream.Dispose();
        }
    }

    //<summary>
    //Decompresses the specified in stream.
    //</summary>
    //<param name="inStream">The in stream.</param>
    public void DecodeStream(Stream inStream, Stream outStream)
    {
        int b2;
        int position;
        byte[] window = new byte[4096];

        int iwindow = 0;
        int ib;
        while ((ib = inStream.ReadByte()) != -1)
        {
            // i takes 1, 2, 4 up to 128, so each flag byte governs up to eight items, lowest bit
            // first.
            for (int i = 1; i < 256; i <<= 1)
            {
                if ((ib & i) > 0)
                {
                    // A set bit means a literal byte, stored in the window and written out; at end
                    // of input it is skipped.
                    if ((b2 = inStream.ReadByte()) != -1)
                    {
                        window[iwindow & 0x0FFF] = ToByte(b2); iwindow++;
                        outStream.WriteByte(ToByte(b2));
                    }
                }
                else
                {
                    int b1 = inStream.ReadByte();
                    int count, length;

                    // b1 holds the low eight offset bits; b0 holds the high four in its top nibble
                    // and the length in its bottom nibble.
                    int b0 = inStream.ReadByte();
                    // break leaves only the bit loop; the ReadByte in the while condition then
                    // returns -1 and decoding ends.
                    if ((b1 == -1) || (b0 == -1))
                        break;

                    length = (b0 & 0x0f) + 3;
                    // Example: b0 = 0x25 and b1 = 0x10 give length 8 and position 512 + 16 = 528,
                    // which becomes 546. Together with the 0x0FFF mask, the branch equals
                    // (position + 18) mod 4096, e.g. 4090 becomes 12.
                    position = (b0 & 0xf0) * 16 + b1;
                    if (position > 4078)
                        position = position - 4078;
                    else
                        position = position + 18;

                    for (count = 0; count < length; count++)
                    {
                        // Copying one byte at a time lets a run overlap its own output, so a
                        // reference just behind iwindow repeats recent bytes.
                        window[(iwindow + count) & 0x0FFF] = window[(position + count) & 0x0FFF];
                        byte x = window[(position + count) & 0x0FFF];
                        outStream.WriteByte(x);
                    }
                    iwindow += length;
                }
            }
        }
    }

    public void Decode(Stream inStream, Stream outStream)
    {
        // A new DecoderState per call starts with empty buffers and dictionaries.
        DecoderState state = new DecoderState();
        state.tmv(inStream, outStream);
    }

    private sealed partial class DecoderState
    {
        private int iread;
        private int iwind;
        private int i0;
        private int comprOff;
        private int isym;
        private int symbol;
        private int posbits;
        private int iout;
        private int iUnc;

        private Stream input;
        private byte[] window = new byte[4096]; //window buffer for lookback
        private byte[] readBuff = new byte[16]; //read buffer
        private byte[] compBuff = new byte[18]; //compression output
        private Dictionary<string, int> sequenceOffsets = new Dictionary<string, int>();
        private Dictionary<int, List<string>> sequencesByLength = new Dictionary<int, List<string>>();

        public DecoderState()
        {
        }
    }
}
