/*
 * Abstract, COM-visible reader that returns a byte array for a ProductItem and an integer
 * argument.
 */
using System.Runtime.InteropServices;

namespace DraneZo
{
	[ComVisible(true)]
	[Priority(PriorityLevel.High)]
	internal abstract class ChunkReader2
	{
		public abstract byte[] ReadChunk(ProductItem p0, int p1);
	}
}
