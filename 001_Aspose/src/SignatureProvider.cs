/*
 * Signs by hashing input with MerkleTreeBuilder under the entry set by Configure(true, ...) and
 * verifies against the header set by Configure(false, ...); each Configure call clears the other
 * mode's field.
 */
using System;
using System.IO;

internal sealed class SignatureProvider : IBlockProcessor
{
	private CipherEntry signingEntry;
	private EncryptionHeader2 verifyingHeader;

	public SignatureProvider()
	{
	}

	public void Configure(bool forSigning, CipherParameters parameters)
	{
		if (forSigning)
		{
			// A chain or segment must hold exactly one entry, or ArgumentException is thrown; any
			// other parameters type is cast directly and throws InvalidCastException if it does
			// not match.
			CipherChain chain = (object)parameters as CipherChain;
			if (chain != null)
			{
				if (chain.GetBlockCount() != 1)
				{
					throw new ArgumentException(StringTable.xjd(-301613246));
				} else {
					this.signingEntry = chain.GetFirstEntry();
				}
			} else {
				this.signingEntry = (CipherEntry)(object)parameters;
			}
			this.verifyingHeader = null;
		} else {
			ChainSegment segment = (object)parameters as ChainSegment;
			if (segment != null)
			{
				if (segment.GetCount() != 1)
				{
					throw new ArgumentException(StringTable.xjd(-301613246));
				} else {
					this.verifyingHeader = segment.GetPayload();
				}
			} else {
				this.verifyingHeader = (EncryptionHeader2)(object)parameters;
			}
			this.signingEntry = null;
		}
	}

	public byte[] Process(byte[] input)
	{
		try {
			return MerkleTreeBuilder.ComputeTreeHash(this.signingEntry, input).Payload();
		} catch (IOException e) {
			throw new InvalidOperationException(StringTable.xjd(-301845343), e);
		}
	}

	public bool Verify(byte[] input, byte[] sig)
	{
		try {
			// Any exception while decoding the signature or checking the root is reported as
			// false.
			return MerkleTreeBuilder.VerifyTreeRoot(this.verifyingHeader, EncodedDataBlock.bcnx((object)sig), input);
		} catch (Exception) {
			return false;
		}
	}
}
