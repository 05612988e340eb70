/*
 * Wraps a key imported into an NCrypt storage provider and encrypts one block at a time through
 * NCryptEncrypt. The constructor derives block sizes from the bit length given by
 * parameters.First().acsa(), builds a key blob from both halves of the RulePair and imports it.
 * TryCreate is the guarded entry point that turns any failure into a null result. Input is
 * left-padded with zeros to the full block, and only the trailing OutputSize bytes of each result
 * are returned.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using NCrypt = dje_q5H46X3Z4CCW8RH9CRJCQT9PSTTASPQ64LNBQ6PTBXRMRTG5XJ2TA_ejd;

internal sealed partial class NativeCipher : IBlockTransform, IDisposable
{
    protected NCrypt.SafeProviderHandle contextHandle;
    protected NCrypt.SafeKeyHandle keyHandle;
    protected int blockSize;
    private int inputBlockSize;
    private int outputBlockSize;
    private byte[] inputBuffer;
    private byte[] outputBuffer;
    private bool buffersAllocated;

    protected NativeCipher(bool publicOnly, RulePair parameters)
    {
        if (parameters == null)
            throw new ArgumentNullException(StringDecoder2.GetString(1580707277));
        // For a 2048-bit value, blockSize is 256; publicOnly gives 255 bytes in and 256 out,
        // otherwise 256 in and 255 out.
        int num = parameters.First().acsa();
        this.blockSize = GetByteLength(num);
        SetInputBlockSize(GetInputSize(num, publicOnly));
        SetOutputBlockSize(GetOutputSize(num, publicOnly));
        try
        {
            NCrypt.ThrowOnError(NCrypt.NCryptOpenStorageProvider(out this.contextHandle, StringDecoder2.GetString(1580707292), 0u));
            string blobType;
            byte[] array = CreateKeyBlob(parameters, out blobType);
            NCrypt.ThrowOnError(NCrypt.NCryptImportKey(contextHandle, IntPtr.Zero, blobType, IntPtr.Zero, out this.keyHandle, array, array.Length, 64u));
        }
        catch
        {
            // Releases whichever handle was opened before the failure, then rethrows.
            Dispose();
            throw;
        }
    }

    /// <summary>
    /// This flag is static, so after one failure or a non-interactive session, TryCreate returns
    /// null for every later call in the process.
    /// </summary>
    private static bool nativeAvailable = true;
    public static NativeCipher? TryCreate(bool publicOnly, RulePair parameters)
    {
        if (!nativeAvailable)
            return null;
        if (!WindowsVersionCheck.IsInteractiveSession())
        {
            nativeAvailable = false;
            return null;
        }

        NativeCipher? result = null;
        try
        {
            result = new NativeCipher(publicOnly, parameters);
        }
        catch
        {
            result?.Dispose();
            nativeAvailable = false;
            return null;
        }

        return result;
    }

    [SpecialName]
    public int BlockSize()
    {
        return inputBlockSize;
    }

    private void SetInputBlockSize(int value)
    {
        inputBlockSize = value;
    }

    [SpecialName]
    public int OutputSize()
    {
        return outputBlockSize;
    }

    private void SetOutputBlockSize(int value)
    {
        outputBlockSize = value;
    }

    private static int GetInputSize(int bitLength, bool publicOnly)
    {
        return publicOnly ? ((bitLength - 1) / 8) : ((bitLength + 7) / 8);
    }

    private static int GetOutputSize(int bitLength, bool publicOnly)
    {
        return publicOnly ? ((bitLength + 7) / 8) : ((bitLength - 1) / 8);
    }

    private static int GetByteLength(int bitLength)
    {
        return (bitLength + 7) / 8;
    }

    private void EnsureBuffers()
    {
        if (!buffersAllocated)
        {
            inputBuffer = new byte[blockSize];
            outputBuffer = new byte[blockSize];
            buffersAllocated = true;
        }
    }

    public int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset, RandomNumberGenerator random)
    {
        EnsureBuffers();
        byte[] array = inputBuffer;
        // Right-aligns the input after leading zeros, e.g. 200 bytes in a 256-byte block start at
        // offset 56. More than blockSize bytes gives a negative offset, and BlockCopy then throws.
        int num = array.Length - inputCount;
        if (num > 0)
            Array.Clear(array, 0, num);
        Buffer.BlockCopy(input, inputOffset, array, num, inputCount);
        // The same two buffers are reused on every call, so one instance must not be used from
        // several threads at once.
        NCrypt.ThrowOnError(NCrypt.NCryptEncrypt(keyHandle, array, array.Length, IntPtr.Zero, outputBuffer, blockSize, out var outLength, 1));
        int num2 = OutputSize();
        // Takes the last OutputSize bytes of the result, so with outLength 256 and OutputSize 255
        // copying starts at offset 1.
        int num3 = outLength - num2;
        Buffer.BlockCopy(outputBuffer, num3, output, outputOffset, num2);
        return num2;
    }

    protected byte[] CreateKeyBlob(RulePair parameters, out string blobType)
    {
        blobType = StringDecoder2.GetString(1580707314);
        return BuildKeyBlob(parameters);
    }

    protected static byte[] BuildKeyBlob(RulePair parameters)
    {
        int headerSize = Marshal.SizeOf(typeof(NCrypt.KeyBlobHeader));
        // The blob holds the header, then Second's bytes, then First's bytes, each part sized by
        // its acsx value.
        byte[] blob = new byte[headerSize + parameters.Second().acsx() + parameters.First().acsx()];
        NCrypt.KeyBlobHeader header = default;
        header.Version = 826364754u;
        header.Algorithm = parameters.First().acsa();
        header.KeyLength = parameters.Second().acsx();
        header.Flags = parameters.First().acsx();
        // adzp writes the header at offset 0, and each acsy call returns how many bytes it wrote,
        // which advances offset.
        adzp(header, blob, 0);
        int offset = headerSize;
        offset += parameters.Second().acsy(blob, offset);
        offset += parameters.First().acsy(blob, offset);
        return blob;
    }

    public void Dispose()
    {
        // The null checks let Dispose run on a partly built object and make a second call do
        // nothing.
        if (contextHandle != null)
        {
            contextHandle.Dispose();
            contextHandle = null;
        }

        if (keyHandle != null)
        {
            keyHandle.Dispose();
            keyHandle = null;
        }
    }
}
