/*
 * Copies a seekable stream's whole content, from position 0 whatever its current position, into a
 * new MemoryStream rewound to 0. The input is left at its end unless keepInputPosition restores
 * it.
 */
using System.IO;

internal sealed class StreamCopier3
{
	internal static Stream CopyToMemory(Stream stream, bool keepInputPosition)
	{
		long position = stream.Position;
		stream.Position = 0L;
		Stream stream2 = new MemoryStream();
		byte[] array = new byte[4096];
		int count;
		while ((count = stream.Read(array, 0, array.Length)) > 0)
		{
			stream2.Write(array, 0, count);
		}
		if (keepInputPosition)
		{
			stream.Position = position;
		}
		stream2.Position = 0L;
		return stream2;
	}
}
