/// <summary>
/// Reads a stream one bit at a time, most significant bit first. It caches one byte and uses
/// _bitIndex as the position of the next bit, from 7 down to 0, where -1 means a new byte must be
/// loaded. All the read and skip methods move this one cursor, and Flush rewinds the stream and
/// clears the cursor.
/// </summary>
internal sealed class BitStreamReader : IByteSink, System.IDisposable {
    private System.IO.Stream _stream;
    private byte _currentByte;
    private int _bitIndex = -1;

    public BitStreamReader(System.IO.Stream stream) {
        _stream = stream;
    }

    public void ReadBit(byte[] buffer) {
        if (_bitIndex < 0) {
            _currentByte = (byte)_stream.ReadByte();
            _bitIndex = 7;
        }

        // Each buffer element receives a single bit as 0 or 1, not a packed byte.
        buffer[0] = (byte)((_currentByte >> _bitIndex) & 0x01);
        _bitIndex--;
    }

    public void ReadBits(byte[] buffer, int length) {
        for (int i = 0; i < length; i++) {
            if (_bitIndex < 0) {
                _currentByte = (byte)_stream.ReadByte();
                _bitIndex = 7;
            }

            buffer[i] = (byte)((_currentByte >> _bitIndex) & 0x01);
            _bitIndex--;
        }
    }

    public void ReadRemainingBits(byte[] dataStore, out int lastBitIndex) {
        if (_bitIndex < 0) {
            _currentByte = (byte)_stream.ReadByte();
            _bitIndex = 7;
        }

        // Returns the whole cached byte together with the index of its next unread bit, so the
        // caller can mask off the bits already taken, and then clears the cursor.
        lastBitIndex = _bitIndex;
        dataStore[0] = _currentByte;
        _bitIndex = -1;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsSeekable() {
        return _stream.CanSeek;
    }

    public void Flush() {
        _stream.Seek(0L, System.IO.SeekOrigin.Begin);
        _bitIndex = -1;
    }

    public void SkipBits(int num) {
        if (num - 1 <= _bitIndex) {
            _bitIndex -= num;
            return;
        }

        // Here the skip runs past the cached byte: with _bitIndex 2 and num 5, its 3 remaining
        // bits are used up, no whole bytes are sought past, and the next byte is read, leaving
        // _bitIndex at 5.
        num -= _bitIndex + 1;
        int fullBytes = num / 8;
        _stream.Seek(fullBytes, System.IO.SeekOrigin.Current);

        _bitIndex = -1;
        int remainder = num % 8;
        if (remainder > 0) {
            _currentByte = (byte)_stream.ReadByte();
            _bitIndex = 7 - remainder;
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsReadable() {
        if (_stream == null) {
            return false;
        }
        return _stream.CanRead;
    }

    public void Dispose() {
        _stream.Dispose();
        _stream = null;
    }
}
