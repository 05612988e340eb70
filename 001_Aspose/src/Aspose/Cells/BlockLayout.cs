/*
 * Holds the sizes for one of three levels and runs a scheme over them with three stages. Key
 * material is derived from a 32-byte salt, an output is produced by a retry loop, and a verifier
 * recomputes a hash to check that output. The constructor sets every size once, and the other
 * methods read them through the getters, building new CipherBlockArray and RowBlockSet objects on
 * each call. ComputeProof repeats the derivation's chain of block operations on the stored parts.
 * The Process and Verify entry points first hash a 64-byte prefix and a message block, then pass
 * that digest on.
 */
using System;
namespace Aspose.Cells
{
	///<exclude/>
	internal sealed class BlockLayout
	{
		private int version;
		private RandomSource3 random;
		private int blockCount;
		private int columnCount;
		private int laneCount;
		private int headerSize;
		private int chunkSize;
		private int maxLength;
		private int maxPayload;
		private int threshold;
		private int keyLength;
		private int totalSize;
		private int blockSize;
		private int stride;
		private int width;
		private int bufferSize;
		private int workSize;
		private int verifierSize;
		private int segmentCount;
		private BlockEncoder2 profile;
		/// <summary>
		/// Initializes a new instance of the <see cref="T:BlockLayout" /> class.
		/// </summary>
		/// <param name="securityLevel">Security level (2, 3 or 5).</param>
		/// <param name="random">Random source.</param>
		/// <param name="useCompactBlocks">True to use compact blocks, false for wide blocks.</param>
		internal BlockLayout(int securityLevel, RandomSource3 random, bool useCompactBlocks)
		{
			// The level is stored first because the switch reads it back through Version(); any
			// level other than 2, 3 or 5 throws before any other field is set.
			SetVersion(securityLevel);
			SetRandom(random);
			switch (Version())
			{
				case 2:
					{
						SetBlockCount(4);
						SetColumnCount(4);
						SetLaneCount(2);
						SetHeaderSize(39);
						SetChunkSize(78);
						SetMaxLength(131072);
						SetMaxPayload(95232);
						SetThreshold(80);
						SetBlockSize(576);
						SetStride(192);
						SetWidth(96);
						SetKeyLength(32);
						break;
					}
				case 3:
					{
						SetBlockCount(6);
						SetColumnCount(5);
						SetLaneCount(4);
						SetHeaderSize(49);
						SetChunkSize(196);
						SetMaxLength(524288);
						SetMaxPayload(261888);
						SetThreshold(55);
						SetBlockSize(640);
						SetStride(128);
						SetWidth(128);
						SetKeyLength(48);
						break;
					}
				case 5:
					{
						SetBlockCount(8);
						SetColumnCount(7);
						SetLaneCount(2);
						SetHeaderSize(60);
						SetChunkSize(120);
						SetMaxLength(524288);
						SetMaxPayload(261888);
						SetThreshold(75);
						SetBlockSize(640);
						SetStride(128);
						SetWidth(96);
						SetKeyLength(64);
						break;
					}
				default:
					throw new ArgumentException(StringTable.xjd(-301855365) + Version() + StringTable.xjd(-301619781));
			}
			// The profile is chosen before the segment count below, because that count divides by
			// Profile().Height.
			if (useCompactBlocks)
				SetProfile(new BlockEncoder2.CompactBlock());
			else
				SetProfile(new BlockEncoder2.WideBlock());

			// Derived sizes, traced for level 2: TotalSize = 80 + 4 = 84, BufferSize = 32 + 4 *
			// 320 = 1312, WorkSize = 128 + 4 * 96 + 4 * 96 + 4 * 416 = 2560, VerifierSize = 32 + 4
			// * 576 + 84 = 2420.
			SetTotalSize(Threshold() + BlockCount());
			SetBufferSize(32 + BlockCount() * 320);
			SetWorkSize(128 + ColumnCount() * Width() + BlockCount() * Width() + BlockCount() * 416);
			SetVerifierSize(KeyLength() + ColumnCount() * BlockSize() + TotalSize());
			// Ceiling division of 576 or 640 by the profile height, chosen by MaxLength; a height
			// of 64 would give (576 + 63) / 64 = 9. Each accepted level sets MaxLength to one of
			// these two values, so the final throw is not reached from them.
			if (MaxLength() == 131072)
			{
				SetSegmentCount((576 + Profile().Height - 1) / Profile().Height);
				return;
			}
			if (MaxLength() == 524288)
			{
				SetSegmentCount((640 + Profile().Height - 1) / Profile().Height);
				return;
			}
			throw new ArgumentException(StringTable.xjd(-301619819));
		}
		/// <summary>
		/// Getter and setter pairs; the setters are private, so all values are fixed once the
		/// constructor returns.
		/// </summary>
		internal int Version()
		{
			return version;
		}
		private void SetVersion(int value)
		{
			version = value;
		}
		internal RandomSource3 Random()
		{
			return random;
		}
		private void SetRandom(RandomSource3 value)
		{
			random = value;
		}
		internal int BlockCount()
		{
			return blockCount;
		}
		private void SetBlockCount(int value)
		{
			blockCount = value;
		}
		internal int ColumnCount()
		{
			return columnCount;
		}
		private void SetColumnCount(int value)
		{
			columnCount = value;
		}
		internal int LaneCount()
		{
			return laneCount;
		}
		private void SetLaneCount(int value)
		{
			laneCount = value;
		}
		internal int HeaderSize()
		{
			return headerSize;
		}
		private void SetHeaderSize(int value)
		{
			headerSize = value;
		}
		internal int ChunkSize()
		{
			return chunkSize;
		}
		private void SetChunkSize(int value)
		{
			chunkSize = value;
		}
		internal int MaxLength()
		{
			return maxLength;
		}
		private void SetMaxLength(int value)
		{
			maxLength = value;
		}
		internal int MaxPayload()
		{
			return maxPayload;
		}
		private void SetMaxPayload(int value)
		{
			maxPayload = value;
		}
		internal int Threshold()
		{
			return threshold;
		}
		private void SetThreshold(int value)
		{
			threshold = value;
		}
		internal int KeyLength()
		{
			return keyLength;
		}
		private void SetKeyLength(int value)
		{
			keyLength = value;
		}
		internal int TotalSize()
		{
			return totalSize;
		}
		private void SetTotalSize(int value)
		{
			totalSize = value;
		}
		internal int BlockSize()
		{
			return blockSize;
		}
		private void SetBlockSize(int value)
		{
			blockSize = value;
		}
		internal int Stride()
		{
			return stride;
		}
		private void SetStride(int value)
		{
			stride = value;
		}
		internal int Width()
		{
			return width;
		}
		private void SetWidth(int value)
		{
			width = value;
		}
		internal int BufferSize()
		{
			return bufferSize;
		}
		private void SetBufferSize(int value)
		{
			bufferSize = value;
		}
		internal int WorkSize()
		{
			return workSize;
		}
		private void SetWorkSize(int value)
		{
			workSize = value;
		}
		internal int VerifierSize()
		{
			return verifierSize;
		}
		private void SetVerifierSize(int value)
		{
			verifierSize = value;
		}
		internal int SegmentCount()
		{
			return segmentCount;
		}
		private void SetSegmentCount(int value)
		{
			segmentCount = value;
		}
		internal BlockEncoder2 Profile()
		{
			return profile;
		}
		private void SetProfile(BlockEncoder2 value)
		{
			profile = value;
		}
		/// <summary>
		/// Absorbs both arrays whole, in argument order, into a SizedDigest(256) and reads 64 bytes
		/// out, so swapping the arguments changes the result.
		/// </summary>
		internal static byte[] HashPair(byte[] bytes1, byte[] bytes2)
		{
			byte[] array = new byte[64];
			SizedDigest digest = new SizedDigest(256);

			digest.lrl(bytes1, 0, bytes1.Length);
			digest.lrl(bytes2, 0, bytes2.Length);
			digest.ReadBlock(array, 0, 64);
			return array;
		}
		internal void DeriveKeyMaterial(bool skipParameters, out byte[] seed, out byte[] key, out byte[] hash, out byte[] firstPart, out byte[] secondPart, out byte[] thirdPart, out byte[] publicPart, out byte[] randomSeed)
		{
			// The 32 drawn bytes are returned as randomSeed, so a caller can pass them to
			// DeriveKeyMaterialFromSalt later and get the same material again.
			randomSeed = RandomSource3.FillBytes(Random(), 32);
			DeriveKeyMaterialFromSalt(randomSeed, skipParameters, out seed, out key, out hash, out firstPart, out secondPart, out thirdPart, out publicPart);
		}
		internal void DeriveKeyMaterialFromSalt(byte[] salt, bool skipParameters, out byte[] seed, out byte[] key, out byte[] hash, out byte[] firstPart, out byte[] secondPart, out byte[] thirdPart, out byte[] publicPart)
		{
			// seed, noiseSeed and key are replaced by the slices taken below; only hash is filled
			// in place by ReadBlock.
			byte[] expanded = new byte[128];
			byte[] noiseSeed = new byte[64];
			hash = new byte[64];
			seed = new byte[32];
			key = new byte[32];
			firstPart = new byte[ColumnCount() * Width()];
			secondPart = new byte[BlockCount() * Width()];
			thirdPart = new byte[BlockCount() * 416];
			RowBlockSet rows = new RowBlockSet(this);
			CipherBlockArray first = new CipherBlockArray(this, ColumnCount());
			CipherBlockArray second = new CipherBlockArray(this, BlockCount());
			CipherBlockArray product = new CipherBlockArray(this, BlockCount());
			CipherBlockArray low = new CipherBlockArray(this, BlockCount());
			SizedDigest digest = new SizedDigest(256);
			// Only the first 32 bytes of salt are absorbed, whatever its length.
			digest.lrl(salt, 0, 32);
			// Unless skipped, BlockCount and ColumnCount are appended as single bytes (4 and 4 for
			// level 2), so the same salt yields different material at different levels.
			if (!skipParameters)
			{
				digest.lrl((byte)BlockCount());
				digest.lrl((byte)ColumnCount());
			}
			// The 128 bytes are split by offset pairs 0–32, 32–96 and 96–128 into seed, noiseSeed
			// and key.
			digest.ReadBlock(expanded, 0, 128);
			seed = ArrayCopier.acrq(expanded, 0, 32);
			noiseSeed = ArrayCopier.acrq(expanded, 32, 96);
			key = ArrayCopier.acrq(expanded, 96, 128);
			rows.FillBlocks(seed);
			first.ReadSequence(noiseSeed, (ushort)0);
			// second starts its nonce at ColumnCount, after the nonces that first starts at 0, so
			// the two arrays are read from different sequence positions of the same noiseSeed.
			second.ReadSequence(noiseSeed, (ushort)ColumnCount());
			CipherBlockArray masked = new CipherBlockArray(this, ColumnCount());
			first.ApplyMask(masked);
			masked.Refresh();
			// The expanded rows are applied to the masked copy of first, and then second is
			// combined in; product and low both go through UpdateFrom before any of them is
			// written out.
			rows.CopyBlocks(product, masked);
			product.ClearAll();
			product.ProcessAll();
			product.Combine(second);
			product.ResetAll();
			product.UpdateFrom(low);
			// The public part is serialized first and then hashed after the seed into the 64-byte
			// hash output.
			publicPart = BlockCodec.SerializeBlocks(product, this);
			digest.lrl(seed, 0, seed.Length);
			digest.lrl(publicPart, 0, publicPart.Length);
			digest.ReadBlock(hash, 0, 64);
			BlockCodec.WriteBlockData(thirdPart, firstPart, secondPart, low, first, second, this);
		}
		/// <summary>
		/// Unpacks low, first and second from the three packed parts and repeats the derivation
		/// chain; it needs the same seed, because rows is expanded from it.
		/// </summary>
		internal byte[] ComputeProof(byte[] seed, byte[] firstPart, byte[] secondPart, byte[] thirdPart)
		{
			RowBlockSet rows = new RowBlockSet(this);
			CipherBlockArray product, masked;
			CipherBlockArray first = new CipherBlockArray(this, ColumnCount());
			CipherBlockArray second = new CipherBlockArray(this, BlockCount());
			product = new CipherBlockArray(this, BlockCount());
			CipherBlockArray low = new CipherBlockArray(this, BlockCount());
			BlockCodec.ReadBlockData(low, first, second, thirdPart, firstPart, secondPart, this);
			rows.FillBlocks(seed);
			masked = new CipherBlockArray(this, ColumnCount());
			first.ApplyMask(masked);
			masked.Refresh();
			rows.CopyBlocks(product, masked);
			product.ClearAll();
			product.ProcessAll();
			product.Combine(second);
			product.ResetAll();
			product.UpdateFrom(low);
			return BlockCodec.SerializeBlocks(product, this);
		}
		internal void UpdateHash(SizedDigest digest, byte[] prefix)
		{
			// Exactly 64 bytes of prefix are absorbed, so the prefix must hold at least 64 bytes.
			digest.lrl(prefix, 0, 64);
		}
		internal static SizedDigest CreateHashState()
		{
			return new SizedDigest(256);
		}
		internal void FillRandomAndProcess(SizedDigest digest, byte[] output, int outputOffset, byte[] seed, byte[] key, byte[] thirdPart, byte[] firstPart, byte[] secondPart, bool unbounded)
		{
			byte[] array = new byte[32];
			RandomSource3 source = Random();

			// With no random source the 32-byte array stays as allocated, so the output then
			// depends only on the other inputs.
			if (source != null)
				source.NextBytes(array);

			ProcessIterations(digest, output, outputOffset, seed, key, thirdPart, firstPart, secondPart, array, unbounded);
		}
		internal void ProcessIterations(SizedDigest digest, byte[] output, int outputOffset, byte[] seed, byte[] key, byte[] thirdPart, byte[] firstPart, byte[] secondPart, byte[] randomSeed, bool unbounded)
		{
			CipherBlockArray work, response, highBits, lowBits;
			CipherBlock challenge;
			byte[] digestValue = new byte[64];
			// The digest already holds the prefix and block; its 64-byte value is read once here,
			// and the same digest then absorbs key, randomSeed and that value to make noiseSeed.
			digest.ReadBlock(digestValue, 0, 64);
			CipherBlockArray first, mask, low, second;
			byte[] noiseSeed = new byte[64];
			RowBlockSet rows = new RowBlockSet(this);
			first = new CipherBlockArray(this, ColumnCount());
			mask = new CipherBlockArray(this, ColumnCount());
			response = new CipherBlockArray(this, ColumnCount());
			low = new CipherBlockArray(this, BlockCount());
			second = new CipherBlockArray(this, BlockCount());
			highBits = new CipherBlockArray(this, BlockCount());
			lowBits = new CipherBlockArray(this, BlockCount());
			work = new CipherBlockArray(this, BlockCount());
			challenge = new CipherBlock(this);
			BlockCodec.ReadBlockData(low, first, second, thirdPart, firstPart, secondPart, this);
			digest.lrl(key, 0, 32);
			digest.lrl(randomSeed, 0, 32);
			digest.lrl(digestValue, 0, 64);
			digest.ReadBlock(noiseSeed, 0, 64);
			rows.FillBlocks(seed);
			first.Refresh();
			second.Refresh();
			low.Refresh();
			ushort nonce = 0;
			int attempts = 0;
			// When unbounded is false, at most 1000 attempts run before the exception below; nonce
			// grows by one per attempt, so each try writes a different mask.
			while (unbounded || ++attempts <= 1000)
			{
				mask.WriteStrided(noiseSeed, nonce++);
				mask.ApplyMask(response);
				response.Refresh();
				rows.CopyBlocks(highBits, response);
				highBits.ClearAll();
				highBits.ProcessAll();
				highBits.ResetAll();
				highBits.MixWith(lowBits);
				// highBits is packed at the start of output and hashed after digestValue; for
				// level 2 that is 4 * 192 = 768 bytes. The first KeyLength bytes of the hash then
				// overwrite output and become the challenge.
				highBits.WriteTo(this, output, 0);
				digest.lrl(digestValue, 0, 64);
				digest.lrl(output, 0, BlockCount() * Stride());
				digest.ReadBlock(output, 0, KeyLength());
				challenge.atyq(output, 0, KeyLength());
				challenge.atyr();
				response.ApplyBlock(challenge, first);
				response.ProcessAll();
				response.Combine(mask);
				response.ClearAll();
				// A try is dropped if the response matches the bound MaxLength - ChunkSize, which
				// is 131072 - 78 = 130994 for level 2.
				if (response.ContainsMatch(MaxLength() - ChunkSize()))
					continue;

				work.ApplyBlock(challenge, second);
				work.ProcessAll();
				lowBits.ScaleBy(work);
				lowBits.ClearAll();
				// Second check, against MaxPayload - ChunkSize, which is 95232 - 78 = 95154 for
				// level 2.
				if (lowBits.ContainsMatch(MaxPayload() - ChunkSize()))
					continue;

				work.ApplyBlock(challenge, low);
				work.ProcessAll();
				work.ClearAll();
				if (work.ContainsMatch(MaxPayload()))
					continue;

				lowBits.Combine(work);
				lowBits.ResetAll();
				// The try is accepted when SumCombine yields at most Threshold (80 for level 2);
				// the headers are then written into output and the method returns.
				if (work.SumCombine(lowBits, highBits) <= Threshold())
				{
					BlockCodec.WriteBlockHeaders(output, response, work, this);
					return;
				}
			}
			throw new InvalidOperationException();
		}
		internal bool VerifyPassword(SizedDigest digest, byte[] output, int length, byte[] seed, byte[] publicPart)
		{
			// The length must equal VerifierSize exactly, for example 2420 for level 2; any other
			// length fails without decoding.
			if (length != VerifierSize())
				return false;
			CipherBlockArray product, publicBlocks;
			byte[] buffer;
			CipherBlockArray response;
			CipherBlock challenge;
			CipherBlockArray hints = new CipherBlockArray(this, BlockCount());
			response = new CipherBlockArray(this, ColumnCount());
			if (!BlockCodec.ReadBlockHeaders(response, hints, output, this))
				return false;
			// The same bound used when the output was generated is checked again, so a response
			// the loop would have rejected fails here too.
			if (response.ContainsMatch(MaxLength() - ChunkSize()))
				return false;
			// Room for the 64-byte digest value plus the packed blocks, or KeyLength if that is
			// larger: for level 2 this is 64 + 768 = 832.
			buffer = new byte[Math.Max(64 + BlockCount() * Stride(), KeyLength())];
			digest.ReadBytes(buffer, 0);
			challenge = new CipherBlock(this);
			RowBlockSet rows = new RowBlockSet(this);
			publicBlocks = new CipherBlockArray(this, BlockCount());
			product = new CipherBlockArray(this, BlockCount());
			BlockCodec.DeserializeBlocks(publicBlocks, publicPart, this);
			// The challenge is read from the first KeyLength bytes of output, where
			// ProcessIterations left its hash.
			challenge.atyq(output, 0, KeyLength());
			rows.FillBlocks(seed);
			response.Refresh();
			rows.CopyBlocks(product, response);
			challenge.atyr();
			publicBlocks.AdvanceAll();
			publicBlocks.Refresh();
			publicBlocks.ApplyBlock(challenge, publicBlocks);
			product.ScaleBy(publicBlocks);
			product.ClearAll();
			product.ProcessAll();
			product.ResetAll();
			// The product is transformed with the decoded hints and packed after the first 64
			// bytes of buffer. That region is hashed the same way as in generation, and the first
			// KeyLength bytes are compared with output.
			product.Transform(product, hints);
			product.WriteTo(this, buffer, 64);
			digest.lrl(buffer, 0, 64 + BlockCount() * Stride());
			digest.ReadBlock(buffer, 0, KeyLength());
			return ArrayCopier.acrp(KeyLength(), output, 0, buffer, 0);
		}
		internal SizedDigest CreateSeededHash(byte[] prefix, byte[] block, int blockOffset, int blockLength)
		{
			// Each call starts a new digest, absorbs the 64-byte prefix and then the given slice
			// of block; verification depends on this same order.
			SizedDigest digest = CreateHashState();
			UpdateHash(digest, prefix);
			digest.lrl(block, blockOffset, blockLength);
			return digest;
		}
		internal void ProcessWithSeed(byte[] output, int outputOffset, byte[] block, int blockOffset, int blockLength, byte[] seed, byte[] key, byte[] prefix, byte[] thirdPart, byte[] firstPart, byte[] secondPart, bool unbounded)
		{
			// Path for a random seed, taken from Random() inside FillRandomAndProcess.
			SizedDigest dg = this.CreateSeededHash(prefix, block, blockOffset, blockLength);
			this.FillRandomAndProcess(dg, output, outputOffset, seed, key, thirdPart, firstPart, secondPart, unbounded);
		}
		internal void ProcessWithSeedChecked(byte[] output, int outputOffset, byte[] block, int blockOffset, int blockLength, byte[] seed, byte[] key, byte[] prefix, byte[] thirdPart, byte[] firstPart, byte[] secondPart, byte[] randomSeed, bool unbounded)
		{
			// Same digest set-up, but the caller supplies randomSeed, so a repeated call with
			// equal inputs repeats the same sequence of tries.
			SizedDigest dg = this.CreateSeededHash(prefix, block, blockOffset, blockLength);
			this.ProcessIterations(dg, output, outputOffset, seed, key, thirdPart, firstPart, secondPart, randomSeed, unbounded);
		}
		internal bool VerifyWithSeed(byte[] output, int length, byte[] block, int blockOffset, int blockLength, byte[] seed, byte[] publicPart, byte[] prefix)
		{
			// Builds the digest exactly as the two Process methods do before checking output
			// against publicPart.
			SizedDigest dg = this.CreateSeededHash(prefix, block, blockOffset, blockLength);
			return this.VerifyPassword(dg, output, length, seed, publicPart);
		}
	}
}
