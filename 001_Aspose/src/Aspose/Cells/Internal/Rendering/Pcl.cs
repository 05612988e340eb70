/*
 * Serializes rendering output into two binary forms. A writer emits tagged little-endian values,
 * each a type byte followed by its payload, for a page-description stream. The PDF side supplies
 * stream encoders, image payloads and annotation objects. Each PDF filter pairs a filter name with
 * an encoder stream; the encoder streams derive from a base that forwards every Stream member to a
 * wrapped output and replace only Write. Bitmaps are normalized to a few pixel formats and
 * unpacked into RGB or palette-index bytes plus optional alpha, and local link targets in
 * annotations are resolved against named destinations just before output.
 */
using System.Collections;
using System.Collections.Specialized;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.CELL_RENDERING;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Rendering;
using Aspose.Cells;

namespace Aspose.Cells.Internal.Rendering
{
    /// <summary>
    /// Writes values through a BinaryWriter; the protected parameterless constructor leaves
    /// mBinarywriter unset, so a subclass using it must assign the writer before any Write method
    /// is called.
    /// </summary>
    internal class PclWriter
    {
        // Fields //
        protected System.IO.BinaryWriter mBinarywriter;

        // Constructors //
        protected PclWriter()
        {
        }

        internal PclWriter(System.IO.Stream stream)
        {
            // BinaryWriter writes multi-byte numbers little-endian, the same byte order WriteInt16
            // produces by hand.
            mBinarywriter = new BinaryWriter(stream);
        }

        // Methods //
        internal void WriteBytes(byte[] data)
        {
            mBinarywriter.Write(data, 0, data.Length);
        }

        /// <summary>
        /// Operator and data type tags each take a single byte, so the cast keeps only the low
        /// eight bits of the enum value.
        /// </summary>
        internal void WriteOperatorType(PclOperatorType type)
        {
            mBinarywriter.Write((byte)type);
        }

        internal void WriteDataType(PclDataType dataType)
        {
            mBinarywriter.Write((byte)dataType);
        }

        /// <summary>
        /// An attribute identifier is the marker byte 248 followed by the one-byte attribute id;
        /// the assertion states that ids must fit in a byte.
        /// </summary>
        internal void WriteAttributeType(PclAttributeType type)
        {
            Debug.Assert((int)type < 256);
            mBinarywriter.Write((byte)248);
            mBinarywriter.Write((byte)type);
        }

        /// <summary>
        /// The object must be boxed as exactly the type each case unboxes: float or float[] for
        /// real kinds, int or int[] for 16- and 32-bit integers and single bytes, byte[] for byte
        /// arrays, RectangleF or Rectangle for boxes and PointF or Point for pairs. Any other boxed
        /// type makes the cast throw InvalidCastException.
        /// </summary>
        internal void WriteValue(object value, PclDataType valueTye)
        {
            // The tag is written before the switch, so the cases that throw leave a tag byte
            // already in the stream.
            WriteDataType(valueTye);
            switch (valueTye)
            {
                // Embedded data tags are rejected, so this writer produces only fixed-size
                // scalars, boxes, pairs and length-prefixed arrays.
                case PclDataType.EmbeddedData:
                case PclDataType.EmbeddedDataByte:
                {
                    throw new NotSupportedException("PclDataType.EmbededData is not supported yet.");
                }
                case PclDataType.Real32:
                {
                    WriteFloat((float)value);
                    break;
                }
                // Arrays are length-prefixed through WriteArrayLength, which emits its own Uint16
                // tag. new float[] { 1f, 2f } therefore becomes the array tag, the Uint16 tag, 02
                // 00, then eight bytes of floats.
                case PclDataType.Real32Array:
                {
                    float[] datas = (float[])value;
                    WriteArrayLength(datas.Length);
                    for (int i = 0; i < datas.Length; i++)
                    {
                        WriteFloat(datas[i]);
                    }
                    break;
                }
                // Boxes are stored as two corners rather than origin plus size: RectangleF(10, 20,
                // 30, 40) is written as 10, 20, 40, 60.
                case PclDataType.Real32Box:
                {
                    RectangleF rect = (RectangleF)value;
                    WriteFloat(rect.X);
                    WriteFloat(rect.Y);
                    WriteFloat(rect.Right);
                    WriteFloat(rect.Bottom);
                    break;
                }
                case PclDataType.Real32Xy:
                {
                    PointF xy = (PointF)value;
                    WriteFloat(xy.X);
                    WriteFloat(xy.Y);
                    break;
                }
                // Signed and unsigned 16-bit kinds share one path; WriteInt16 keeps only the low
                // 16 bits, so -1 and 65535 both become FF FF.
                case PclDataType.Uint16:
                case PclDataType.Sint16:
                case PclDataType.AttrUint16:
                {
                    WriteInt16((int)value);
                    break;
                }
                case PclDataType.Uint16Array:
                case PclDataType.Sint16Array:
                {
                    int[] datas = (int[])value;
                    WriteArrayLength(datas.Length);
                    for (int i = 0; i < datas.Length; i++)
                    {
                        WriteInt16(datas[i]);
                    }
                    break;
                }
                case PclDataType.Uint16Box:
                case PclDataType.Sint16Box:
                {
                    Rectangle rect = (Rectangle)value;
                    WriteInt16(rect.X);
                    WriteInt16(rect.Y);
                    WriteInt16(rect.Right);
                    WriteInt16(rect.Bottom);
                    break;
                }
                case PclDataType.Uint16Xy:
                case PclDataType.Sint16Xy:
                {
                    Point xy = (Point)value;
                    WriteInt16(xy.X);
                    WriteInt16(xy.Y);
                    break;
                }
                // Both 32-bit kinds use BinaryWriter's four-byte int layout, so an unsigned value
                // above int.MaxValue has to be passed as the int with the same bit pattern.
                case PclDataType.Uint32:
                case PclDataType.Sint32:
                {
                    mBinarywriter.Write((int)value);
                    break;
                }
                case PclDataType.Uint32Array:
                case PclDataType.Sint32Array:
                {
                    int[] datas = (int[])value;
                    WriteArrayLength(datas.Length);
                    for (int i = 0; i < datas.Length; i++)
                    {
                        mBinarywriter.Write(datas[i]);
                    }
                    break;
                }
                case PclDataType.Uint32Box:
                case PclDataType.Sint32Box:
                {
                    Rectangle rect = (Rectangle)value;
                    mBinarywriter.Write(rect.X);
                    mBinarywriter.Write(rect.Y);
                    mBinarywriter.Write(rect.Right);
                    mBinarywriter.Write(rect.Bottom);
                    break;
                }
                case PclDataType.Uint32Xy:
                case PclDataType.Sint32Xy:
                {
                    Point xy = (Point)value;
                    mBinarywriter.Write(xy.X);
                    mBinarywriter.Write(xy.Y);
                    break;
                }
                // The value is unboxed as int and then narrowed, so only its low eight bits reach
                // the stream; 300 is written as 44 (0x2C).
                case PclDataType.Ubyte:
                case PclDataType.AttrUbyte:
                {
                    this.mBinarywriter.Write((byte)(int)value);
                    break;
                }
                // The prefix keeps only 16 bits, so the count matches the written bytes only for
                // arrays shorter than 65536 elements.
                case PclDataType.UbyteArray:
                {
                    byte[] datas = (byte[])value;
                    WriteArrayLength(datas.Length);
                    mBinarywriter.Write(datas);
                    break;
                }
                // Each coordinate is narrowed to one byte, so box and pair components are expected
                // in 0 to 255.
                case PclDataType.UbyteBox:
                {
                    Rectangle rect = (Rectangle)value;
                    WriteByte(rect.X);
                    WriteByte(rect.Y);
                    WriteByte(rect.Right);
                    WriteByte(rect.Bottom);
                    break;
                }
                case PclDataType.UbyteXy:
                {
                    Point xy = (Point)value;
                    WriteByte(xy.X);
                    WriteByte(xy.Y);
                    break;
                }
                default:
                {
                    throw new NotSupportedException("PclDataType: " + valueTye.ToString());
                }
            }
        }

        /// <summary>
        /// Goes through WriteValue so the count carries its own Uint16 tag; a length of 3 yields
        /// that tag byte followed by 03 00.
        /// </summary>
        private void WriteArrayLength(int length)
        {
            PclDataType type = PclDataType.Uint16;
            WriteValue(length, type);
        }

        /// <summary>
        /// Low byte first, then the next eight bits: 0x1234 becomes 34 12, and bits above 16 are
        /// dropped.
        /// </summary>
        private void WriteInt16(int value)
        {
            mBinarywriter.Write((byte)value);
            mBinarywriter.Write((byte)(value >> 8));
        }

        internal void WriteInt32(int value)
        {
            mBinarywriter.Write(value);
        }

        internal void WriteByte(int value)
        {
            this.mBinarywriter.Write((byte)value);
        }

        /// <summary>
        /// BinaryWriter stores a float as its four-byte IEEE 754 single-precision pattern in
        /// little-endian order.
        /// </summary>
        private void WriteFloat(float value)
        {
            mBinarywriter.Write(value);
        }
    }
    /// <summary>
    /// Apply returns the same stream and no encoder stream is created, so the bytes must already be
    /// in the form the DCTDecode name declares; this filter adds only the name.
    /// </summary>
    internal class PdfFilterDct : PdfFilter
    {
        internal override MemoryStream Apply(MemoryStream inputStream)
        {
            return inputStream;
        }

        protected override PdfFilterStream DoCreateFilterStream(Stream outputStream)
        {
            return null;
        }

        protected override string Name
        {
            get
            {
                return "DCTDecode";
            }
        }
    }
    /// <summary>
    /// Compresses through PdfFilterStreamFlate and declares FlateDecode, the filter a PDF reader
    /// applies to decode the result.
    /// </summary>
    internal class PdfFilterFlate : PdfFilter
    {
        [JavaThrows(true)]
        protected override PdfFilterStream DoCreateFilterStream(Stream outputStream)
        {
            return new PdfFilterStreamFlate(outputStream);
        }

        protected override string Name
        {
            get
            {
                return "FlateDecode";
            }
        }
    }
    /// <summary>
    /// Encodes through PdfFilterStreamLzw and declares LZWDecode for the reader.
    /// </summary>
    internal class PdfFilterLzw : PdfFilter
    {
        protected override PdfFilterStream DoCreateFilterStream(Stream outputStream)
        {
            return new PdfFilterStreamLzw(outputStream);
        }

        protected override string Name
        {
            get
            {
                return "LZWDecode";
            }
        }
    }
    /// <summary>
    /// Encodes through PdfFilterStreamRle and declares RunLengthDecode for the reader.
    /// </summary>
    internal class PdfFilterRle : PdfFilter
    {
        protected override PdfFilterStream DoCreateFilterStream(Stream outputStream)
        {
            return new PdfFilterStreamRle(outputStream);
        }

        protected override string Name
        {
            get
            {
                return "RunLengthDecode";
            }
        }
    }
    /// <summary>
    /// One LZW table slot: the code given to a string, the code of that string without its last
    /// byte, and that last byte. A Code equal to UnusedCode marks the slot as free.
    /// </summary>
    internal struct LzwDictionaryEntry
    {
        private int mCode;
        private int mPrefix;
        private byte mCharacter;

        public int Code
        {
            set
            {
                mCode = value;
            }
            get
            {
                return mCode;
            }
        }
        public int Prefix
        {
            set
            {
                mPrefix = value;
            }
            get
            {
                return mPrefix;
            }
        }
        public byte Character
        {
            set
            {
                mCharacter = value;
            }
            get
            {
                return mCharacter;
            }
        }
    }
    /// <summary>
    /// Lets subclasses replace only Write; every other member, including reads, seeking, Length and
    /// Position, is answered directly by the wrapped output stream.
    /// </summary>
    internal abstract class PdfFilterStream : Stream
    {
        [CXXRawPointerMember]
        protected Stream mOutputStream;

        protected PdfFilterStream(Stream outputStream)
        {
            mOutputStream = outputStream;
        }

        public override void Flush()
        {
            mOutputStream.Flush();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return mOutputStream.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            mOutputStream.SetLength(value);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return mOutputStream.Read(buffer, offset, count);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            mOutputStream.Write(buffer, offset, count);
        }

        public override int ReadByte()
        {
            return mOutputStream.ReadByte();
        }

        public override void WriteByte(byte value)
        {
            mOutputStream.WriteByte(value);
        }

        public override bool CanRead
        {
            get
            {
                return mOutputStream.CanRead;
            }
        }

        public override bool CanSeek
        {
            get
            {
                return mOutputStream.CanSeek;
            }
        }

        public override bool CanWrite
        {
            get
            {
                return mOutputStream.CanWrite;
            }
        }

        public override long Length
        {
            get
            {
                return mOutputStream.Length;
            }
        }
        public override long Position
        {
            get
            {
                return mOutputStream.Position;
            }
            set
            {
                mOutputStream.Position = value;
            }
        }
    }
    internal class PdfFilterStreamFlate : PdfFilterStream
    {
        private readonly Aspose.Cells.Zip.DeflateStream mDeflaterStream;
        internal PdfFilterStreamFlate(Stream outputStream)
            : base(outputStream)
        {
            // The ZLIB flavor wraps the deflate data in the two-byte header and Adler-32 trailer
            // that FlateDecode data carries.
            mDeflaterStream = new Aspose.Cells.Zip.DeflateStream(mOutputStream, Aspose.Cells.Zip.CompressionMode.Compress, Aspose.Cells.Zip.CompressionLevel.Default, Aspose.Cells.Zip.ZlibStreamFlavor.ZLIB, false);
        }

        /// <summary>
        /// Flush pushes the compressed bytes out and Finish ends the compressed stream. The
        /// deflater is created once and never replaced, so a single Write call has to carry the
        /// whole content.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            mDeflaterStream.Write(buffer, offset, count);
            mDeflaterStream.Flush();
            mDeflaterStream.Finish();
        }
    }
    /// <summary>
    /// LZW encoder in the LZWDecode layout. Codes start at 9 bits, grow to 12 as the table fills,
    /// and are packed most significant bit first. Each Write encodes its segment as a separate
    /// block that starts with a clear code and ends with an end-of-data code.
    /// </summary>
    internal class PdfFilterStreamLzw : PdfFilterStream
    {
        /// <summary>
        /// Wraps the caller's segment for the current Write; Encode reads it byte by byte until
        /// ReadByte returns -1.
        /// </summary>
        private MemoryStream mInputStream;

        /// <summary>
        /// Open-addressed hash table of TableSize slots, probed by FindDictionaryMatch. Codes 0 to
        /// 257 are implicit, so at most 4096 - 258 strings are added before a reset.
        /// </summary>
        private LzwDictionaryEntry[] mDictionary;
        /// <summary>
        /// Accumulates the output byte being built; mMask marks the next bit position in it and
        /// mDigits is the current code width.
        /// </summary>
        private int mRack;
        private byte mMask;
        private int mDigits;

        // Constants
        private const int TableSize = 5021;

        /// <summary>
        /// Codes 0 to 255 stand for single bytes, so the two control codes come right after them
        /// and new strings start at 0x102.
        /// </summary>
        private const int ClearTable = 0x100;
        // Clear hashtable command
        private const int EOD = 0x101;
        // End of data
        private const int UnusedCode = -1;
        private const int MaxDigits = 12;

        public PdfFilterStreamLzw(Stream outputStream)
            : base(outputStream)
        {
            mOutputStream = outputStream;
            mDictionary = new LzwDictionaryEntry[TableSize];
        }

        /// <summary>
        /// Counters and table are reset on every call, so no state carries from one Write to the
        /// next.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            mInputStream = new MemoryStream(buffer, offset, count);
            InitCounters();
            InitTable();
            Encode();
        }

        // inizialize counters
        private void InitCounters()
        {
            mRack = 0;
            mMask = 0x80;
            // all the code will read from more significant bit
            mDigits = 9;
            // each code contain from 9 bits at start time
        }

        // inizialize table
        private void InitTable()
        {
            for (int i = 0; i < mDictionary.Length; i++)
                mDictionary[i].Code = UnusedCode;
        }

        // flush bits
        private void FlushBits()
        {
            // A mask still at 0x80 means no bits are pending; otherwise the partial byte is
            // written with its unused low bits left zero.
            if (mMask != 0x80)
                mOutputStream.WriteByte((byte)mRack); // all the table is flushed
        }

        // write bit
        private void WriteBit(bool bit)
        {
            // if bit is true set the correct mask
            if (bit)
                mRack |= mMask; // add correct bit flag
            // Starting from a reset state, the bits 1, 0, 1 set mRack to 0xA0 and leave mMask at
            // 0x10.
            mMask >>= 1; // alter mask
            // if mask reach end of byte must goto next byte
            if (mMask == 0)
            {
                mOutputStream.WriteByte((byte)mRack);
                // write a complete byte
                mRack = 0; // reset with new byte
                mMask = 0x80;// at start the mask point to the first byte
            }
        }

        // write a bit stream from most significant to least
        private void WriteBits(int code)
        {
            // Emits exactly mDigits bits of code, highest first. At 9 bits the clear code 0x100 is
            // a 1 followed by eight zeros: it completes the first output byte as 0x80 and leaves
            // one zero bit pending.
            int testBit = 1 << (mDigits - 1);
            while (testBit != 0)
            {
                WriteBit((testBit & code) != 0);
                testBit >>= 1;
            }
        }

        // encode
        private void Encode()
        {
            // prepare a siffix and prefix
            int character;
            int currentCode;
            // Next code to assign; 0x102 is the first value after the single-byte codes and the
            // two control codes.
            int maxcode = 0x102;

            // for the first character
            currentCode = mInputStream.ReadByte();
            // For empty input the loop below is skipped, and only the clear code and end-of-data
            // codes follow.
            if (currentCode == -1)
                currentCode = EOD; // already end of data

            // write clear command

            WriteBits(ClearTable);
            // currentCode holds the code of the longest string matched so far, and character is
            // the byte that may extend it.
            while ((character = mInputStream.ReadByte()) != -1)
            {

                // find the character that follow the prefix

                int tableIndex = FindDictionaryMatch(currentCode, character);

                // check dictionary is full
                if (maxcode == (1 << mDigits))
                {
                    // if table is full i must do a resize
                    // so must incremennt digits if digits are less than max
                    if (mDigits < MaxDigits)
                    {
                        // The width grows once the next code no longer fits: with 9 bits this
                        // happens when maxcode reaches 512, and later codes are written with 10
                        // bits.
                        mDigits++;
                    }
                    else
                    { // if max size reached i must create a new dictionary
                        // set new maxcode and initialize table
                        maxcode = 0x102;
                        // At 12 bits with maxcode at 4096, the table is emptied and a clear code
                        // is written at the still-current 12-bit width before dropping back to 9.
                        // The slot found above is now free, so the else branch rebuilds from code
                        // 0x102.
                        InitTable();
                        WriteBits(ClearTable);
                        mDigits = 9;
                    }
                }

                // check if there is an entry in given place
                if (mDictionary[tableIndex].Code != UnusedCode)
                {
                    // if entry present set current code with the match
                    currentCode = mDictionary[tableIndex].Code;
                }
                else
                {
                    // if entry is absent build new entry
                    // use maxcode and parameters for build the entry
                    mDictionary[tableIndex].Code = maxcode++;
                    // The new string is recorded as prefix plus byte, the prefix code is emitted,
                    // and the unmatched byte starts the next string with its own value as code.
                    // For input AB, entry 258 becomes (65, B), 65 is written, and currentCode
                    // becomes 66.
                    mDictionary[tableIndex].Prefix = currentCode;
                    mDictionary[tableIndex].Character = (byte)character;
                    WriteBits(currentCode);
                    currentCode = character;
                }
            }
            // write the last entry
            WriteBits(currentCode);
            // The end-of-data code closes the block, and FlushBits must come last or the trailing
            // bits would stay in mRack.
            WriteBits(EOD);
            FlushBits();
        }

        // find a table entry to find new character of prefix
        private int FindDictionaryMatch(int prefixCode, int character)
        {
            // The hash is the byte shifted left by mDigits - 8, XOR the prefix code. With 9-bit
            // codes, prefix 65 and byte 66 give 132 ^ 65 = 197. The probe step is then 5021 - 197
            // = 4824, so after a collision the next slot tried is 197 - 4824 + 5021 = 394.
            int hashMap = (character << (mDigits - 8)) ^ prefixCode;
            // A hashMap of 0 would give a step of TableSize, which wraps back to the same slot, so
            // a step of 1 is used instead.
            int hashKey = hashMap == 0 ? 1 : TableSize - hashMap;
            while (true)
            {
                LzwDictionaryEntry dictionaryEntry = mDictionary[hashMap];
                // Stops at the first free slot or at the slot holding the same prefix and byte;
                // the caller tells the two apart by checking Code.
                if (dictionaryEntry.Code == UnusedCode
                    || (dictionaryEntry.Prefix == prefixCode && dictionaryEntry.Character == (byte)character))
                    return hashMap;
                hashMap -= hashKey;
                if (hashMap < 0)
                    hashMap += TableSize;
            }
        }
    }
    /// <summary>
    /// Run-length encoder in the RunLengthDecode layout. A length byte 0 to 127 is followed by that
    /// many plus one literal bytes, a length byte 129 to 255 by one byte repeated 257 minus length
    /// times, and 128 marks end of data. Each Write encodes its segment on its own and ends with
    /// that marker.
    /// </summary>
    internal class PdfFilterStreamRle : PdfFilterStream
    {
        /// <summary>
        /// Literal and repeat runs both hold at most 128 bytes, the largest count either kind of
        /// length byte can express.
        /// </summary>
        private const byte MaxLength = 0x80;
        private const byte EOD = 0x80;

        /// <summary>
        /// Undefined means no byte is pending. DetectRunType means one byte is pending with no run
        /// chosen yet. LiteralCopy keeps committed literals in runBuffer while the previous byte is
        /// still open. RepeatByte counts the copies of the previous byte in runBufferIndex.
        /// </summary>
        private enum RleState
        {
            Undefined = 0,
            DetectRunType = 1,
            LiteralCopy = 2,
            RepeatByte = 3,
        }

        // Methods
        internal PdfFilterStreamRle(Stream outputStream)
            : base(outputStream)
        {
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            int currentIndex = 0;
            byte[] runBuffer = new byte[MaxLength];
            // A byte is enough because the count never exceeds MaxLength (128).
            byte runBufferIndex = 0;

            byte currentByte = 0;
            byte prevByte = 0;

            RleState state = RleState.Undefined;

            for (int i = 0; i < count; i++)
            {

                currentIndex = offset + i;
                // prevent exception at start time
                currentByte = buffer[currentIndex];
                // prevByte is read only after a byte has been seen, so the index never goes below
                // offset. After a full repeat run resets the state to Undefined, the next byte
                // likewise starts fresh without a comparison.
                if (state != RleState.Undefined)
                {
                    prevByte = buffer[currentIndex - 1];
                }

                switch (state)
                {
                    case RleState.Undefined:
                        state = RleState.DetectRunType;
                        break;
                    // Trace for A A A B: the second A switches to RepeatByte with count 2, the
                    // third A raises it to 3, and B writes the run as 254, A and comes back here
                    // with B pending.
                    case RleState.DetectRunType:// here i have to distinguish number of identical byte
                        if (currentByte == prevByte)
                        {
                            state = RleState.RepeatByte;
                            runBufferIndex = 2;
                        }
                        else
                        { // if different byte i must write prev byte (finished repetition) so...
                            state = RleState.LiteralCopy;
                            // literal so only one byte
                            runBuffer[0] = prevByte;
                            runBufferIndex = 1;
                        }
                        break;
                    // Trace for A B C C: A and B go into runBuffer as literals. The second C
                    // writes that run as 1, A, B and starts a repeat of C with count 2, which the
                    // final switch writes as 255, C.
                    case RleState.LiteralCopy:
                        // if current is equal prev has ended the literal run so
                        if (currentByte == prevByte)
                        {
                            WriteLiteralCopyRun(runBuffer, runBufferIndex);
                            state = RleState.RepeatByte;
                            runBufferIndex = 2;
                        }
                        else
                        { // if different write in the literal run and check that it is over max
                            runBuffer[runBufferIndex] = prevByte;
                            // At 128 buffered bytes the run is forced out; the current byte stays
                            // pending and is compared again as the start of a new run.
                            if (++runBufferIndex == MaxLength)
                            {
                                WriteLiteralCopyRun(runBuffer, runBufferIndex);
                                state = RleState.DetectRunType;
                            }
                        }
                        break;
                    case RleState.RepeatByte:
                        // if current is different write repeat run
                        if (currentByte != prevByte)
                        {
                            WriteRepeatByteRun(prevByte, runBufferIndex);
                            state = RleState.DetectRunType;
                        }
                        else
                        { // if bytes are equal so increment and verify max reached
                            // A full 128-byte repeat is written at once as 129 followed by the
                            // byte. The state drops to Undefined so the next byte is not compared
                            // against this one.
                            if (++runBufferIndex == MaxLength)
                            {
                                WriteRepeatByteRun(currentByte, runBufferIndex);
                                state = RleState.Undefined;
                            }
                        }
                        break;
                    default:
                        throw new InvalidOperationException("Unknown RLE state.");

                }

            }
            // The byte at the last index has not been committed yet. A literal run gets it
            // appended, and a repeat run already counts it.
            switch (state)
            {
                case RleState.Undefined:
                    break;
                case RleState.DetectRunType:
                    runBuffer[0] = currentByte;
                    WriteLiteralCopyRun(runBuffer, 1);
                    break;
                case RleState.LiteralCopy:
                    runBuffer[runBufferIndex] = currentByte;
                    WriteLiteralCopyRun(runBuffer, runBufferIndex + 1);
                    break;
                case RleState.RepeatByte:
                    WriteRepeatByteRun(currentByte, runBufferIndex);
                    break;
                default:
                    throw new InvalidOperationException("Unknown RLE state.");
            }
            // The end-of-data byte 128 is appended on every call; with count 0 it is the only
            // output.
            mOutputStream.WriteByte(EOD);
        }

        private void WriteLiteralCopyRun(byte[] buffer, int position)
        {
            Debug.Assert(position >= 1 && position <= MaxLength);
            // The length byte is the count minus one: a 3-byte literal run is written as 2
            // followed by the three bytes.
            mOutputStream.WriteByte((byte)(position - 1));
            mOutputStream.Write(buffer, 0, position);
        }

        private void WriteRepeatByteRun(byte byteToRepeat, int count)
        {
            Debug.Assert(count >= 2 && count <= MaxLength);
            // Two copies give 255 and 128 copies give 129, so a repeat run never produces 128, the
            // end-of-data value.
            mOutputStream.WriteByte((byte)(257 - count));
            mOutputStream.WriteByte(byteToRepeat);
        }
    }
    /// <summary>
    /// Stores an already-encoded JPEG payload as its color values and reports fixed properties: 8
    /// bits per component, DeviceRgb, no transparency and never inline. Image returns null because
    /// no decoded picture is kept.
    /// </summary>
    internal class JpegImageData : PdfImageData
    {
        // Fields
        private Size mImageSize;
        
        // Constructors
        public JpegImageData(byte[] imageBuffer, System.Drawing.Size imageSizeCore)
        {
            mImageSize = imageSizeCore;
            mColorValues = imageBuffer;
        }
        
        // Properties
        internal override Image Image
        {
            get
            {
                return null;
            }
        }

        internal override int Width
        {
            get
            {
                return mImageSize.Width;
            }
        }

        internal override int Height
        {
            get
            {
                return mImageSize.Height;
            }
        }

        internal override int BitsPerComponent
        {
            get
            {
                return 8;
            }
        }

        internal override PdfColorSpace ColorSpace
        {
            get
            {
                return PdfColorSpace.DeviceRgb;
            }
        }

        internal override bool ContainsTransparency
        {
            get
            {
                return false;
            }
        }

        internal override bool IsReadyForInline
        {
            get
            {
                return false;
            }
        }
    }
    /// <summary>
    /// WriteToPdf writes the common annotation entries, then calls WriteAddtionalEntriesSpecific
    /// for subtype entries in the same dictionary. WriteSubObjectsToPdf runs only after the
    /// dictionary and indirect object are closed, so anything it writes follows this object rather
    /// than sitting inside it.
    /// </summary>
    internal abstract class PdfAnnotation : PdfIndirectObject
    {
        private RectangleF mActiveRect;
        /// <summary>
        /// -1 means no structure parent is assigned; only non-negative values are written as
        /// /StructParent.
        /// </summary>
        private int _structParent = -1;
        
        // Constructors
        internal PdfAnnotation(PdfContext context, RectangleF activeRect)
            : base(context)
        {
            mActiveRect = activeRect;
        }

        // Properties
        internal abstract PdfAnnotationType AnnotationType { get; }

        public int StructParent
        {
            get { return _structParent; }
            set { _structParent = value; }
        }

        // Methods
        [JavaThrows(true)]
        internal virtual void WriteSubObjectsToPdf(PdfIndirectObjectWriter writer)
        {
        }

        [JavaThrows(true)]
        internal abstract void WriteAddtionalEntriesSpecific(PdfIndirectObjectWriter writer);

        public override void WriteToPdf(PdfIndirectObjectWriter writer)
        {
            writer.WriteStartIndirect(this);
            writer.WriteDictionaryStart();

            // The security handler is set up for this object and attached to the writer before any
            // entry is written, so every entry below goes through it.
            if (mContext.Securityhandler != null)
            {
                mContext.Securityhandler.SetHashKey(this);
                writer.SecurityHandler = mContext.Securityhandler;
            }

            writer.WriteDictionaryEntry("/Type", "/Annot");
            writer.WriteDictionaryEntry("/Subtype", "/" + GetSubType(AnnotationType));
            writer.WriteDictionaryEntry("/Rect", mActiveRect);
            if (mContext.Options.IsPdfACompliance)
            {
                // 28 is the flag sum 4 + 8 + 16, which in the PDF annotation flag layout sets
                // Print, NoZoom and NoRotate; PDF/A requires annotations to be printable.
                writer.WriteDictionaryEntry("/F", 28);
            }
            if (mContext.Options.IsNeedExportDocumentStructure && _structParent >= 0)
            {
                writer.WriteDictionaryEntry("/StructParent", _structParent);
            }
            // Subtype entries come after the common ones and before the dictionary is closed.
            WriteAddtionalEntriesSpecific(writer);

            writer.WriteDictionaryEnd();
            writer.WriteEndIndirect();

            WriteSubObjectsToPdf(writer);
        }

        /// <summary>
        /// Only Link and FileAttachment map to a subtype name; any other type throws after the
        /// dictionary has already been opened.
        /// </summary>
        [JavaThrows(true)]
        private static string GetSubType(PdfAnnotationType pdfAnnotationType)
        {
            switch (pdfAnnotationType)
            {
                case PdfAnnotationType.Link:
                    return "Link";
                case PdfAnnotationType.FileAttachment:
                    return "FileAttachment";
                default:
                    throw new Exception("Not implement pdf annotation type: " + pdfAnnotationType.ToString());
            }
        }
    }
    /// <summary>
    /// Collects annotations and named destinations for output. Destinations are keyed
    /// case-insensitively, so names that differ only in letter case share one entry, and a later
    /// AddDestination replaces the earlier one.
    /// </summary>
    internal class PdfAnnotations
    {
        // Fields //
        internal readonly ArrayList mAnnots;
        internal readonly Hashtable mDests;

        // Constructors //
        internal PdfAnnotations()
        {
            mAnnots = new ArrayList();
            mDests = CollectionsUtil.CreateCaseInsensitiveHashtable();
        }

        // Methods //
        internal void AddAnnotation(PdfAnnotation annot)
        {
            try { mAnnots.Add(annot); }
            catch {}
        }

        internal void AddDestination(string name, PdfExplicitDestination dest)
        {
            try { mDests[name] = dest; }
            catch { }
        }

        /// <summary>
        /// Each local link annotation gets its destination by Target just before it is written; a
        /// target with no registered destination yields null from the Hashtable. Annotations are
        /// written in insertion order, then every value that is a PdfDestination, in Hashtable key
        /// order, which insertion does not determine.
        /// </summary>
        internal void WriteToPdf(PdfIndirectObjectWriter writer)
        {
            for (int i = 0; i < mAnnots.Count; ++i)
            {
                PdfAnnotation annot = (PdfAnnotation)mAnnots[i];
                if (annot.AnnotationType == PdfAnnotationType.Link)
                {
                    PdfLinkAnnotation linkAnnot = (PdfLinkAnnotation)annot;
                    if (linkAnnot.IsLocal)
                    {
                        linkAnnot.Destination = (PdfExplicitDestination)mDests[linkAnnot.Target];
                    }
                }
                annot.WriteToPdf(writer);
            }
            foreach (object dest in mDests.Keys)
            {
                PdfDestination destne = mDests[dest] as PdfDestination;
                if (destne != null)
                {
                    destne.WriteToPdf(writer);
                }
            }
        }
    }
    /// <summary>
    /// Form XObject whose dictionary entries written here are the type, the subtype and mBound as
    /// /BBox.
    /// </summary>
    internal class PdfAppearanceStream : PdfXObject
    {
        // Fields
        private RectangleF mBound;
        
        // Constructors
        public PdfAppearanceStream(PdfContext context, RectangleF bound)
            : base(context)
        {
            mBound = bound;
        }
        
        // MethodsInternal
        internal override void WriteDictionary(PdfIndirectObjectWriter writer)
        {
            writer.WriteDictionaryEntry("/Type", "/XObject");
            writer.WriteDictionaryEntry("/Subtype", "/Form");
            writer.WriteDictionaryEntry("/BBox", mBound);
        }
    }
    /// <summary>
    /// Turns a GDI+ bitmap into the arrays a PDF image needs. The constructor normalizes uncommon
    /// pixel formats, then fills mColorValues with 3-byte RGB pixels or packed palette indices,
    /// mAlphaValues with one byte per pixel when the format has alpha, and mColorTable with the
    /// palette. ContainsTransparency is set during that parse.
    /// </summary>
    internal class PdfBitmapData : PdfImageData
    {
        // Fields
        private int mWidth;
        private int mHeight;
        private Bitmap mBitmap;
        private System.Drawing.Imaging.PixelFormat mPixelFormat;
        private const int PaletteContainsAlpha = 0x1;
        private const int PaletteGrayscale = 0x2;
        private const int PaletteHalftone = 0x4;
        private bool mContainsTransparency = false;
        private bool mIsPdfA1 = false;

        // Constructorss
        private PdfBitmapData()
        {
        }

        /// <summary>
        /// Takes ownership of bitmap: it may be disposed and replaced during normalization, and
        /// ReleasDataSpace disposes whichever bitmap is held. isPdfA1 makes partly transparent
        /// pixels blend onto white instead of being flagged as transparent.
        /// </summary>
        internal PdfBitmapData(Bitmap bitmap, bool isPdfA1)
        {
            mBitmap = bitmap;
            mWidth = mBitmap.Width;
            mHeight = mBitmap.Height;
            mIsPdfA1 = isPdfA1;
            DetectPixelFormat();
            ParseBitmap();
        }

        /// <summary>
        /// Any format other than 32bpp ARGB, 24bpp RGB or 32bpp RGB is redrawn onto a new bitmap of
        /// the same size and the source is disposed. mPixelFormat then takes the format of
        /// whichever bitmap is kept.
        /// </summary>
        private void DetectPixelFormat()
        {
            Bitmap normBitma = null;

            // Ensure that the bitmap is in one of the three supported pixel formats
            if ((mBitmap.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb
                && mBitmap.PixelFormat != System.Drawing.Imaging.PixelFormat.Format24bppRgb)
                && mBitmap.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppRgb)
            {
                normBitma = ImageUtil.CreateBitmapStandardResolution(mWidth, mHeight);
                Graphics graph = Graphics.FromImage(normBitma);
                graph.DrawImage(mBitmap, 0, 0);
                graph.Dispose();
                mBitmap.Dispose();
                mBitmap = normBitma;
            }
            mPixelFormat = mBitmap.PixelFormat;
        }

        /// <summary>
        /// Must run after DetectPixelFormat, because IsIndexed and IsAlpha read mPixelFormat.
        /// </summary>
        private void ParseBitmap()
        {
            if (!this.IsIndexed)
            {
                ParseRgb();
            }
            else
            {
                ParseIndexed();
            }
        }

        /// <summary>
        /// Unpacks GDI+ pixels, stored blue, green, red in memory, into red, green, blue triples
        /// row by row. For 32bpp RGB the fourth byte is skipped; for alpha formats it is read as
        /// alpha and stored per pixel.
        /// </summary>
        private void ParseRgb()
        {
            int arrayColorSize = mWidth * mHeight * 3;
            mColorValues = new byte[arrayColorSize];
            int arrayAlphaSize = this.IsAlpha ? mWidth * mHeight : 0;
            mAlphaValues = new byte[arrayAlphaSize];
            // RGB output uses no palette, so the color table is empty rather than null.
            mColorTable = new Color[0];

            byte[] sourceBuffer = new byte[0];
            int stride = 0;
            BitmapDataHelper.GetBitmapData(mBitmap, out sourceBuffer, out stride);
            int sourceLength = stride * mHeight;
            int destLatPadding = stride < 0 ? mColorValues.Length - mWidth * 3 : 0;
            int alphaDestLatPadding = stride < 0 ? mAlphaValues.Length - mWidth : 0;
            int sourceLatPadding = 0;
            // True for the 32bpp format without alpha, which still uses four bytes per pixel.
            bool isArgb32 = mPixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppRgb;

            for (int i = 0; i < mHeight; ++i)
            {
                for (int j = 0; j < mWidth; ++j)
                {
                    mColorValues[destLatPadding + 2] = sourceBuffer[sourceLatPadding++]; // Element B
                    mColorValues[destLatPadding + 1] = sourceBuffer[sourceLatPadding++]; // Element G
                    mColorValues[destLatPadding] = sourceBuffer[sourceLatPadding++]; // Element R
                    if (isArgb32)
                        sourceLatPadding++;  // ignore alpha chanel
                    else if (this.IsAlpha) // if 32 bpp image with alpha chanel=255 i exclude because is 24bpp
                    {
                        byte alpha = sourceBuffer[sourceLatPadding++];
                        // Opaque pixels keep their colors; only alpha below 255 changes anything.
                        if (alpha < 255)
                        {
                            if (mIsPdfA1)
                            {
                                // Each channel is blended onto white as c * a + 255 * (1 - a); a
                                // black pixel with alpha 128 becomes 255 * 127 / 255 = 127 in
                                // every channel.
                                double normalAlpha = (double)alpha / 0xFF;
                                double oneMinusAlpha = 1 - normalAlpha;
                                mColorValues[destLatPadding + 2] = (byte)Math.Round(mColorValues[destLatPadding + 2] * normalAlpha + 0xFF * oneMinusAlpha);
                                mColorValues[destLatPadding + 1] = (byte)Math.Round(mColorValues[destLatPadding + 1] * normalAlpha + 0xFF * oneMinusAlpha);
                                mColorValues[destLatPadding] = (byte)Math.Round(mColorValues[destLatPadding] * normalAlpha + 0xFF * oneMinusAlpha);
                            }
                            else
                            {
                                mContainsTransparency = true;
                                // Fully transparent black pixels are stored as white; other
                                // transparent colors keep their values and rely on mAlphaValues.
                                if (alpha == 0 && mColorValues[destLatPadding + 2] == 0 && mColorValues[destLatPadding + 1] == 0 && mColorValues[destLatPadding] == 0)
                                {
                                    mColorValues[destLatPadding + 2] = 0xFF;
                                    mColorValues[destLatPadding + 1] = 0xFF;
                                    mColorValues[destLatPadding] = 0xFF;
                                }
                            }
                        }
                        // Alpha is recorded for every pixel of an alpha format, including the
                        // PDF/A case where the colors were already blended.
                        mAlphaValues[alphaDestLatPadding++] = alpha;
                    }
                    destLatPadding += 3;
                }
                if (stride < 0)
                {
                    sourceLatPadding -= mWidth * 3 * 2;
                }
                else
                {
                    // Jumps to the start of the next source row, skipping any padding after the
                    // pixel data; a 3-pixel 24bpp row holds 9 data bytes even when the stride is
                    // 12.
                    sourceLatPadding = (i + 1) * stride;
                }
            }
        }

        private void ParseIndexed()
        {
            // Bytes per packed row, rounded up: 10 pixels at 4 bits take 5 bytes, and 10 pixels at
            // 1 bit take 2.
            int arrayColorSize = (int)Math.Ceiling((float)mWidth * (float)BitsPerComponent / 8);
            int arrayByteSize = arrayColorSize * mHeight;
            mColorValues = new byte[arrayByteSize];
            int arrayAlphaSize = this.IsAlpha ? mWidth * mHeight : 0;
            mAlphaValues = new byte[arrayAlphaSize];
            // The palette is kept as it is, so each index in mColorValues refers to an entry of
            // mColorTable.
            mColorTable = mBitmap.Palette.Entries;

            int destLatPadding = 0;
            int sourceLatPadding = 0;

            byte[] sourceBuffer;
            int stride;
            BitmapDataHelper.GetBitmapData(mBitmap, out sourceBuffer, out stride);

            int sourceLength = stride * mHeight;
            // Padding bytes at the end of each source row, skipped after the packed row has been
            // copied.
            int sourceLatPaddingInit = stride - arrayColorSize;

            if (!this.IsAlpha)
            {
                for (int i = 0; i < mHeight; ++i)
                {
                    for (int j = 0; j < arrayColorSize; ++j)
                    {
                        mColorValues[destLatPadding++] = sourceBuffer[sourceLatPadding++];
                    }
                    sourceLatPadding += sourceLatPaddingInit;
                }
            }
            else
            {
                int alphaDestLatPadding = 0;
                // Isolates one palette index, for example 0x0F at 4 bits per component; the alpha
                // stored for that index is the palette entry's A.
                int mask = (1 << BitsPerComponent) - 1;
                for (int i = 0; i < mHeight; ++i)
                {
                    for (int j = 0; j < arrayColorSize; ++j)
                    {
                        mColorValues[destLatPadding] = sourceBuffer[sourceLatPadding++];
                        for (int shiftSize = 8 - BitsPerComponent; shiftSize > 0; shiftSize -= BitsPerComponent)
                        {
                            int colorIndex = (mColorValues[destLatPadding] >> shiftSize) & mask;
                            Color entry = mColorTable[colorIndex];
                            mAlphaValues[alphaDestLatPadding++] = entry.A;
                            if (entry.A < 255)
                                mContainsTransparency = true;
                        }
                        destLatPadding++;
                    }
                    sourceLatPadding += sourceLatPaddingInit;
                }
            }
        }

        // Properties
        internal override Image Image
        {
            get
            {
                return mBitmap;
            }
        }

        internal override int Width
        {
            get
            {
                return mWidth;
            }
        }

        internal override int Height
        {
            get
            {
                return mHeight;
            }
        }
        [JavaThrows(true)]
        internal override int BitsPerComponent
        {
            get
            {
                // For indexed formats this is the size of one palette index; for the RGB formats
                // it is the bits per color channel. Formats not listed throw an InvalidData error.
                switch (mPixelFormat)
                {
                    case System.Drawing.Imaging.PixelFormat.Format1bppIndexed:
                        return 1;
                    case System.Drawing.Imaging.PixelFormat.Format4bppIndexed:
                        return 4;
                    case System.Drawing.Imaging.PixelFormat.Format24bppRgb:
                    case System.Drawing.Imaging.PixelFormat.Format32bppRgb:
                    case System.Drawing.Imaging.PixelFormat.Format8bppIndexed:
                    case System.Drawing.Imaging.PixelFormat.Format32bppPArgb:
                    case System.Drawing.Imaging.PixelFormat.Format32bppArgb:
                        return 8;
                    case System.Drawing.Imaging.PixelFormat.Format48bppRgb:
                    case System.Drawing.Imaging.PixelFormat.Format64bppPArgb:
                    case System.Drawing.Imaging.PixelFormat.Format64bppArgb:
                        return 16;
                    default:
                        throw PalInternal.BuildCellsException(ExceptionType.InvalidData, "Unexpected pixel format.");
                }
            }
        }

        internal override PdfColorSpace ColorSpace
        {
            get
            {
                return this.IsIndexed ? PdfColorSpace.Indexed : PdfColorSpace.DeviceRgb;
            }
        }

        internal override bool ContainsTransparency
        {
            get
            {
                return mContainsTransparency;
            }
        }

        internal override bool IsReadyForInline
        {
            get
            {
                // Only small opaque images qualify. TotalSize is raw pixel bytes, so a 32 by 32
                // 24bpp image (3072 bytes) is inline while a 40 by 40 one (4800 bytes) is not.
                return this.TotalSize < 4096 && !this.mContainsTransparency;
            }
        }

        internal bool IsAlpha
        {
            get
            {
                // Alpha comes either from the pixel format itself or, for indexed images, from the
                // palette's alpha flag bit.
                return (System.Drawing.Image.IsAlphaPixelFormat(mPixelFormat) || (this.IsIndexed && ((mBitmap.Palette.Flags & PaletteContainsAlpha) == PaletteContainsAlpha)));
            }
        }

        internal bool IsIndexed
        {
            get
            {
                // Tests the Indexed bit that GDI+ sets in every palette-based PixelFormat value.
                return (mPixelFormat & System.Drawing.Imaging.PixelFormat.Indexed) == System.Drawing.Imaging.PixelFormat.Indexed;
            }
        }

        internal int TotalSize
        {
            get
            {
                // Raw size from bits per pixel: 100 by 50 at 32bpp gives 100 * 50 * 32 / 8 = 20000
                // bytes.
                return mWidth * mHeight * Image.GetPixelFormatSize(mPixelFormat) / 8;
            }
        }

        /// <summary>
        /// Frees the bitmap and the parsed color arrays; afterwards Image returns null, while Width
        /// and Height still report the cached size.
        /// </summary>
        internal override void ReleasDataSpace()
        {
            if (mBitmap != null)
            {
                mBitmap.Dispose();
                mBitmap = null;
            }
            mColorValues = null;
            mColorTable = null;
        }
    }
}
