/*
 * Encodes a byte array by writing it through a TransformStream that CreateWriter builds over a
 * MemoryStream from the stored array and size, then returns the buffer's bytes; the finally block
 * disposes the buffer even when the write throws.
 */
using System.IO;
using Aspose.Diagram;

	/// <summary>
	/// Encodes bytes through a transform stream
	/// </summary>
	internal sealed class ByteEncoder
	{
		private readonly byte[] data;
		private readonly int size;

		internal ByteEncoder(byte[] e, int f)
		{
            this.data = e;
            this.size = f;
		}

		internal byte[] Encode(byte[] e)
		{
			MemoryStream f = new MemoryStream();
			try
			{
                TransformStream i = this.CreateWriter(f);
                i.Write(e, 0, e.Length);
				return f.ToArray();
			}
			finally
			{
				f.Dispose();
			}
		}

        internal TransformStream CreateWriter(Stream e)
		{
			return new TransformStream(e, this.data, 0, this.size);
		}
    }
