/*
 * Holds an algorithm id, key bytes, an iteration count and a salt, and turns them into a
 * Decryptor. CreateTransform asks the engine from CreateHashEngine to fill a block as wide as the
 * algorithm. It then writes key, iterations, a short and that block big-endian into a stream, and
 * hands stream, block and this object to the new Decryptor.
 */
using System.Security.Cryptography;

namespace Aspose.Cells
{
	internal sealed class BinaryRecord2
	{
		public BinaryRecord2(AlgorithmId algorithm, byte[] key, int iterations, byte[] salt)
		{
			this.algorithm = algorithm;
			this.key = key;
			this.iterations = iterations;
			this.salt = salt;
		}

		/// <summary>
		/// CreateHashEngine leaves the counter at 0, and it is moved to RecordCipher2.ShiftAdjust
		/// before the block is filled; the stream fields go in the order key, iterations, short,
		/// block.
		/// </summary>
		public Decryptor CreateTransform(FormatPreset preset, byte[][] keys)
		{
			byte[] array = new byte[this.algorithm.GetWidth()];
			PacketWrapper engine = this.CreateHashEngine();
			engine.SetCounter(RecordCipher2.ShiftAdjust);
			engine.EncryptPayload(false, array, 0);
			IByteStream stream = BigEndianWriters.CreateWriter(this.algorithm);
			BigEndianWriters.WriteBytes(this.key, stream);
			BigEndianWriters.WriteInt32(this.iterations, stream);
			BigEndianWriters.WriteInt16((short)RecordCipher2.bbly, stream);
			BigEndianWriters.WriteBytes(array, stream);
			return new Decryptor(this, preset, stream, array, keys);
		}

		/// <summary>
		/// Returns a copy made by ArrayCopier.acrp, unlike GetRawKey, which returns the stored
		/// array itself.
		/// </summary>
		public byte[] GetKeyCopy()
		{
			return ArrayCopier.acrp(this.key);
		}

		public byte[] GetSaltCopy()
		{
			return ArrayCopier.acrp(this.salt);
		}

		public AlgorithmId GetCipherSpec()
		{
			return this.algorithm;
		}

		public int GetIterations()
		{
			return this.iterations;
		}

		internal PacketWrapper CreateHashEngine()
		{
			PacketWrapper engine = new PacketWrapper(this.key, this.salt, BigEndianWriters.CreateWriter(this.algorithm));
			engine.SetSequenceNumber(this.iterations);
			engine.SetCounter(0);
			return engine;
		}

		public byte[] GetRawKey()
		{
			return this.key;
		}

		public byte[] GetRawSalt()
		{
			return this.salt;
		}

		private readonly AlgorithmId algorithm;

		private readonly byte[] key;

		private readonly int iterations;

		private readonly byte[] salt;
	}
}
