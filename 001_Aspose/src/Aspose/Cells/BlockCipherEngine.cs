/*
 * Feeds data through a SeededStream: WriteByte and WriteBytes encode their input with
 * LengthEncoder before passing it to the engine. Flush resets the engine and arms pendingLength.
 * The first ReadBlock or WriteBlock after that feeds a length record first: the output size in
 * bits for a read, or zero for a block write. ReadBlock then flushes, so each read closes one
 * cycle and opens the next.
 */
namespace Aspose.Cells
{
    internal sealed class BlockCipherEngine : IBlockStream, IByteStream
    {
        private readonly SeededStream engine;
        private readonly int wordSize;
        private readonly int outputLength;
        /// <summary>
        /// Armed by Flush and cleared by WriteOutputLength, so the length record is fed once per
        /// cycle.
        /// </summary>
        private bool pendingLength = false;

        public BlockCipherEngine(int wordSizeInBits, byte[] hValues)
            : this(wordSizeInBits, hValues, wordSizeInBits * 2)
        {
        }

        public BlockCipherEngine(int wordSizeInBits, byte[] hValues, int outputSizeInBits)
        {
            this.engine = new SeededStream(wordSizeInBits, ConfigBytes, hValues);
            this.wordSize = wordSizeInBits;
            // Rounds bits up to whole bytes: 192 bits give 24 and 100 bits give 13.
            this.outputLength = (outputSizeInBits + 7) / 8;
            this.Flush();
        }

        public BlockCipherEngine(BlockCipherEngine t)
        {
            this.engine = new SeededStream(t.engine);
            this.wordSize = this.engine.bsfm;
            // Derived from the copied engine's word size rather than taken from t: 64 bits give 64
            // * 2 / 8 = 16 bytes.
            this.outputLength = this.wordSize * 2 / 8;
            this.pendingLength = t.pendingLength;
        }

        private static readonly byte[] ConfigBytes = TextCodec2.ncl("0123456789?BCDEF");

        public string ReadText()
        {
            // Substring throws if the engine's name is shorter than six characters.
            return "Tiger-" + this.engine.ReadText().Substring(6);
        }

        public int Length()
        {
            return this.engine.lrn();
        }

        public int Position()
        {
            return this.outputLength;
        }

        public void WriteByte(byte input)
        {
            byte[] b = LengthEncoder.EncodeByteWithLength(input);
            this.engine.lrl(b, 0, b.Length);
        }

        public void WriteBytes(byte[] input, int inOff, int len)
        {
            byte[] b = LengthEncoder.EncodeBytesWithLength(input, inOff, len);
            this.engine.lrl(b, 0, b.Length);
        }

        private void WriteOutputLength(int input)
        {
            byte[] b = LengthEncoder.EncodeLengthReversed((long)(input * 8));
            this.engine.lrl(b, 0, b.Length);
            this.pendingLength = false;
        }

        public int ReadBytes(byte[] output, int outOff)
        {
            return this.ReadBlock(output, outOff, this.Position());
        }

        public int ReadBlock(byte[] outBytes, int outOff, int outLen)
        {
            if (this.pendingLength)
            {
                this.WriteOutputLength(this.Position());
            }
            // Flush runs after reading so that the next write starts a fresh cycle.
            int num = this.engine.lrp(outBytes, outOff, outLen);
            this.Flush();
            return num;
        }

        public int WriteBlock(byte[] out32, int outOff, int outLen)
        {
            if (this.pendingLength)
            {
                this.WriteOutputLength(0);
            }
            return this.engine.WriteBlock(out32, outOff, outLen);
        }

        public void Flush()
        {
            this.engine.Flush();
            this.pendingLength = true;
        }
    }
}
