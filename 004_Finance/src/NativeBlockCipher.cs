using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

/// <summary>
/// Encrypts blocks through the native key storage API.
/// </summary>
internal sealed class NativeBlockCipher : IBlockTransform, System.IDisposable
{
	/// <summary>
	/// Handle to the key storage provider obtained from <see cref="NativeCrypto.NCryptOpenStorageProvider"/>
	/// </summary>
	protected NativeCrypto.ProviderHandle cipherHandle;

	/// <summary>
	/// Handle to the key obtained from <see cref="NativeCrypto.NCryptImportKey"/>
	/// </summary>
	protected NativeCrypto.KeyHandle keyHandle;

	/// <summary>
	/// Size of buffers needed to store cipher blocks
	/// </summary>
	protected int blockSize;

	/// <summary>
	/// Number of clear text bytes per block
	/// </summary>
	private int inputBlockSize;

	/// <summary>
	/// Number of output bytes per block
	/// </summary>
	private int outputBlockSize;

	/// <summary>
	/// Buffer used to contain clear text input as byte array
	/// </summary>
	private byte[] clearBuffer;

	/// <summary>
	/// Buffer used to store result of call to <see cref="NativeCrypto.NCryptEncrypt"/>
	/// </summary>
	private byte[] cipherBuffer;

	/// <summary>
	/// Set on first use so the two block buffers are allocated once and then reused on every call.
	/// </summary>
	private bool buffersReady;

	/// <summary>
	/// Name of the key storage provider
	/// </summary>
	private const string ProviderName = "<key-storage-provider>";

	/// <summary>
	/// The key length in bits fixes every size. With a 2048-bit key, blocks for encryption take 255
	/// clear bytes and give 256 output bytes, and decryption uses the reverse sizes.
	/// </summary>
	protected NativeBlockCipher(bool encrypting, BlindingContext keyData)
	{
		if (keyData == null)
		{
			throw new System.ArgumentNullException("keyData");
		}

		int keyLength = keyData.GetModulus().GetBitLength();
		blockSize = ComputeBufferSize(keyLength);
		this.SetBlockSize(ComputeInputSize(keyLength, encrypting));
		this.SetOutputSize(ComputeOutputSize(keyLength, encrypting));
		NativeCrypto.ThrowIfFailed(NativeCrypto.NCryptOpenStorageProvider(out cipherHandle, ProviderName, 0u));

		string blobType;
		byte[] blob = PrepareKeyBlob(keyData, out blobType);
		// If the provider opened but the import throws, the provider handle is released before the
		// exception leaves the constructor. Create only disposes an instance it actually received.
		try
		{
			NativeCrypto.ThrowIfFailed(NativeCrypto.NCryptImportKey(cipherHandle, IntPtr.Zero, blobType, IntPtr.Zero, out keyHandle, blob, blob.Length, 64u));
		}
		catch
		{
			Dispose();
			throw;
		}
	}

	/// <summary>
	/// Cleared once the native API turned out to be unusable
	/// </summary>
	private static bool nativeAvailable = true;

	/// <summary>
	/// Makes new instance of the class while the native API is usable
	/// </summary>
	/// <param name="encrypting">True if operation is used for encryption</param>
	/// <param name="keyData">Key used to instantiate the underlying key object.
	/// Caller must dispose of the class after all usages are complete,
	/// see <see cref="IDisposable"/> and <see cref="Dispose"/>.</param>
	/// <returns>new instance or null if the native API can't be used.</returns>
	public static NativeBlockCipher Create(bool encrypting, BlindingContext keyData)
	{
		if (!nativeAvailable)
			return null;
		// Without a user session the native path is marked unusable and null is returned, so
		// callers must handle null.
		if (!WindowsEnvironment.HasUserSession())
		{
			nativeAvailable = false;
			return null;
		}

		NativeBlockCipher wrap = null;
		try
		{
			wrap = new NativeBlockCipher(encrypting, keyData);
		}
		catch
		{
			if (wrap != null)
				wrap.Dispose();
			nativeAvailable = false;
			return null;
		}

		return wrap;
	}

	/// <summary>
	/// Gets the number of clear text bytes per block
	/// </summary>
	/// <returns>block size in bytes</returns>
	[System.Runtime.CompilerServices.SpecialName]
	public int GetBlockSize()
	{
		return inputBlockSize;
	}

	/// <summary>
	/// Sets the number of clear text bytes per block
	/// </summary>
	/// <param name="value">Value to set</param>
	private void SetBlockSize(int value)
	{
		inputBlockSize = value;
	}

	/// <summary>
	/// Gets the number of output bytes per block
	/// </summary>
	/// <returns>output size in bytes</returns>
	[System.Runtime.CompilerServices.SpecialName]
	public int GetOutputSize()
	{
		return outputBlockSize;
	}

	/// <summary>
	/// Sets the number of output bytes per block
	/// </summary>
	/// <param name="value">Value to set</param>
	private void SetOutputSize(int value)
	{
		outputBlockSize = value;
	}

	/// <summary>
	/// Gets the clear text block size from a key length
	/// </summary>
	/// <param name="keyLength">The key length in bits</param>
	/// <returns>Block size in bytes</returns>
	private static int ComputeInputSize(int keyLength, bool encrypting)
	{
		if (!encrypting)
			return (keyLength + 7) / 8;

		// One byte less than the modulus, which keeps the padded input numerically below the
		// modulus. For example, a 1024-bit key gives (1023)/8 = 127.
		return (keyLength - 1) / 8;
	}

	/// <summary>
	/// Gets the output block size from a key length
	/// </summary>
	/// <param name="keyLength">The key length in bits</param>
	/// <returns>Output size in bytes</returns>
	private static int ComputeOutputSize(int keyLength, bool encrypting)
	{
		if (!encrypting)
			return (keyLength - 1) / 8;

		return (keyLength + 7) / 8;
	}

	/// <summary>
	/// Gets the buffer size from a key length
	/// </summary>
	/// <param name="keyLength">The key length in bits</param>
	/// <returns>Buffer size in bytes</returns>
	private static int ComputeBufferSize(int keyLength)
	{
		// This rounds up to whole bytes, so 1023 bits gives 128 and 1024 bits gives 128.
		return (keyLength + 7) / 8;
	}

	/// <summary>
	/// Allocate input and output buffers to prepare for use in encryption operations
	/// </summary>
	private void EnsureBuffers()
	{
		if (!buffersReady)
		{
			clearBuffer = new byte[blockSize];
			cipherBuffer = new byte[blockSize];

			buffersReady = true;
		}
	}

	/// <summary>
	/// Encrypts data from a specified input buffer into a specified output buffer
	/// </summary>
	/// <param name="inputBuffer">The input for which to compute the block transform</param>
	/// <param name="inputOffset">The offset in <paramref name="inputBuffer"/> at which to begin using data.</param>
	/// <param name="inputCount">The number of bytes in the block to use as data.</param>
	/// <param name="outputBuffer">The output to which to write transformed data.</param>
	/// <param name="outputOffset">The offset in <paramref name="outputBuffer"/> from which to begin writing data.</param>
	/// <param name="rng">Random number generator</param>
	/// <returns>Number of bytes output to <paramref name="outputBuffer"/></returns>
	public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset, RandomNumberGenerator rng)
	{
		EnsureBuffers();

		/*
		 * zero pad the input on the left up to the buffer size
		 */
		byte[] local = this.clearBuffer;
		// inputCount must not exceed the buffer length. When it is smaller, the input is
		// right-aligned with leading zero bytes, and stale bytes from an earlier call are cleared.
		int cb = local.Length - inputCount;
		if (cb > 0)
			System.Array.Clear(local, 0, cb);        // Clear pad-bytes
		System.Buffer.BlockCopy(inputBuffer, inputOffset, local, cb, inputCount);

		int output;
		int amount;
		int cbResult;
		NativeCrypto.ThrowIfFailed(NativeCrypto.NCryptEncrypt(this.keyHandle, local, local.Length, System.IntPtr.Zero, this.cipherBuffer, this.blockSize, out cbResult, 1));

		output = GetOutputSize();
		// Only the last GetOutputSize() bytes of the native result are copied, so any extra
		// leading bytes are skipped. The rng argument is never used.
		amount = (cbResult - output);

		System.Buffer.BlockCopy(this.cipherBuffer, amount, outputBuffer, outputOffset, output);

		return output;
	}

	/// <summary>
	/// Gets the key blob and its blob type.
	/// </summary>
	/// <returns>byte array with the key blob</returns>
	protected byte[] PrepareKeyBlob(BlindingContext keyData, out string keyMode)
	{
		keyMode = "RSAPUBLICBLOB";
		return BuildKeyBlob(keyData);
	}

	/// <summary>
	/// Gets byte array of the key blob consumed by the native API
	/// </summary>
	/// <param name="key">Key whose blob is needed</param>
	/// <returns>Key blob</returns>
	protected static byte[] BuildKeyBlob(BlindingContext key)
	{
		// Blob layout: the marshalled header, then the exponent bytes, then the modulus bytes. The
		// header fields carry the modulus bit length and the two byte lengths.
		int length = System.Runtime.InteropServices.Marshal.SizeOf(typeof(NativeCrypto.KeyBlob));
		byte[] result = new byte[length + key.GetExponent().GetByteLength() + key.GetModulus().GetByteLength()];
		WriteBlobHeader(new NativeCrypto.KeyBlob { Flags = 0x31415352u, Length = key.GetModulus().GetBitLength(), Version = key.GetExponent().GetByteLength(), Reserved = key.GetModulus().GetByteLength() }, result, 0);

		int pos = length;

		pos += key.GetExponent().WriteTo(result, pos);
		pos += key.GetModulus().WriteTo(result, pos);

		return result;
	}

	/// <summary>
	/// Copies the key blob header into a byte array.
	/// </summary>
	/// <param name="data"></param>
	/// <param name="destination"></param>
	/// <param name="offset"></param>
	protected static void WriteBlobHeader(NativeCrypto.KeyBlob data, byte[] destination, int offset)
	{
		int size = System.Runtime.InteropServices.Marshal.SizeOf(data);
		if (offset + size > destination.Length)
		{
			throw new System.ArgumentException("<message>");
		}

		// Doing the work inside a finally block keeps thread aborts from interrupting it between
		// allocation and free.
		try
		{ }
		finally
		{
			IntPtr ptr = Marshal.AllocHGlobal(size);
			Marshal.StructureToPtr(data, ptr, false);
			Marshal.Copy(ptr, destination, offset, size);
			Marshal.DestroyStructure(ptr, typeof(NativeCrypto.KeyBlob));
			Marshal.FreeHGlobal(ptr);
		}
	}

	/// <summary>
	/// Releases the native handles used by the class.
	/// </summary>
	public void Dispose()
	{
		// Each handle is set to null after disposal, so calling Dispose twice is harmless.
		if (cipherHandle != null)
		{
			cipherHandle.Dispose();
			cipherHandle = null;
		}

		if (keyHandle != null)
		{
			keyHandle.Dispose();
			keyHandle = null;
		}
	}
}
