/*
 * Adapts a SecretBoxCipher to IBlockTransform, handling one fixed-size input block per call.
 * Configure normalizes the parameters, keeps the CipherInput, and resolves the cipher through the
 * algorithm's owner, which has to be the very object that owns the constructor's LookupKey.
 * Process checks both buffer ranges and sizes, then passes the key bytes and buffers to the
 * cipher's OpenRecord. Configure has to run before Mode or Process, because both use the cipher it
 * sets.
 */
using System;
namespace Aspose.Cells
{
	internal sealed class CipherTransform : IBlockTransform
	{
        private readonly LookupKey lookupKey;
		private CipherInput input;
		private SecretBoxCipher cipher;

        public CipherTransform(LookupKey a)
		{
			lookupKey = a;
		}
		public void Configure(CipherParameters p) 
		{
            p = KeyConverter2.Normalize(p);
            CipherInput key = (CipherInput)(p as CipherInput);
            if (key == null)
            {
                throw new ArgumentException(StringTable.Get(-301807150));
            }
            this.input = key;
            this.cipher = this.ResolveCipher(input.GetAlgorithm());
		}
		public int Mode()
        {
            // The input block size equals the cipher's payload size, and Process rejects any other
            // length.
            return cipher.GetPayloadSize();
		}
		public int Rounds()
		{
            // Fixed output size: Process requires its destination size argument to be exactly 32.
            return 32;
		}
		public void Process(byte[] plainText, int plainTextOffset, int plainTextLength, byte[] destinationBuffer, int destinationOffset, int destinationBufferSize) 
		{
            ArrayCopier.CheckRange(plainText, plainTextOffset, plainTextLength);
            ArrayCopier.CheckRange(destinationBuffer, destinationOffset, destinationBufferSize);
			if (this.Mode() != plainTextLength)
			{
				throw new ArgumentException(StringTable.Get(-301807336));
			}
            if (this.Rounds() != destinationBufferSize)
			{
				throw new ArgumentException(StringTable.Get(-301807349));
			}
            this.cipher.OpenRecord(this.input.GetKeyBytes(), plainText, plainTextOffset, destinationBuffer, destinationOffset);
		}

        private SecretBoxCipher ResolveCipher(LookupKey symmetricCipherAlgorithm)
        {
            DetailLevel manager = symmetricCipherAlgorithm.Owner();
            // Compares references, so an equal but distinct owner is still rejected.
            if ((object)manager != (object)this.lookupKey.Owner())
            {
                throw new ArgumentException(StringTable.Get(-301807354), StringTable.Get(-301807270));
            }
            return manager.GetMetricState();
        }
	}
}
