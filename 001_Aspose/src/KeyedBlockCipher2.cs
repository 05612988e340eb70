/*
 * Block cipher on 16-byte blocks that reports the name "CAST6". ExpandKey must run first. It
 * builds 192 mask and rotation constants, mixes the first 32 bytes of the zero-padded key through
 * twelve rounds of rrf, rrg and rrh steps, and stores 48 masking and 48 rotation subkeys.
 * EncryptBlock and DecryptBlock load a block as four words, run twelve rounds over those subkeys
 * and write the words back. Decryption applies the steps with the subkey groups in reverse.
 */
using System;
using System.Security.Cryptography;

internal sealed class KeyedBlockCipher2 : CipherBase
{
	public KeyedBlockCipher2() : 
		base()
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string AlgorithmName()
	{
		return "CAST6";
	}

	public override int BlockSize()
	{
		return 16;
	}

	/// <summary>
	/// Four rotation subkeys per round for 12 rounds, each kept in 0..31 by the &amp; 0x1F mask.
	/// </summary>
	private int[] rotationKeys = new int[48];

	/// <summary>
	/// Four masking subkeys per round, taken from key words 7, 5, 3 and 1.
	/// </summary>
	private uint[] maskingKeys = new uint[48];

	/// <summary>
	/// 24 groups of 8 constants, used two groups per key-schedule round and rebuilt on every
	/// ExpandKey call.
	/// </summary>
	private int[] rotationConstants = new int[192];

	private uint[] maskingConstants = new uint[192];

	/// <summary>
	/// Working state of the key schedule, eight words loaded from the padded key.
	/// </summary>
	private uint[] keyWords = new uint[8];

	internal override void ExpandKey(byte[] key)
	{
		int offset;
		int round;
		int i;
		int j;
		int word;
		uint mask = 1518500249;
		int rotation;
		byte[] paddedKey;
		uint maskStep = 1859775393;
		rotation = 19;
		int rotationStep = 17;
		for (i = 0; i < 24; i++)
		{
			for (j = 0; j < 8; j++)
			{
				maskingConstants[i * 8 + j] = mask;
				mask += maskStep;
				rotationConstants[i * 8 + j] = rotation;
				// + binds tighter than &, so the rotation steps by 17 modulo 32 (19, 4, 21, 6, 23,
				// ...). The mask adds maskStep with uint wraparound.
				rotation = rotation + rotationStep & 0x1F;
			}
		}
		// Keys shorter than 64 bytes are zero-padded. Only bytes 0..31 feed keyWords, so bytes
		// past 32 have no effect, and a key over 64 bytes makes CopyTo throw.
		paddedKey = new byte[64];
		key.CopyTo(paddedKey, 0);
		for (word = 0; word < 8; word++)
		{
			keyWords[word] = ByteConverter2.bujm(paddedKey, word * 4);
		}
		for (round = 0; round < 12; round++)
		{
			// Each round runs two eight-step passes over consecutive constant groups. Each step
			// XORs one word with an rrf, rrg or rrh value of its neighbour.
			offset = round * 2 * 8;
			keyWords[6] ^= CipherBase.rrf(keyWords[7], maskingConstants[offset], rotationConstants[offset]);
			keyWords[5] ^= CipherBase.rrg(keyWords[6], maskingConstants[offset + 1], rotationConstants[offset + 1]);
			keyWords[4] ^= CipherBase.rrh(keyWords[5], maskingConstants[offset + 2], rotationConstants[offset + 2]);
			keyWords[3] ^= CipherBase.rrf(keyWords[4], maskingConstants[offset + 3], rotationConstants[offset + 3]);
			keyWords[2] ^= CipherBase.rrg(keyWords[3], maskingConstants[offset + 4], rotationConstants[offset + 4]);
			keyWords[1] ^= CipherBase.rrh(keyWords[2], maskingConstants[offset + 5], rotationConstants[offset + 5]);
			keyWords[0] ^= CipherBase.rrf(keyWords[1], maskingConstants[offset + 6], rotationConstants[offset + 6]);
			keyWords[7] ^= CipherBase.rrg(keyWords[0], maskingConstants[offset + 7], rotationConstants[offset + 7]);
			offset = (round * 2 + 1) * 8;
			keyWords[6] ^= CipherBase.rrf(keyWords[7], maskingConstants[offset], rotationConstants[offset]);
			keyWords[5] ^= CipherBase.rrg(keyWords[6], maskingConstants[offset + 1], rotationConstants[offset + 1]);
			keyWords[4] ^= CipherBase.rrh(keyWords[5], maskingConstants[offset + 2], rotationConstants[offset + 2]);
			keyWords[3] ^= CipherBase.rrf(keyWords[4], maskingConstants[offset + 3], rotationConstants[offset + 3]);
			keyWords[2] ^= CipherBase.rrg(keyWords[3], maskingConstants[offset + 4], rotationConstants[offset + 4]);
			keyWords[1] ^= CipherBase.rrh(keyWords[2], maskingConstants[offset + 5], rotationConstants[offset + 5]);
			keyWords[0] ^= CipherBase.rrf(keyWords[1], maskingConstants[offset + 6], rotationConstants[offset + 6]);
			keyWords[7] ^= CipherBase.rrg(keyWords[0], maskingConstants[offset + 7], rotationConstants[offset + 7]);
			// Rotation subkeys come from the low five bits of the even words, and masking subkeys
			// from the odd words in reverse order.
			rotationKeys[round * 4] = (int)keyWords[0] & 0x1F;
			rotationKeys[round * 4 + 1] = (int)keyWords[2] & 0x1F;
			rotationKeys[round * 4 + 2] = (int)keyWords[4] & 0x1F;
			rotationKeys[round * 4 + 3] = (int)keyWords[6] & 0x1F;
			maskingKeys[round * 4] = keyWords[7];
			maskingKeys[round * 4 + 1] = keyWords[5];
			maskingKeys[round * 4 + 2] = keyWords[3];
			maskingKeys[round * 4 + 3] = keyWords[1];
		}
	}

	/// <summary>
	/// input needs 16 bytes from inputOffset and output 16 bytes from outputOffset. The return
	/// value is the byte count written, equal to BlockSize.
	/// </summary>
	internal override int EncryptBlock(byte[] input, int inputOffset, byte[] output, int outputOffset)
	{
		uint[] result;
		uint a = ByteConverter2.bujm(input, inputOffset);
		uint b = ByteConverter2.bujm(input, inputOffset + 4);
		uint c = ByteConverter2.bujm(input, inputOffset + 8);
		uint d = ByteConverter2.bujm(input, inputOffset + 12);
		result = new uint[4];
		EncryptRounds(a, b, c, d, result);
		ByteConverter2.bujl(result[0], output, outputOffset);
		ByteConverter2.bujl(result[1], output, outputOffset + 4);
		ByteConverter2.bujl(result[2], output, outputOffset + 8);
		ByteConverter2.bujl(result[3], output, outputOffset + 12);
		return 16;
	}

	internal override int DecryptBlock(byte[] input, int inputOffset, byte[] output, int outputOffset)
	{
		uint[] result;
		uint a = ByteConverter2.bujm(input, inputOffset);
		uint b = ByteConverter2.bujm(input, inputOffset + 4);
		uint c = ByteConverter2.bujm(input, inputOffset + 8);
		uint d = ByteConverter2.bujm(input, inputOffset + 12);
		result = new uint[4];
		DecryptRounds(a, b, c, d, result);
		ByteConverter2.bujl(result[0], output, outputOffset);
		ByteConverter2.bujl(result[1], output, outputOffset + 4);
		ByteConverter2.bujl(result[2], output, outputOffset + 8);
		ByteConverter2.bujl(result[3], output, outputOffset + 12);
		return 16;
	}

	/// <summary>
	/// Rounds 0..5 update c, b, a, d in that order. Rounds 6..11 update d, a, b, c, each step
	/// keeping its subkey index, which is the first sequence run backwards.
	/// </summary>
	private void EncryptRounds(uint a, uint b, uint c, uint d, uint[] result)
	{
		for (int round = 0; round < 6; round++)
		{
			int k = round * 4;
			c ^= CipherBase.rrf(d, maskingKeys[k], rotationKeys[k]);
			b ^= CipherBase.rrg(c, maskingKeys[k + 1], rotationKeys[k + 1]);
			a ^= CipherBase.rrh(b, maskingKeys[k + 2], rotationKeys[k + 2]);
			d ^= CipherBase.rrf(a, maskingKeys[k + 3], rotationKeys[k + 3]);
		}
		for (int round = 6; round < 12; round++)
		{
			int k = round * 4;
			d ^= CipherBase.rrf(a, maskingKeys[k + 3], rotationKeys[k + 3]);
			a ^= CipherBase.rrh(b, maskingKeys[k + 2], rotationKeys[k + 2]);
			b ^= CipherBase.rrg(c, maskingKeys[k + 1], rotationKeys[k + 1]);
			c ^= CipherBase.rrf(d, maskingKeys[k], rotationKeys[k]);
		}
		result[0] = a;
		result[1] = b;
		result[2] = c;
		result[3] = d;
	}

	/// <summary>
	/// Undoes EncryptRounds step by step. Groups 11 down to 6 with the forward order reverse
	/// encryption rounds 11..6, then groups 5 down to 0 with the backward order reverse rounds
	/// 5..0. Each XOR cancels because its input word holds the same value it had during encryption.
	/// </summary>
	private void DecryptRounds(uint a, uint b, uint c, uint d, uint[] result)
	{
		for (int round = 0; round < 6; round++)
		{
			// k runs 44, 40, ... 24 here and 20 down to 0 in the second loop.
			int k = (11 - round) * 4;
			c ^= CipherBase.rrf(d, maskingKeys[k], rotationKeys[k]);
			b ^= CipherBase.rrg(c, maskingKeys[k + 1], rotationKeys[k + 1]);
			a ^= CipherBase.rrh(b, maskingKeys[k + 2], rotationKeys[k + 2]);
			d ^= CipherBase.rrf(a, maskingKeys[k + 3], rotationKeys[k + 3]);
		}
		for (int round = 6; round < 12; round++)
		{
			int k = (11 - round) * 4;
			d ^= CipherBase.rrf(a, maskingKeys[k + 3], rotationKeys[k + 3]);
			a ^= CipherBase.rrh(b, maskingKeys[k + 2], rotationKeys[k + 2]);
			b ^= CipherBase.rrg(c, maskingKeys[k + 1], rotationKeys[k + 1]);
			c ^= CipherBase.rrf(d, maskingKeys[k], rotationKeys[k]);
		}
		result[0] = a;
		result[1] = b;
		result[2] = c;
		result[3] = d;
	}
}
