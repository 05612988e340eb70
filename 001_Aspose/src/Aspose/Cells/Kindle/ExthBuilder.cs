using Aspose.Cells.Internal.Rendering;
using System;
using System.IO;

namespace Aspose.Cells.Kindle
{
    /// <summary>
    /// Writes metadata.
    /// </summary>
    internal class ExthBuilder : IDisposable
    {
        /// <summary>
        /// Twelve bytes for the symbol, length and count fields; Add(uint) reuses it because a
        /// numeric entry is also 12 bytes: key, length and value.
        /// </summary>
        private const uint _headerLength = 12;
        private readonly MemoryStream _stream;
        private readonly BigEndianBinaryWriter _writer;
        private readonly StreamWriter _streamWriter;
        private ExthBlockHeader _header;
        private bool _built;
        /// <summary>
        /// Initializes an instance of the <see cref="ExthBuilder"/> class.
        /// </summary>
        public ExthBuilder()
        {
            _stream = new MemoryStream();
            _writer = new BigEndianBinaryWriter(_stream);
            // Both writers share one stream, so each must be flushed before the other writes, or
            // buffered bytes land out of order.
            _streamWriter = new StreamWriter(_stream);
            
            // The header goes first so entries start at offset 12; its length and count are
            // placeholders that Build patches.
            InitializeHeader();
        }

        private void InitializeHeader()
        {
            _header.ExthSymbol = 0x45585448;       // 1163416648 - "EXTH"
            _header.ExthLength = _headerLength;    // 12
            _header.EntriesCount = 0;
            
            _writer.WriteUInt32(_header.ExthSymbol);
            _writer.WriteUInt32(_header.ExthLength);
            _writer.WriteUInt32(_header.EntriesCount);
        }
        /// <summary>
        /// Builds metadata in the Stream.
        /// </summary>
        /// <returns>Stream of metadata.</returns>
        public MemoryStream Build()
        {
            // Build runs only once; later calls return the same stream without patching it again,
            // and every Add after it is ignored.
            if (_built) return _stream;

            _writer.Flush();    // make sure all is written into stream.
            AzwUtil.ZeroPad4(_stream);
            // The length is read after ZeroPad4, so the stored length includes any bytes it
            // appends.
            _header.ExthLength = (uint)_stream.Length;
            // Offset 4 is the length field, right after the 4-byte symbol; the count follows at
            // offset 8.
            _stream.Position = 4;
            _writer.WriteUInt32(_header.ExthLength);
            _writer.WriteUInt32(_header.EntriesCount);
            _writer.Flush();
            // Rewinding lets the caller read the block from its start.
            _stream.Position = 0;
            _built = true;
            return _stream;
        }
        /// <summary>
        /// Adds a key, value pair to metadata.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(ExthTag key, uint value)
        {
            if (_built) return;
            
            _writer.WriteUInt32((uint)key);
            _writer.WriteUInt32(_headerLength);
            _writer.WriteUInt32(value);
            _header.EntriesCount++;
        }
        /// <summary>
        /// Adds a key, value pair to metadata.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(ExthTag key, string value)
        {
            if (_built) return;
            
            _writer.WriteUInt32((uint)key);
            _writer.WriteUInt32(0);         // (8 + length) [filled later]
            // Flushing here keeps the key and placeholder ahead of the text bytes.
            _writer.Flush();
            long valueLengthOffset = _stream.Position;
            _streamWriter.Write(value);
            _streamWriter.Flush();
            long valueEndOffset = _stream.Position;
            // This steps back to the placeholder; for a 3-byte text the patched length is 8 + 3 =
            // 11.
            _stream.Position = valueLengthOffset - 4;
            _writer.WriteUInt32((uint)(8 + valueEndOffset - valueLengthOffset));
            _writer.Flush();
            // Returning to the end lets the next entry append instead of overwriting.
            _stream.Position = valueEndOffset;
            _header.EntriesCount++;
        }
        /// <summary>
        /// Adds a key, value pair to metadata.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(ExthTag key, byte[] value)
        {
            if (_built) return;
            
            _writer.WriteUInt32((uint)key);
            // Eight bytes cover key and length; a 5-byte array gives 13. A null array throws here.
            _writer.WriteUInt32((uint)(8 + value.Length));
            _writer.WriteBytes(value, 0, value.Length);
            _header.EntriesCount++;
        }
        /// <summary>
        /// Disposes the builder.
        /// </summary>
        public void Dispose()
        {
            // This also disposes the stream returned by Build, so callers must finish reading it
            // first.
            _stream.Dispose();
            _streamWriter.Dispose();
        }
    }
}
