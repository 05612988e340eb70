/*
 * Wraps and unwraps key material of any length with a block cipher. The data is zero-padded to
 * 8-byte blocks and bound to a 4-byte check value plus its true length. Init sets the direction
 * and key and must run first; Wrap and TransformBlock each throw if called in the other direction.
 * A payload that fits one block is encrypted directly with the header. Longer payloads go through
 * KeyWrapper when wrapping and through UnwrapBlocks when unwrapping.
 */
using System;

internal class KeyWrapTransform : IBinaryCodec
{
	private readonly BlockCipher2 cipher;
	private ByteBuffer9 key;
	private readonly byte[] iv = new byte[4];
	private bool forWrapping = true;
	public KeyWrapTransform(BlockCipher2 c)
	{
		this.cipher = c;
	}
	private static readonly byte[] DefaultIv = new byte[]
	{
		166,
		89,
		89,
		166
	};
	public virtual string AlgorithmName()
	{
		return this.cipher.AlgorithmName();
	}
	/// <summary>
	/// Accepts a CipherAlgorithm (unwrapped through bgdb first), or a bare ByteBuffer9 key, which
	/// uses DefaultIv. It also accepts CipherKeyParameters, whose ttr bytes must be exactly 4 long.
	/// Any other type raises ArgumentException.
	/// </summary>
	public virtual void Init(bool forWrapping, CipherParameters parameters)
	{
		this.forWrapping = forWrapping;
		CipherAlgorithm algorithm = parameters as CipherAlgorithm;
		if (algorithm != null)
		{
			parameters = algorithm.bgdb();
		}
		ByteBuffer9 keyBuffer = parameters as ByteBuffer9;
		if (keyBuffer != null)
		{
			this.key = keyBuffer;
			Array.Copy(KeyWrapTransform.DefaultIv, 0, this.iv, 0, 4);
			return;
		}
		CipherKeyParameters keyParameters = parameters as CipherKeyParameters;
		if (keyParameters == null)
		{
			throw new ArgumentException(StringTable.xjd(-301799936) + this.AlgorithmName() + StringTable.xjd(-301799835) + StringHelpers.GetTypeName(parameters));
		}
		byte[] ivBytes = keyParameters.ttr();
		if (ivBytes.Length != 4)
		{
			throw new ArgumentException(StringTable.xjd(-301799473), StringTable.xjd(-301799640));
		}
		this.key = (ByteBuffer9)keyParameters.ttt();
		Array.Copy(ivBytes, 0, this.iv, 0, 4);
	}
	public virtual byte[] Wrap(byte[] input, int inOff, int length)
	{
		if (!this.forWrapping)
		{
			throw new InvalidOperationException(StringTable.xjd(-301799766));
		}
		// The header is the IV followed by the unpadded length, so unwrapping can later strip the
		// zero padding.
		byte[] header = new byte[8];
		Array.Copy(this.iv, 0, header, 0, 4);
		ByteConverter2.bujl((uint)length, header, 4);
		byte[] data = new byte[length];
		Array.Copy(input, inOff, data, 0, length);
		byte[] padded = KeyWrapTransform.PadToBlock(data);
		// Example: 5 bytes pad to 8, so header plus data form one 16-byte input that is encrypted
		// directly. 20 bytes pad to 24 and take the KeyWrapper path, with the header as its IV.
		if (padded.Length == 8)
		{
			byte[] block = new byte[padded.Length + header.Length];
			Array.Copy(header, 0, block, 0, header.Length);
			Array.Copy(padded, 0, block, header.Length, padded.Length);
			this.cipher.Init(true, this.key);
			for (int i = 0; i < block.Length; i += this.cipher.Count())
			{
				this.cipher.ProcessBlock(block, i, block, i);
			}
			return block;
		}
		KeyWrapper wrapper = new KeyWrapper(this.cipher);
		CipherKeyParameters keyParameters = new CipherKeyParameters(this.key, header);
		wrapper.Init(true, keyParameters);
		return wrapper.Wrap(padded, 0, padded.Length);
	}
	public virtual byte[] TransformBlock(byte[] input, int inOff, int length)
	{
		if (this.forWrapping)
		{
			throw new InvalidOperationException(StringTable.xjd(-301798607));
		}
		// Ciphertext must be whole 8-byte blocks and at least two of them: the header plus one
		// data block.
		int blockCount = length / 8;
		if (blockCount * 8 != length)
		{
			throw new PaddingException(StringTable.xjd(-301799425));
		}
		if (blockCount <= 1)
		{
			throw new PaddingException(StringTable.xjd(-301799643));
		}
		byte[] data = new byte[length];
		Array.Copy(input, inOff, data, 0, length);
		byte[] decrypted = new byte[length];
		byte[] check = new byte[8];
		byte[] payload;
		if (blockCount == 2)
		{
			this.cipher.Init(false, this.key);
			for (int i = 0; i < data.Length; i += this.cipher.Count())
			{
				this.cipher.ProcessBlock(data, i, decrypted, i);
			}
			Array.Copy(decrypted, 0, check, 0, 8);
			payload = new byte[decrypted.Length - 8];
			Array.Copy(decrypted, 8, payload, 0, payload.Length);
		}
		else
		{
			decrypted = this.UnwrapBlocks(input, inOff, length, check);
			payload = decrypted;
		}
		// Every check runs before failing, and every failure gives the same PaddingException. The
		// length must lie in (payload-8, payload]. For a 24-byte payload, lengths 17 to 24 pass,
		// and a length of 20 requires the last 4 bytes to be zero.
		byte[] ivPart = new byte[4];
		Array.Copy(check, 0, ivPart, 0, 4);
		int plainLength = (int)ByteConverter2.bujm(check, 4);
		bool valid = ArrayCopier.acrq(ivPart, this.iv);
		int upperLimit = payload.Length;
		int lowerLimit = upperLimit - 8;
		if (plainLength <= lowerLimit)
		{
			valid = false;
		}
		if (plainLength > upperLimit)
		{
			valid = false;
		}
		int padLength = upperLimit - plainLength;
		if (padLength >= 8 || padLength < 0)
		{
			valid = false;
			// A pad length of 4 keeps the copy below inside the payload, which is at least 8
			// bytes; valid is already false here.
			padLength = 4;
		}
		byte[] zeros = new byte[padLength];
		byte[] padding = new byte[padLength];
		Array.Copy(payload, payload.Length - padLength, padding, 0, padLength);
		if (!ArrayCopier.acrq(padding, zeros))
		{
			valid = false;
		}
		if (!valid)
		{
			throw new PaddingException(StringTable.xjd(-301798549));
		}
		byte[] result = new byte[plainLength];
		Array.Copy(payload, 0, result, 0, result.Length);
		return result;
	}
	/// <summary>
	/// Inverse of the six-round wrap. Bytes 0 to 7 of block hold the running check value and bytes
	/// 8 to 15 hold one data block. The step count*j+k is XORed into the check value from its last
	/// byte back: count 3, j 5, k 3 gives 18 in byte 7.
	/// </summary>
	private byte[] UnwrapBlocks(byte[] input, int inOff, int length, byte[] checkOut)
	{
		byte[] result = new byte[length - 8];
		byte[] block = new byte[16];
		Array.Copy(input, inOff, block, 0, 8);
		Array.Copy(input, inOff + 8, result, 0, length - 8);
		this.cipher.Init(false, this.key);
		int count = length / 8;
		count--;
		for (int j = 5; j >= 0; j--)
		{
			for (int k = count; k >= 1; k--)
			{
				Array.Copy(result, 8 * (k - 1), block, 8, 8);
				uint step = (uint)(count * j + k);
				int shift = 1;
				while (step != 0u)
				{
					block[8 - shift] ^= (byte)step;
					step >>= 8;
					shift++;
				}
				this.cipher.ProcessBlock(block, 0, block, 0);
				Array.Copy(block, 8, result, 8 * (k - 1), 8);
			}
		}
		Array.Copy(block, 0, checkOut, 0, 8);
		return result;
	}
	private static byte[] PadToBlock(byte[] c)
	{
		int length = c.Length;
		// Pads with zeros to the next multiple of 8: 13 bytes become 16, and 16 stay 16.
		int padLength = (8 - length % 8) % 8;
		byte[] result = new byte[length + padLength];
		Array.Copy(c, 0, result, 0, length);
		if (padLength != 0)
		{
			Array.Copy(new byte[padLength], 0, result, length, padLength);
		}
		return result;
	}
}
