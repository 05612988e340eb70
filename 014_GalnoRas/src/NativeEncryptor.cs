/*
 * Wraps a native CNG RSA public key to encrypt fixed-size blocks. Create checks platform support
 * and builds an instance. The constructor derives block sizes from the modulus bit length, opens a
 * storage provider, and imports the key from a header-plus-exponent-plus-modulus blob built by
 * BuildHeader and WriteStruct. Encrypt lazily allocates two key-sized buffers via Init, left-pads
 * input with zeros, encrypts natively and copies out OutputBlockSize bytes. Dispose releases both
 * native handles.
 */
using System;
using System.Runtime.InteropServices;

internal sealed class NativeEncryptor : CryptoTransform, IDisposable
{
    protected NativeCngMethods.SafeProviderHandle keyHandle;
    protected NativeCngMethods.SafeKeyHandle contextHandle;
    protected int keyByteLength = 0;

    private int _cbBlockLen;
    private int _cbCipherText;
    private byte[] _pbIV;
    private byte[] _pbCipherText;
    private bool _isInit = false;

    protected NativeEncryptor(bool fEncrypt, CipherParameters rsaKey)
    {
        if (rsaKey == null)
            throw new ArgumentNullException("rsaKey");

        int keyLength = rsaKey.GetModulus().GetBitLength();
        // Byte length rounds the bit length up, so a 2048-bit modulus gives 256 and a 2047-bit one
        // also gives 256.
        keyByteLength = GetBlockByteLength(keyLength);

        // When encrypting, input blocks hold (bits-1)/8 bytes and output blocks hold (bits+7)/8,
        // so 2048 bits gives 255 in and 256 out. Decrypting swaps the two.
        this.InputBlockSize = GetInputBlockSize(keyLength, fEncrypt);

        this.OutputBlockSize = GetOutputBlockSize(keyLength, fEncrypt);

        try
        {
            NativeCngMethods.ThrowIfError(NativeCngMethods.OpenStorageProvider(out keyHandle, null, 0));

            // Import the public blob of the RSA key
            string keyType;
            byte[] modulusMemoryBuffer = GetAlgorithmName(rsaKey, out keyType);
            NativeCngMethods.ThrowIfError(NativeCngMethods.ImportKey(keyHandle, IntPtr.Zero, keyType, IntPtr.Zero,
                out contextHandle, modulusMemoryBuffer, modulusMemoryBuffer.Length, 64));
        }
        catch
        {
            // A failure after a handle was opened disposes whatever exists before rethrowing, so
            // the caller never receives a half-built object.
            Dispose();
            throw;
        }
    }


    private static bool isSupported = true;

    /// <summary>
    /// Creates an encryptor if the implementation is supported on the platform. Otherwise 
    /// this method returns null.
    /// </summary>
    /// <param name="rsaKey">The RSA key used to encrypt the key material.</param>
    public static NativeEncryptor Create(bool fEncrypt, CipherParameters rsaKey)
    {
        // isSupported is static: once a session check or construction fails, every later Create
        // returns null without retrying.
        if (!isSupported)
            return null;

        if (!WindowsEnvironment.IsSessionCompatible())
        {
            isSupported = false;
            return null;
        }

        NativeEncryptor rsaAdapter = null;

        try
        {
            rsaAdapter = new NativeEncryptor(fEncrypt, rsaKey);
        }
        catch
        {
            if (rsaAdapter != null)
                rsaAdapter.Dispose();
            isSupported = false;
            return null;
        }

        return rsaAdapter;
    }


    public int InputBlockSize
    {
        get { return _cbBlockLen; }
        private set { _cbBlockLen = value; }
    }

    public int OutputBlockSize
    {
        get { return _cbCipherText; }
        private set { _cbCipherText = value; }
    }


    /// <summary>
    /// Encrypts one block of input with the imported key and writes the result into the output buffer.
    /// </summary>
    /// <param name="input">The input to be encrypted</param>
    /// <param name="inputOffset">The offset in the input byte[] to start at</param>
    /// <param name="inputCount">The number of bytes in to encrypt</param>
    /// <param name="output">The buffer that receives the encrypted data</param>
    /// <param name="outputOffset">The offset in the output byte[] to start writing to</param>
    public int Encrypt(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset,
        System.Security.Cryptography.RandomNumberGenerator rng)
    {
        // Init allocates both buffers on first use only, so later calls reuse and overwrite them.
        Init();
        byte[] block = _pbCipherText;
        // Input is right-aligned in the key-sized block behind leading zeros: 32 bytes in a
        // 256-byte block gives 224 zeros followed by the data. Input longer than the block makes
        // zeroCount negative, and the copy then throws.
        int zeroCount = block.Length - inputCount;
        if (zeroCount > 0)
            Array.Clear(block, 0, zeroCount);
        Buffer.BlockCopy(input, inputOffset, block, zeroCount, inputCount);

        NativeCngMethods.ThrowIfError(NativeCngMethods.Encrypt(contextHandle, _pbCipherText, _pbCipherText.Length, IntPtr.Zero, _pbIV, keyByteLength, out int pdwCipherLen, 1));

        int encryptedLen = OutputBlockSize;

        // The native call reports its output length. Skipping pdwCipherLen minus OutputBlockSize
        // bytes copies only the trailing OutputBlockSize bytes of _pbIV into the caller's buffer.
        int zeroes = pdwCipherLen - encryptedLen;

        Buffer.BlockCopy(_pbIV, zeroes, output, outputOffset, encryptedLen);
        return encryptedLen;
    }

    #region Buffer Allocator Helper Methods

    protected byte[] GetAlgorithmName(CipherParameters rsaKey, out string keyType)
    {
        keyType = "RSAPUBLICBLOB";
        return BuildHeader(rsaKey);
    }

    protected static byte[] BuildHeader(CipherParameters rsaKey)
    {
        // The blob is the header struct followed directly by the exponent and modulus bytes. With
        // a 3-byte exponent and a 256-byte modulus, it is the header size plus 259.
        int keyBlobStructSize = Marshal.SizeOf(typeof(NativeCngMethods.NativeKeyHeader));
        int modulusMemoryBufferLen = keyBlobStructSize + rsaKey.GetExponent().GetByteLength() + rsaKey.GetModulus().GetByteLength();

        byte[] modulusMemoryBuffer = new byte[modulusMemoryBufferLen];

        // The header records the modulus bit length, the exponent byte length and the modulus byte
        // length, matching the sizes used to allocate the buffer.
        NativeCngMethods.NativeKeyHeader structElements = new NativeCngMethods.NativeKeyHeader
        {
            Flags = 826364754u,
            Version = rsaKey.GetModulus().GetBitLength(),
            Length = rsaKey.GetExponent().GetByteLength(),
            Reserved1 = rsaKey.GetModulus().GetByteLength()
        };

        WriteStruct(structElements, modulusMemoryBuffer, 0);

        int dwMemoryBufferOffset = keyBlobStructSize;
        // WriteTo returns the number of bytes written, so each call advances the offset to where
        // the next value starts.
        dwMemoryBufferOffset += rsaKey.GetExponent().WriteTo(modulusMemoryBuffer, dwMemoryBufferOffset);
        dwMemoryBufferOffset += rsaKey.GetModulus().WriteTo(modulusMemoryBuffer, dwMemoryBufferOffset);

        return modulusMemoryBuffer;
    }

    protected static void WriteStruct(NativeCngMethods.NativeKeyHeader structureToStuff, byte[] memBuffer, int offset)
    {
        // determine how much space the structure takes up in memory
        int structSize = Marshal.SizeOf(structureToStuff);
        // A struct that would not fit at the offset is rejected before any unmanaged memory is
        // allocated.
        if (offset + structSize > memBuffer.Length)
        {
            throw new ArgumentException("Memory buffer overrun");
        }

        try
        {
        }
        finally
        {
            // The struct is marshalled into temporary unmanaged memory, copied byte for byte into
            // the buffer, then destroyed and freed. The work sits in a finally block, which the
            // runtime does not interrupt with a thread abort.
            nint fBufferPtr = Marshal.AllocHGlobal(structSize);
            // Copy the struct to unmanaged memory.
            Marshal.StructureToPtr(structureToStuff, fBufferPtr, false);
            // now copy the struct's bytes OVER the bytes in the memory buffer
            Marshal.Copy(fBufferPtr, memBuffer, offset, structSize);

            // destroy the structure
            Marshal.DestroyStructure(fBufferPtr, typeof(NativeCngMethods.NativeKeyHeader));
            // free the unmanaged memory
            Marshal.FreeHGlobal(fBufferPtr);
        }
    }


    #endregion // Buffer Allocator Helper Methods

    #region Calculation Helper Methods

    private static int GetInputBlockSize(int keyLength, bool fEncrypt)
    {
        return !fEncrypt ? (keyLength + 7) / 8 : (keyLength - 1) / 8;
    }

    private static int GetOutputBlockSize(int keyLength, bool fEncrypt)
    {
        return !fEncrypt ? (keyLength - 1) / 8 : (keyLength + 7) / 8;
    }

    private static int GetBlockByteLength(int keyLength)
    {
        return (keyLength + 7) / 8;
    }

    #endregion Calculation Helper Methods

    private void Init()
    {
        if (!_isInit)
        {
            _pbIV = new byte[keyByteLength];
            _pbCipherText = new byte[keyByteLength];
            _isInit = true;
        }
    }

    #region IDisposable Members

    public void Dispose()
    {
        // Each handle is nulled after disposal, so a second Dispose call does nothing.
        if (keyHandle is not null)
        {
            ((System.Runtime.InteropServices.SafeHandle)keyHandle).Dispose();
            keyHandle = null;
        }

        if (contextHandle is not null)
        {
            ((System.Runtime.InteropServices.SafeHandle)contextHandle).Dispose();
            contextHandle = null;
        }
    }

    #endregion
}
