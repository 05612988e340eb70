/*
 * Computes a MAC by CBC-chaining data through DES under a first key, then DES-decrypting the last
 * chained block with a second key and encrypting it with a third. Attach must run first, since it
 * splits the key and starts the chain. ProcessByte and ProcessBytes buffer the input. DoFinal pads
 * and finishes the chain, writes the MAC truncated to macSize bytes, and calls Flush so the engine
 * is ready for a new message.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class CbcMacEngine2 : AlgorithmSpec {
	private byte[] mac;
	private byte[] buffer;
	private int bufferOffset;
	private BlockCipher2 cipher;
	private ITextSink padding;
	private int macSize;
	private ByteBuffer9 secondKey;
	private ByteBuffer9 thirdKey;

	/// <summary>
	/// When no size is given, the MAC is a full cipher block of Count() bytes, times 8 for bits.
	/// </summary>
	public CbcMacEngine2(BlockCipher2 cipher) : this(cipher, cipher.Count() * 8, (ITextSink)null) {
	}

	public CbcMacEngine2(BlockCipher2 cipher, ITextSink padding) : this(cipher, cipher.Count() * 8, padding) {
	}

	public CbcMacEngine2(BlockCipher2 cipher, int macSizeInBits) : this(cipher, macSizeInBits, (ITextSink)null) {
	}

	public CbcMacEngine2(BlockCipher2 cipher, int macSizeInBits, ITextSink padding) {
		if (macSizeInBits % 8 != 0) {
			throw new ArgumentException(StringTable.GetString(-301805827));
		}
		if (!(cipher is DesEngine)) {
			throw new ArgumentException(StringTable.GetString(-301806419));
		}
		this.cipher = new BlockCipher5(cipher);
		this.padding = padding;
		macSize = macSizeInBits / 8;
		mac = new byte[cipher.Count()];
		buffer = new byte[cipher.Count()];
		bufferOffset = 0;
	}

	[SpecialName]
	public string AlgorithmName() {
		return StringTable.GetString(-301806342);
	}

	public void Attach(CipherParameters parameters) {
		Flush();
		if (!(parameters is ByteBuffer9) && !(parameters is CipherKeyParameters)) {
			throw new ArgumentException(StringTable.GetString(-301806360));
		}
		ByteBuffer9 key;
		if (parameters is ByteBuffer9) {
			key = (ByteBuffer9)parameters;
		} else {
			key = (ByteBuffer9)((CipherKeyParameters)parameters).GetKey();
		}
		byte[] keyBytes = key.GetBytes();
		ByteBuffer9 firstKey;
		// A 16-byte key reuses its first 8 bytes as the third key, and a 24-byte key gives three
		// separate keys; any other length throws.
		if (keyBytes.Length == 16) {
			firstKey = new ByteBuffer9(keyBytes, 0, 8);
			secondKey = new ByteBuffer9(keyBytes, 8, 8);
			thirdKey = firstKey;
		} else if (keyBytes.Length == 24) {
			firstKey = new ByteBuffer9(keyBytes, 0, 8);
			secondKey = new ByteBuffer9(keyBytes, 8, 8);
			thirdKey = new ByteBuffer9(keyBytes, 16, 8);
		} else {
			throw new ArgumentException(StringTable.GetString(-301806553));
		}
		if (parameters is CipherKeyParameters) {
			cipher.Init(true, new CipherKeyParameters(firstKey, ((CipherKeyParameters)parameters).GetIV()));
			return;
		}
		cipher.Init(true, firstKey);
	}

	public int Length() {
		return macSize;
	}

	public void ProcessByte(byte input) {
		// A full buffer is chained only when another byte arrives, so the last full block is left
		// for DoFinal to pad.
		if (bufferOffset == buffer.Length) {
			cipher.ProcessBlock(buffer, 0, mac, 0);
			bufferOffset = 0;
		}
		buffer[bufferOffset++] = input;
	}

	public void ProcessBytes(byte[] input, int offset, int length) {
		if (length < 0) {
			throw new ArgumentException(StringTable.GetString(-301825212));
		}
		int blockSize = cipher.Count();
		int processed = 0;
		// With an 8-byte block, 3 bytes already buffered and 10 bytes in, gap is 5. Those 5 bytes
		// complete the buffer, which is then chained, and the remaining 5 are buffered, leaving
		// bufferOffset at 5.
		int gap = blockSize - bufferOffset;
		if (length > gap) {
			Array.Copy(input, offset, buffer, bufferOffset, gap);
			processed += cipher.ProcessBlock(buffer, 0, mac, 0);
			bufferOffset = 0;
			length -= gap;
			offset += gap;
			while (length > blockSize) {
				processed += cipher.ProcessBlock(input, offset, mac, 0);
				length -= blockSize;
				offset += blockSize;
			}
		}
		Array.Copy(input, offset, buffer, bufferOffset, length);
		bufferOffset += length;
	}

	public int DoFinal(byte[] output, int offset) {
		int blockSize = cipher.Count();
		// Without padding, the rest of the buffer is zero-filled, and a full buffer gets nothing.
		// With padding, a full buffer is chained first, so the padding object works on a fresh
		// block from bufferOffset.
		if (padding == null) {
			while (bufferOffset < blockSize) {
				buffer[bufferOffset++] = 0;
			}
		} else {
			if (bufferOffset == blockSize) {
				cipher.ProcessBlock(buffer, 0, mac, 0);
				bufferOffset = 0;
			}
			padding.Decode(buffer, bufferOffset);
		}
		cipher.ProcessBlock(buffer, 0, mac, 0);
		DesEngine des = new DesEngine();
		des.Init(false, secondKey);
		des.ProcessBlock(mac, 0, mac, 0);
		des.Init(true, thirdKey);
		des.ProcessBlock(mac, 0, mac, 0);
		Array.Copy(mac, 0, output, offset, macSize);
		Flush();
		return macSize;
	}

	public void Flush() {
		Array.Clear(buffer, 0, buffer.Length);
		bufferOffset = 0;
		// The CBC chain restarts from the IV, so the next MAC does not continue from this one.
		((BlockCipher5)cipher).Flush();
	}
}
