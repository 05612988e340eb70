/*
 * Carries a ByteBuffer9 together with a byte array stored through ArrayCopier.Clone; GetData
 * returns that stored array itself.
 */
namespace Aspose.Cells
{
	internal sealed class TokenBlob : CipherParameters
	{
		private readonly byte[] data;

		private readonly ByteBuffer9 source;

		public TokenBlob(ByteBuffer9 source, byte[] data)
		{
			this.source = source;
			this.data = ArrayCopier.Clone(data);
		}

		public ByteBuffer9 GetSource()
		{
			return source;
		}

		public byte[] GetData()
		{
			return data;
		}
	}
}
