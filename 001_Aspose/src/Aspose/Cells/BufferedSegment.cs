/*
 * Pairs an inner CipherParameters with a byte buffer and exposes both the inner object and the
 * buffer's length; CopyFrom passes the buffer and a source range to ArrayCopier.
 */
namespace Aspose.Cells
{
	internal sealed class BufferedSegment: CipherParameters
	{
		private readonly CipherParameters inner;
		private readonly byte[] buffer;
		
		
		public void CopyFrom(byte[] source, int offset, int count)
		{
			ArrayCopier.Copy<byte>(buffer, source, offset, count);
		}
		
		
		public CipherParameters GetInner()
		{
			return inner;
		}
		
		
		public int GetLength()
		{
			return buffer.Length;
		}
	}
}
