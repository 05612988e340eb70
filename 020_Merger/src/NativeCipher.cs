using System;
using System.Runtime.InteropServices;

internal sealed class NativeCipher : IAsymmetricCipher, IDisposable
{
    private static bool isAvailable;
    protected NativeMethods.SafeAlgorithmHandle providerHandle;
    protected NativeMethods.SafeKeyHandle keyHandle;
    protected int blockBytes;
    private int inputBlockSize;
    private int outputBlockSize;
    private byte[] inputBuffer;
    private byte[] outputBuffer;
    private bool buffersCreated;

    protected NativeCipher(bool forEncryption, RsaKeyParameters key)
    {
        if (key == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(-1934656946));
        }
        int bitLength = key.GetModulus().GetBitLength();
        blockBytes = ComputeBlockBytes(bitLength);
        SetInputBlockSize(ComputeInputBlockSize(bitLength, forEncryption));
        SetOutputBlockSize(ComputeOutputBlockSize(bitLength, forEncryption));
        NativeMethods.CheckStatus(NativeMethods.OpenAlgorithmProvider(out providerHandle, ResourceStrings.GetString(-1934656897), 0u));
        string blobType;
        byte[] blob = GetKeyBlob(key, out blobType);
        NativeMethods.CheckStatus(NativeMethods.ImportKeyPair(providerHandle, IntPtr.Zero, blobType, IntPtr.Zero, out keyHandle, blob, blob.Length, 64u));
    }

    public static NativeCipher TryCreate(bool forEncryption, RsaKeyParameters key)
    {
        if (!isAvailable)
        {
            return null;
        }
        NativeCipher cipher = null;
        try
        {
            cipher = new NativeCipher(forEncryption, key);
        }
        catch
        {
            if (cipher != null)
            {
                cipher.Dispose();
            }
            isAvailable = false;
            return null;
        }
        return cipher;
    }

    public int InputBlockSize()
    {
        return inputBlockSize;
    }

    private void SetInputBlockSize(int value)
    {
        inputBlockSize = value;
    }

    public int OutputBlockSize()
    {
        return outputBlockSize;
    }

    private void SetOutputBlockSize(int value)
    {
        outputBlockSize = value;
    }

    private static int ComputeInputBlockSize(int bitLength, bool forEncryption)
    {
        if (!forEncryption)
        {
            return (bitLength + 7) / 8;
        }
        return (bitLength - 1) / 8;
    }

    private static int ComputeOutputBlockSize(int bitLength, bool forEncryption)
    {
        if (!forEncryption)
        {
            return (bitLength - 1) / 8;
        }
        return (bitLength + 7) / 8;
    }

    private static int ComputeBlockBytes(int bitLength)
    {
        return (bitLength + 7) / 8;
    }

    private void EnsureBuffers()
    {
        if (!buffersCreated)
        {
            inputBuffer = new byte[blockBytes];
            outputBuffer = new byte[blockBytes];
            buffersCreated = true;
        }
    }

    public int Transform(byte[] input, int inputOffset, int inputLength, byte[] output, int outputOffset)
    {
        EnsureBuffers();
        byte[] block = inputBuffer;
        int padding = block.Length - inputLength;
        if (padding > 0)
        {
            Array.Clear(block, 0, padding);
        }
        Buffer.BlockCopy(input, inputOffset, block, padding, inputLength);
        int written;
        NativeMethods.CheckStatus(NativeMethods.ProcessBlock(keyHandle, block, block.Length, IntPtr.Zero, outputBuffer, blockBytes, out written, 65));
        int count = OutputBlockSize();
        int start = written - count;
        Buffer.BlockCopy(outputBuffer, start, output, outputOffset, count);
        return count;
    }

    protected byte[] GetKeyBlob(RsaKeyParameters key, out string blobType)
    {
        blobType = ResourceStrings.GetString(-1934657015);
        return SerializeKeyBlob(key);
    }

    protected static byte[] SerializeKeyBlob(RsaKeyParameters key)
    {
        int headerSize = Marshal.SizeOf(typeof(NativeMethods.RsaKeyBlob));
        byte[] blob = new byte[headerSize + key.GetExponent().GetByteLength() + key.GetModulus().GetByteLength()];
        WriteStructure(new NativeMethods.RsaKeyBlob
        {
            Magic = 826364754u,
            BitLength = key.GetModulus().GetBitLength(),
            PublicExponentLength = key.GetExponent().GetByteLength(),
            ModulusLength = key.GetModulus().GetByteLength()
        }, blob, 0);
        int offset = headerSize;
        offset += key.GetExponent().WriteBytes(blob, offset);
        offset += key.GetModulus().WriteBytes(blob, offset);
        return blob;
    }

    protected static void WriteStructure(NativeMethods.RsaKeyBlob structure, byte[] buffer, int offset)
    {
        int size = Marshal.SizeOf(structure);
        if (offset + size > buffer.Length)
        {
            throw new ArgumentException(ResourceStrings.GetString(-1934656963));
        }
        try
        {
        }
        finally
        {
            IntPtr pointer = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(structure, pointer, false);
            Marshal.Copy(pointer, buffer, offset, size);
            Marshal.DestroyStructure(pointer, typeof(NativeMethods.RsaKeyBlob));
            Marshal.FreeHGlobal(pointer);
        }
    }

    public void Dispose()
    {
        if (providerHandle != null)
        {
            providerHandle.Dispose();
            providerHandle = null;
        }
        if (keyHandle != null)
        {
            keyHandle.Dispose();
            keyHandle = null;
        }
    }
}
