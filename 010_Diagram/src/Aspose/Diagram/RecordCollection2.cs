namespace Aspose.Diagram
{
    /// summary
    /// Class represents group of shape sheets or subsheets
    /// /summary
    internal sealed class RecordCollection2 : Collection<FormulaParser2>
    {
        /// <summary>
        /// Decoder handed unchanged to every record built from a type-2 chunk.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private OperandDecoder decoder;

        /// <summary>
        /// Whole source buffer; chunks are read from it starting at offset.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] data;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int offset;

        /// <summary>
        /// Selects the chunk header layout and is also passed to each record.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int version;

        public RecordCollection2(OperandDecoder decoder, byte[] data, int offset, int version)
            : base()
        {
            this.version = version;
            this.decoder = decoder;
            this.data = data;
            this.offset = offset;

            // Versions up to 5 use a 16-bit length prefix with the type byte at index 2; later
            // versions use a 32-bit length with the type at index 4.
            if (version <= 5)
            {
                ReadLegacyChunks();
            }
            else
            {
                ReadChunks();
            }
        }

        public int AddRecord(FormulaParser2 record)
        {
            InnerList.Add(record);
            // The new record is last, so its index is Count - 1; the third record added gets index
            // 2. The same record can be added more than once.
            int index = InnerList.Count - 1;
            return index;
        }

        public void RemoveRecord(FormulaParser2 record)
        {
            InnerList.Remove(record);
        }

        /// summary
        /// Provides access to the shapes' sheets of shape chunk
        /// /summary
        /// param name="id"The shape chunk index /param
        /// returnsThe shapes' sheets /returns
        public FormulaParser2 FindById(int id)
        {
            // The first record in insertion order whose opcode equals id wins; null means no
            // match.
            FormulaParser2 result = null;
            foreach (FormulaParser2 record in InnerList)
            {
                if (record.GetOpcode() == id)
                {
                    result = record;
                    break;
                }
            }

            return result;
        }

        /// summary
        /// Reads the information about the shape sheet or a sub-sheet of the sheet.
        /// /summary
        [ConditionalWrite(true)]
        public void ProcessAll()
        {
            // The constructor only splits the buffer into records; their contents are parsed here,
            // in insertion order.
            foreach (FormulaParser2 record in InnerList)
            {
                record.ReadRecords();
            }
        }

        private void ReadLegacyChunks()
        {
            int position = offset;
            // At least two bytes must remain to read the length prefix.
            while (position <= data.Length - 2)
            {
                int length = BinaryConverter.ReadInt16(data, position);

                // A length of 2 or less would never advance the position, and a chunk running past
                // the buffer is truncated; either one ends reading but keeps the records already
                // added.
                if (length <= 2 || position + length > data.Length)
                {
                    return;
                }

                // The copy keeps the header, so the record sees its own length and type bytes.
                byte[] chunk = new byte[length];
                System.Array.Copy(data, position, chunk, 0, length);
                byte chunkType = chunk[2];
                switch (chunkType)
                {
                    // Only type-2 chunks become records; every other type is skipped by length.
                    case (byte)2:
                        FormulaParser2 record = new FormulaParser2(decoder, chunk, version);
                        AddRecord(record);
                        break;
                }

                position = position + length;
            }
        }

        private void ReadChunks()
        {
            int position = offset;
            while (position <= data.Length - 4)
            {
                int length = BinaryConverter.ReadInt32(data, position);
                // In a 40-byte buffer, a chunk at position 10 with length 50 ends at 60, which is
                // past 40, so reading stops.
                if (length <= 6 || length + position > data.Length)
                {
                    position = position + length;
                    return;
                }

                byte[] chunk = new byte[length];
                System.Array.Copy(data, position, chunk, 0, length);
                // The type byte follows the 4-byte length.
                byte chunkType = chunk[4];
                switch (chunkType)
                {
                    case (byte)2:
                        FormulaParser2 record = new FormulaParser2(decoder, chunk, version);
                        AddRecord(record);
                        break;
                }

                position = position + length;
            }
        }
    }
}
