/*
 * Holds three fixed cipher parameter presets (Small, Medium, Large) as static instances, each with
 * a label taken from StringTable, a set of integer sizes, and a CipherContext3. The constructor is
 * private, so these presets are the only instances, and callers read them through the getters.
 */
using System.Security.Cryptography;
#pragma warning disable 1591
namespace Aspose.Cells
{
	internal sealed class CipherSuite : CipherParameters
	{
		private readonly string label;
		private readonly int magic;
		private readonly int limit;
		private readonly int threshold;
		private readonly int keyBits;
		private readonly int iterations;
		private readonly int parity;
		private readonly int blockBits;
		private readonly CipherContext3 context;
		/// <summary>
		/// The context is built once here from every parameter except label and blockBits, so all
		/// users of a preset share the same CipherContext3.
		/// </summary>
		private CipherSuite(string label, int magic, int limit, int threshold, int keyBits, int iterations, int parity, int blockBits)
		{
			this.label = label;
			this.magic = magic;
			this.limit = limit;
			this.threshold = threshold;
			this.keyBits = keyBits;
			this.iterations = iterations;
			this.parity = parity;
			this.blockBits = blockBits;
			context = new CipherContext3(magic, limit, threshold, keyBits, iterations, parity);
		}
		/// <summary>
		/// The presets differ only in magic, limit, threshold and blockBits; keyBits 256,
		/// iterations 5 and parity 3 are the same in all three.
		/// </summary>
		public static CipherSuite Small = new CipherSuite(StringTable.xjd(-301619390), 12323, 142, 134, 256, 5, 3, 128);
		public static CipherSuite Medium = new CipherSuite(StringTable.xjd(-301620036), 24659, 206, 199, 256, 5, 3, 192);
		public static CipherSuite Large = new CipherSuite(StringTable.xjd(-301620050), 40973, 274, 264, 256, 5, 3, 256);
		public int GetMagic()
		{
			return magic;
		}
		public int GetMagicByteLength()
		{
			// Ceiling division from bits to bytes: for Small, (12323 + 7) / 8 = 1541, one byte
			// more than 12323 / 8 truncated.
			return (magic + 7) / 8;
		}
		public int GetKeyBytes()
		{
			// Integer division, so a keyBits that is not a multiple of 8 would lose its remainder;
			// 256 gives 32.
			return keyBits / 8;
		}
		public int GetLimit()
		{
			return limit;
		}
		public int GetThreshold()
		{
			return threshold;
		}
		public int GetKeyBits()
		{
			return keyBits;
		}
		public int GetIterations()
		{
			return iterations;
		}
		public int GetParity()
		{
			return parity;
		}
		public string GetLabel()
		{
			return label;
		}
		public int GetBlockBits()
		{
			return blockBits;
		}
		internal CipherContext3 GetContext()
		{
			return context;
		}
	}
}
