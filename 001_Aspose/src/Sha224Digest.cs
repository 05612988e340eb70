/*
 * Computes a SHA-224 digest. Each ProcessBlock call takes one big-endian 32-bit word into a
 * 16-word block, and the block is compressed once it is full. ProcessLength places the 64-bit
 * message bit length in words 14 and 15. ReadBytes calls Pad, writes 28 bytes of state and then
 * resets through Flush, so one instance can hash several messages in turn. Snapshot and Restore
 * copy the chaining values, the partly filled block and the base state, so a running hash can be
 * forked.
 */
using System;

internal sealed class Sha224Digest : BlockHashBase2
{
	/// <summary>
	/// Round constants, indexed by the round counter t in ProcessFinal.
	/// </summary>
	internal static readonly uint[] roundConstants = new uint[64]
	{
		1116352408u, 1899447441u, 3049323471u, 3921009573u, 961987163u, 1508970993u, 2453635748u, 2870763221u, 3624381080u, 310598401u,
		607225278u, 1426881987u, 1925078388u, 2162078206u, 2614888103u, 3248222580u, 3835390401u, 4022224774u, 264347078u, 604807628u,
		770255983u, 1249150122u, 1555081692u, 1996064986u, 2554220882u, 2821834349u, 2952996808u, 3210313671u, 3336571891u, 3584528711u,
		113926993u, 338241895u, 666307205u, 773529912u, 1294757372u, 1396182291u, 1695183700u, 1986661051u, 2177026350u, 2456956037u,
		2730485921u, 2820302411u, 3259730800u, 3345764771u, 3516065817u, 3600352804u, 4094571909u, 275423344u, 430227734u, 506948616u,
		659060556u, 883997877u, 958139571u, 1322822218u, 1537002063u, 1747873779u, 1955562222u, 2024104815u, 2227730452u, 2361852424u,
		2428436474u, 2756734187u, 3204031479u, 3329325298u
	};

	private uint h1;

	private uint h2;

	private uint h3;

	private uint h4;

	private uint h5;

	private uint h6;

	private uint h7;

	private uint h8;

	/// <summary>
	/// Slots 0-15 hold the current input block, and slots 16-63 are filled by expansion before each
	/// compression.
	/// </summary>
	private uint[] words = new uint[64];

	/// <summary>
	/// Number of input words in the current block, from 0 to 16.
	/// </summary>
	private int wordOffset;

	public Sha224Digest()
	{
		Flush();
	}

	public Sha224Digest(Sha224Digest other)
		: base(other)
	{
		CopyState(other);
	}

	private void CopyState(Sha224Digest other)
	{
		CopyStateFrom(other);
		h1 = other.h1;
		h2 = other.h2;
		h3 = other.h3;
		h4 = other.h4;
		h5 = other.h5;
		h6 = other.h6;
		h7 = other.h7;
		h8 = other.h8;
		// Copied element by element, so the two instances never share a buffer.
		global::System.Array.Copy(other.words, 0, words, 0, other.words.Length);
		wordOffset = other.wordOffset;
	}

	public override string ReadText()
	{
		return "SHA-224";
	}

	public override int Position()
	{
		return 28;
	}

	internal override void ProcessBlock(byte[] input, int offset)
	{
		words[wordOffset] = ByteConverter2.BigEndianToUInt32(input, offset);
		// The sixteenth word fills the block and triggers compression, which resets the count to
		// 0.
		if (++wordOffset == 16)
		{
			ProcessFinal();
		}
	}

	internal override void ProcessLength(long bitLength)
	{
		// If 15 or more words are filled, slots 14 and 15 are taken, so the current block is
		// compressed first. The length then goes into a fresh, zeroed block.
		if (wordOffset > 14)
		{
			ProcessFinal();
		}
		// High half goes in word 14 and low half in word 15. For example, a 24-bit message gives 0
		// and 24.
		words[14] = (uint)((ulong)bitLength >> 32);
		words[15] = (uint)bitLength;
	}

	public override int ReadBytes(byte[] output, int outOff)
	{
		Pad();
		// Only seven of the eight state words are written; h8 is left out, which gives the 224-bit
		// length.
		ByteConverter2.UInt32ToBigEndian(h1, output, outOff);
		ByteConverter2.UInt32ToBigEndian(h2, output, outOff + 4);
		ByteConverter2.UInt32ToBigEndian(h3, output, outOff + 8);
		ByteConverter2.UInt32ToBigEndian(h4, output, outOff + 12);
		ByteConverter2.UInt32ToBigEndian(h5, output, outOff + 16);
		ByteConverter2.UInt32ToBigEndian(h6, output, outOff + 20);
		ByteConverter2.UInt32ToBigEndian(h7, output, outOff + 24);
		Flush();
		return 28;
	}

	public override void Flush()
	{
		base.Flush();
		h1 = 3238371032u;
		h2 = 914150663u;
		h3 = 812702999u;
		h4 = 4144912697u;
		h5 = 4290775857u;
		h6 = 1750603025u;
		h7 = 1694076839u;
		h8 = 3204075428u;
		wordOffset = 0;
		// Clears all 64 slots, so no expanded words from a previous message remain.
		global::System.Array.Clear(words, 0, words.Length);
	}

	internal override void ProcessFinal()
	{
		// Each new word mixes four earlier words. For example, words[16] uses words 14, 9, 1 and
		// 0.
		for (int i = 16; i <= 63; i++)
		{
			words[i] = Theta1(words[i - 2]) + words[i - 7] + Theta0(words[i - 15]) + words[i - 16];
		}
		uint a = h1;
		uint b = h2;
		uint c = h3;
		uint d = h4;
		uint e = h5;
		uint f = h6;
		uint g = h7;
		uint h = h8;
		int t = 0;
		// Eight passes of eight steps give 64 rounds. Instead of shifting values between variables
		// each round, the roles of a to h rotate by one position per step.
		for (int round = 0; round < 8; round++)
		{
			h += Sum1(e) + Ch(e, f, g) + roundConstants[t] + words[t];
			d += h;
			h += Sum0(a) + Maj(a, b, c);
			t++;
			g += Sum1(d) + Ch(d, e, f) + roundConstants[t] + words[t];
			c += g;
			g += Sum0(h) + Maj(h, a, b);
			t++;
			f += Sum1(c) + Ch(c, d, e) + roundConstants[t] + words[t];
			b += f;
			f += Sum0(g) + Maj(g, h, a);
			t++;
			e += Sum1(b) + Ch(b, c, d) + roundConstants[t] + words[t];
			a += e;
			e += Sum0(f) + Maj(f, g, h);
			t++;
			d += Sum1(a) + Ch(a, b, c) + roundConstants[t] + words[t];
			h += d;
			d += Sum0(e) + Maj(e, f, g);
			t++;
			c += Sum1(h) + Ch(h, a, b) + roundConstants[t] + words[t];
			g += c;
			c += Sum0(d) + Maj(d, e, f);
			t++;
			b += Sum1(g) + Ch(g, h, a) + roundConstants[t] + words[t];
			f += b;
			b += Sum0(c) + Maj(c, d, e);
			t++;
			a += Sum1(f) + Ch(f, g, h) + roundConstants[t] + words[t];
			e += a;
			a += Sum0(b) + Maj(b, c, d);
			t++;
		}
		// Adds the working variables back into the chaining state, so each block builds on the
		// previous result.
		h1 += a;
		h2 += b;
		h3 += c;
		h4 += d;
		h5 += e;
		h6 += f;
		h7 += g;
		h8 += h;
		wordOffset = 0;
		// Only the input slots need clearing, because slots 16-63 are recomputed on the next
		// compression.
		global::System.Array.Clear(words, 0, 16);
	}

	/// <summary>
	/// Takes each bit from y where x is 1 and from z where x is 0.
	/// </summary>
	private static uint Ch(uint x, uint y, uint z)
	{
		return (x & y) ^ (~x & z);
	}

	/// <summary>
	/// Each result bit is the majority of the three input bits.
	/// </summary>
	private static uint Maj(uint x, uint y, uint z)
	{
		return (x & y) ^ (x & z) ^ (y & z);
	}

	private static uint Sum0(uint x)
	{
		// Rotates right by 2, 13 and 22 and combines the results with XOR.
		return ((x >> 2) | (x << 30)) ^ ((x >> 13) | (x << 19)) ^ ((x >> 22) | (x << 10));
	}

	private static uint Sum1(uint x)
	{
		// Rotates right by 6, 11 and 25 and combines the results with XOR.
		return ((x >> 6) | (x << 26)) ^ ((x >> 11) | (x << 21)) ^ ((x >> 25) | (x << 7));
	}

	private static uint Theta0(uint x)
	{
		// Rotates right by 7 and 18 and shifts right by 3, then combines with XOR; used in message
		// expansion.
		return ((x >> 7) | (x << 25)) ^ ((x >> 18) | (x << 14)) ^ (x >> 3);
	}

	private static uint Theta1(uint x)
	{
		// Rotates right by 17 and 19 and shifts right by 10, then combines with XOR; used in
		// message expansion.
		return ((x >> 17) | (x << 15)) ^ ((x >> 19) | (x << 13)) ^ (x >> 10);
	}

	public override CounterModeCipher Snapshot()
	{
		return new Sha224Digest(this);
	}

	public override void Restore(CounterModeCipher other)
	{
		// Throws InvalidCastException if the snapshot came from a different digest type.
		Sha224Digest digest = (Sha224Digest)(object)other;
		CopyState(digest);
	}
}
