/*
 * Keeps a copy of an input byte block, a separate buffer of UTF-16 encoded names, two byte bounds
 * and a running counter for one owning header. The constructor stores the data and derives
 * per-byte flags. Flush later compares the tail of the stored bytes against the lengths of a
 * second table, so SetTable must be called before Flush whenever the buffer holds data. Each
 * AppendName call also moves the counter and the lower bound.
 */
using System.Text;
using System.IO;

    internal sealed class StreamEncoder2
    {
        private byte[] flags;

        private readonly BlockHeader2 owner;

        private BlockHeader2 otherTable;

        private readonly MemoryStream buffer = new MemoryStream();

        private byte low = 0;

        private byte high = 255;

        private int counter = 0;

        private readonly MemoryStream nameBuffer = new MemoryStream();

        internal StreamEncoder2(BlockHeader2 header, byte[] data, bool first, bool second)
        {
            bool differs = first != second;

            // The bounds are taken from the first two bytes only when the two flags differ, so in
            // that case data needs at least two bytes.
            if (differs)
            {
                low = data[0];
                high = data[1];
            }

            buffer.Write(data, 0, data.Length);

            bool flagged = ProcessBytes(data);
            if (flagged)
                counter += 10;

            bool noFlag = !header.GetFlag();
            if (noFlag)
                BlockHeader2.ComputeOffset(0);

            owner = header;
        }

        internal bool ProcessBytes(byte[] data)
        {
            flags = new byte[data.Length];
            int i = 0;

            while (i < data.Length)
            {
                // Each flag keeps only the top bit of its byte, and bit 0x02 is always set.
                flags[i] = (byte)(data[i] & 0x80);
                flags[i] |= 0x02;

                i++;
            }

            var isSet = (flags[0] & 0x08) == 0x08;
            return isSet;
        }

        internal bool AppendName(byte[] bytes, string name)
        {
            // The incoming array is replaced by the UTF-16 bytes of name, two bytes per character.
            bytes = Encoding.Unicode.GetBytes(name);
            nameBuffer.Write(bytes, 0, bytes.Length);
            Advance();

            // Returns true while fewer than 16 bytes, that is 8 UTF-16 units, have been appended
            // in total: appending "abc" and then "de" gives 10 bytes and true.
            bool isShort = nameBuffer.Length < 16L;

            if (isShort)
                return true;

            return false;
        }

        internal BlockHeader2 SetTable(int[] values, BlockHeader2 table)
        {
            otherTable = table;
            return owner;
        }

        internal void Flush(bool reset)
        {
            int index;
            byte[] bytes;
            int count;
            if (reset)
            {
                low = 0;
            }

            bool hasData = buffer.Length > 0L;
            if (hasData)
            {
                // Only the last half-plus-one bytes are checked, walking backwards: a 6-byte
                // buffer checks indices 5, 4, 3 and 2.
                int half = (int)buffer.Length / 2 + 1;

                bytes = buffer.ToArray();

                bool isFull = ErrorReporter2.GetState() == 0xFF;
                if (isFull)
                    ErrorReporter2.SetState(0x80);

                index = bytes.Length - 1;
                count = 0;

                while (count < half)
                {
                    bool isMarker = bytes[index] == 0xFF;
                    if (isMarker)
                        counter += 1;

                    // The comparison table needs a length entry at every checked index, which
                    // means it must hold at least as many entries as the buffer has bytes.
                    var expected = (byte)otherTable.GetLengths()[index];
                    var actual = bytes[index];

                    bool mismatch = actual != expected;
                    if (mismatch)
                        ErrorReporter2.Report(0x80);

                    index--;
                    count++;
                }
            }
        }

        internal void Process(string text, bool flag)
        {
            ChecksumVerifier verifier = new ChecksumVerifier(this);
            int[] values = verifier.ReadVerifiedBytes(5u, 5u);

            // Only a result with ten or more values updates high, which takes the tenth value
            // truncated to a byte.
            bool enough = values.Length >= 10;
            if (enough)
                high = (byte)values[9];
        }

        private void Advance()
        {
            bool notTen = counter != 10;
            if (notTen)
                counter += 5;

            // Byte arithmetic wraps in an unchecked context, so low goes from 0 to 255.
            low--;
        }

        internal MemoryStream GetBuffer()
        {
            return buffer;
        }

        internal byte GetLow()
        {
            return low;
        }

        internal byte GetHigh()
        {
            return high;
        }

        internal MemoryStream GetNameBuffer()
        {
            return nameBuffer;
        }

        internal BlockHeader2 GetOwner()
        {
            return owner;
        }

        internal BlockHeader2 GetOtherTable()
        {
            return otherTable;
        }
    }
