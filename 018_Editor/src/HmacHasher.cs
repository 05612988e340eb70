/*
 * Computes a keyed HMAC over Sha1Hasher2 using the usual inner and outer pad bytes 0x36 and 0x5C.
 * Initialize must run first: it fits the key to one block and saves two hash states, each primed
 * with one pad. Update feeds message bytes into the inner hash. Finish writes the outer digest and
 * then rewinds to the primed inner state, so the same key can hash the next message.
 */
using System;

internal sealed class HmacHasher
{
    private readonly int _hashSize;
    private readonly int _blockSize;
    private Sha1Hasher2 _innerState;
    private Sha1Hasher2 _outerState;
    private readonly byte[] _innerPad;
    private readonly byte[] _outerPad;
    private readonly Sha1Hasher2 _hashObject = new Sha1Hasher2();

    public HmacHasher()
    {
        _hashSize = _hashObject.GetDigestSize();
        _blockSize = _hashObject.GetBlockSize();
        _innerPad = new byte[_blockSize];
        // The first block holds the outer pad; during Finish, the hashSize bytes after it hold the
        // inner digest.
        _outerPad = new byte[_blockSize + _hashSize];
    }

    public void Initialize(byte[] key)
    {
        _hashObject.Reset();
        int length = key.Length;
        // A key longer than one block is replaced by its hash, so only hashSize bytes get
        // zero-padded.
        if (length > _blockSize)
        {
            _hashObject.UpdateRange(key, 0, length);
            _hashObject.FinalizeHash(_innerPad, 0);

            length = _hashSize;
        }
        else
        {
            Array.Copy(key, 0, _innerPad, 0, length);
        }

        Array.Clear(_innerPad, length, _blockSize - length);
        Array.Copy(_innerPad, 0, _outerPad, 0, _blockSize);

        XorInterval(_innerPad, _blockSize, 0x36);
        XorInterval(_outerPad, _blockSize, 0x5C);

        _outerState = _hashObject.Clone();
        _outerState.UpdateRange(_outerPad, 0, _blockSize);

        _hashObject.UpdateRange(_innerPad, 0, _innerPad.Length);
        _innerState = _hashObject.Clone();
    }

    public int GetHashSize()
    {
        return _hashSize;
    }

    public void Update(byte[] data, int offset, int length)
    {
        _hashObject.UpdateRange(data, offset, length);
    }

    public int Finish(byte[] digest, int offset)
    {
        _hashObject.FinalizeHash(_outerPad, _blockSize);

        _hashObject.CopyFrom(_outerState);
        _hashObject.UpdateRange(_outerPad, _blockSize, _hashObject.GetDigestSize());

        int result = _hashObject.FinalizeHash(digest, offset);

        Array.Clear(_outerPad, _blockSize, _hashSize);
        _hashObject.CopyFrom(_innerState);

        return result;
    }

    private static void XorInterval(byte[] buffer, int count, byte data)
    {
        for (int i = 0; i < count; i++)
        {
            buffer[i] ^= data;
        }
    }
}
