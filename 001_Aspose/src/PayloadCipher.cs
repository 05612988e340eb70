/*
 * Signs messages and checks signatures; Configure picks the mode. Process derives a digest with
 * tree and leaf indexes from the message and signs that digest into record bodies. It then
 * rebuilds a root from those bodies and appends a tree signature over the root. Verify splits a
 * signature into header, bodies and groups, then repeats the same derivation using public values
 * only.
 */
using System;
using Aspose.Cells;

internal sealed class PayloadCipher : IBlockProcessor
{
	private EncryptionKeySet keySet;

	private PublicPoint publicPoint;

	private RandomSource3 random;

	public PayloadCipher()
	{
	}

	/// <summary>
	/// Process needs an earlier call with forSigning true, and Verify needs one with false, because
	/// each mode sets the other mode's fields to null.
	/// </summary>
	public void Configure(bool forSigning, CipherParameters parameters)
	{
		if (forSigning)
		{
			publicPoint = null;
			CipherAlgorithm cipherAlgorithm = parameters as CipherAlgorithm;
			if (cipherAlgorithm != null)
			{
				keySet = (EncryptionKeySet)cipherAlgorithm.GetKey();
				random = cipherAlgorithm.GetRandom();
			}
			else
			{
				// A bare key set leaves random null, so Process copies its randomness from the
				// public seed instead of drawing random bytes.
				keySet = (EncryptionKeySet)parameters;
				random = null;
			}
		}
		else
		{
			publicPoint = (PublicPoint)parameters;
			keySet = null;
			random = null;
		}
	}

	public byte[] Process(byte[] message)
	{
		BlockCipherParams cipherParams = keySet.GetOptions().CreateParams();
		cipherParams.Initialize(keySet.GetSecondary().Seed);
		byte[] randomness = new byte[cipherParams.seedSize];
		if (random != null)
		{
			random.NextBytes(randomness);
		}
		else
		{
			Array.Copy(keySet.publicPart.Seed, 0, randomness, 0, randomness.Length);
		}
		byte[] signature = new byte[cipherParams.workSize];
		cipherParams.ProcessStream(keySet.primaryKey.SaltBytes, randomness, message, 0, message.Length, signature, 0);
		// Bodies and the tree signature are written after the first seedSize bytes, past what
		// ProcessStream put at offset 0.
		int offset = cipherParams.seedSize;
		ChunkInfo chunk = cipherParams.ProcessBlocks(signature, 0, keySet.publicPart.Seed, keySet.publicPart.Root, message, 0, message.Length);
		byte[] digest = chunk.Bytes;
		ulong treeIndex = chunk.TreeIndex;
		uint leafIndex = chunk.LeafIndex;
		FixedRecordBuffer address = new FixedRecordBuffer();
		address.SetUIntAt16AndClear(3u);
		address.SetULongAt8(treeIndex);
		address.SetUIntAt20(leafIndex);
		RecordBody[] bodies = TreeHelper.Compute(cipherParams, digest, keySet.primaryKey.KeyBytes, keySet.publicPart.Seed, address, true);
		address = new FixedRecordBuffer();
		address.SetUIntAt16AndClear(3u);
		address.SetULongAt8(treeIndex);
		address.SetUIntAt20(leafIndex);
		byte[] root = TreeHelper.Compute(cipherParams, bodies, digest, keySet.publicPart.Seed, address, true);
		FixedRecordBuffer treeAddress = new FixedRecordBuffer();
		treeAddress.SetUIntAt16AndClear(2u);
		MerkleTreeBuilder2 builder = new MerkleTreeBuilder2(cipherParams, keySet.GetPrimary().KeyBytes, keySet.GetSecondary().Seed);
		for (int i = 0; i < bodies.Length; i++)
		{
			// The bodies fill the buffer first, and SignInto continues from the offset they leave.
			bodies[i].WriteTo(signature, ref offset);
		}
		builder.SignInto(root, treeIndex, leafIndex, signature, ref offset);
		return signature;
	}

	public bool Verify(byte[] message, byte[] signature)
	{
		BlockCipherParams cipherParams = publicPoint.GetOptions().CreateParams();
		// A signature of the wrong length is rejected before any parsing.
		if (cipherParams.workSize != signature.Length)
		{
			return false;
		}
		cipherParams.Initialize(publicPoint.GetPoint().Seed);
		FixedRecordBuffer address = new FixedRecordBuffer();
		PackedTableReader reader = new PackedTableReader(cipherParams, signature);
		byte[] header = reader.GetHeader();
		RecordBody[] bodies = reader.GetBlocks();
		ulong treeIndex;
		uint leafIndex;
		ByteSegments[] groups = reader.GetGroups();
		// Mirrors the digest step of Process. The header read from the signature and the public
		// point's X and Y bytes take the place of the seed and root.
		ChunkInfo chunk = cipherParams.ProcessBlocks(header, 0, publicPoint.GetXBytes(), publicPoint.GetYBytes(), message, 0, message.Length);
		byte[] digest = chunk.Bytes;
		treeIndex = chunk.TreeIndex;
		leafIndex = chunk.LeafIndex;
		address.SetUIntAt16AndClear(3u);
		address.SetUIntAt0(0u);
		address.SetULongAt8(treeIndex);
		address.SetUIntAt20(leafIndex);
		byte[] root = TreeHelper.Compute(cipherParams, bodies, digest, publicPoint.GetXBytes(), address, true);
		address.SetUIntAt16AndClear(2u);
		address.SetUIntAt0(0u);
		address.SetULongAt8(treeIndex);
		address.SetUIntAt20(leafIndex);
		MerkleTreeBuilder2 builder = new MerkleTreeBuilder2(cipherParams, null, publicPoint.GetXBytes());
		return builder.VerifySignature(root, groups, publicPoint.GetXBytes(), treeIndex, leafIndex, publicPoint.GetYBytes());
	}
}
