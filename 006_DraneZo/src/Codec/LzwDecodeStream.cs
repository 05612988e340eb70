/*
 * Decodes LZW-compressed bytes from a base stream and serves them through a read-only Stream,
 * optionally passing them through a predictor filter. Read pulls one byte at a time through
 * ReadNextByte, which goes to the predictor (built with this stream as its sink) or straight to
 * ReadDecodedByte. ReadDecodedByte drains the current table entry and calls DecodeNextCode when
 * that entry runs out. DecodeNextCode reads one code of codeWidth bits, looks it up in the shared
 * table, adds a new entry and may widen the code. Rewind restarts decoding from the start of the
 * base stream.
 */
namespace Codec {
    using System;
    using System.Collections;
    using System.IO;
    using SectionStreams;
    using PdfErrors;

    internal class LzwDecodeStream : Stream, PredictorFilter.IPredictorSink {
        private PredictorFilter predictor;
        /// <summary>
        /// Added to the table size when choosing the code width: 0 switches width when the count
        /// reaches 512, 1024 or 2048, and 1 switches one entry sooner.
        /// </summary>
        private int earlyChange;
        private bool endOfData;
        private int offset;
        private BitReader bitReader;
        private Stream baseStream;
        private bool closed;
        /// <summary>
        /// Bytes of the most recently decoded code; bufferPosition indexes into it up to
        /// bufferLength.
        /// </summary>
        private byte[] currentEntry;
        private int bufferLength;
        private int bufferPosition;
        /// <summary>
        /// Code decoded just before, or -1 right after a table reset, when no entry may be added.
        /// </summary>
        private int previousCode;
        /// <summary>
        /// Holds byte arrays for codes 0-255 and for added entries, with string placeholders in
        /// slots 256 and 257.
        /// </summary>
        private readonly ArrayList table;
        private int codeWidth;

        /// <summary>
        /// A predictorType of 1 means no predictor, so bytes come straight from the decoder.
        /// </summary>
        public LzwDecodeStream(Stream stream, int predictorType, int colors, int bitsPerComponent, int columns, int earlyChange) {
            this.baseStream = stream;
            if (predictorType != 1) {
                this.predictor = new PredictorFilter(this, predictorType, colors, bitsPerComponent, columns);
            } else {
                this.predictor = null;
            }
            this.earlyChange = earlyChange;
            this.endOfData = false;
            this.offset = 0;
            this.table = new ArrayList();
            this.ResetTable();
            this.codeWidth = 9;
            this.bitReader = new BitReader(this.baseStream);
            this.bitReader.Seek(0, SeekOrigin.Begin);
        }

        /// <summary>
        /// The base stream must support seeking; buffer and table are cleared so the next read
        /// decodes the first code again.
        /// </summary>
        public void Rewind() {
            this.baseStream.Seek(0, SeekOrigin.Begin);
            this.bitReader = new BitReader(this.baseStream);
            this.bitReader.Seek(0, SeekOrigin.Begin);
            this.bufferLength = 0;
            this.bufferPosition = 0;
            this.endOfData = false;
            this.offset = 0;
            this.ResetTable();
        }

        public int ReadNextByte() {
            if (this.predictor != null) {
                return this.predictor.method_0();
            }
            return this.ReadDecodedByte();
        }

        /// <summary>
        /// Returns -1 once the end is reached, and keeps returning it because endOfData blocks any
        /// further decode.
        /// </summary>
        public int ReadDecodedByte() {
            if ((!this.endOfData) && (this.bufferPosition >= this.bufferLength)) {
                this.DecodeNextCode();
            }
            if (this.endOfData) {
                return -1;
            }
            byte[] entry = this.currentEntry;
            int index = this.bufferPosition;
            this.bufferPosition = index + 1;
            return entry[index];
        }

        private void DecodeNextCode() {
            try {
                int num;
                this.currentEntry = null;
                // Fewer bits than codeWidth, or code 257 (the EOD slot), leaves currentEntry null
                // and ends the data.
                if ((this.bitReader.vmethod_8(out num, 0, this.codeWidth) == this.codeWidth) && (num != 0x101)) {
                    // Code 256 (the clear slot) resets the table, skips any further clear codes,
                    // and outputs the next code as a plain entry without adding a new one.
                    if (num == 0x100) {
                        this.ResetTable();
                        int read;
                        do {
                            read = this.bitReader.vmethod_8(out num, 0, this.codeWidth);
                        } while (num == 0x100);
                        if ((read == this.codeWidth) && (num != 0x101)) {
                            this.currentEntry = (byte[]) this.table[num];
                        }
                    } else if (num < this.table.Count) {
                        this.currentEntry = (byte[]) this.table[num];
                        // A known code adds the previous string plus the first byte of this one;
                        // e.g. previous "AB" and current "C" add "ABC". The first code of the
                        // stream has no previous string and adds nothing.
                        if (this.previousCode >= 0) {
                            this.AddEntry(Append((byte[]) this.table[this.previousCode], this.currentEntry[0]));
                        }
                    } else {
                        this.currentEntry = (byte[]) this.table[this.previousCode];
                        this.currentEntry = Append(this.currentEntry, this.currentEntry[0]);
                        this.AddEntry(this.currentEntry);
                    }
                    this.previousCode = num;
                }
                // A null entry here marks the end; a non-null one restarts the buffer at its first
                // byte.
                this.endOfData = this.currentEntry == null;
                if (this.currentEntry != null) {
                    this.bufferLength = this.currentEntry.Length;
                    this.bufferPosition = 0;
                }
            } catch (Exception) {
                throw new ApplicationException("LZW decoder fails.");
            }
        }

        /// <summary>
        /// The 256 single-byte entries plus two placeholders make the first added entry code 258.
        /// </summary>
        private void ResetTable() {
            this.table.Clear();
            for (int i = 0; i < 0x100; i++) {
                this.table.Add(new byte[] {
                    (byte) i
                });
            }
            this.table.Add("clear-table");
            this.table.Add("EOD");
            this.codeWidth = 9;
            this.previousCode = -1;
        }

        private void AddEntry(byte[] entry) {
            this.table.Add(entry);

            // With early change 1, widths switch one code early. At count 511 the next code is 511,
            // which still fits in 9 bits, yet 10-bit codes are read from then on. The same holds
            // at 1023 and 2047.
            var i = this.table.Count + this.earlyChange;
            if (i == 0x800) {
                this.codeWidth = 12;
            } else if (i == 0x400) {
                this.codeWidth = 11;
            } else if (i == 0x200) {
                this.codeWidth = 10;
            }
        }

        /// <summary>
        /// Builds a new array, so the entries already in the table are never changed in place.
        /// </summary>
        private static byte[] Append(byte[] bytes, byte value) {
            MemoryStream stream = new MemoryStream(bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
            stream.WriteByte(value);
            return stream.ToArray();
        }

        public override void Flush() {
        }

        /// <summary>
        /// Seek, SetLength, Write, Length and Position do nothing and return 0 where a value is
        /// needed.
        /// </summary>
        public override long Seek(long offset, SeekOrigin origin) {
            return 0L;
        }

        public override void SetLength(long value) {
        }

        /// <summary>
        /// Stops early at the end of data, so the returned count can be less than count; a closed
        /// stream returns 0.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count) {
            int num = 0;
            if (!this.closed) {
                for (int i = 0; i < count; i++) {
                    int num3 = this.ReadNextByte();
                    if (num3 == -1) {
                        break;
                    }
                    num++;
                    buffer[offset + i] = (byte) num3;
                }
            }
            return num;
        }

        public override void Write(byte[] buffer, int offset, int count) {
        }

        public override bool CanRead {
            get {
                return true;
            }
        }

        public override bool CanSeek {
            get {
                return false;
            }
        }

        public override bool CanWrite {
            get {
                return false;
            }
        }

        public override long Length {
            get {
                return 0L;
            }
        }

        public override long Position {
            get {
                return 0L;
            }
            set {
            }
        }
    } 
}
