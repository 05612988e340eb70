/*
 * Copies a source stream to a destination in chunks of bufferSize bytes. Seekable sources are
 * flushed and rewound first, so copying starts at position zero.
 */
using System.IO;

internal static class StreamCopier2
{
	public static void CopyStream(Stream source, Stream destination, int bufferSize)
	{
		if (source.CanSeek)
		{
			source.Flush();
			source.Position = 0L;
		}
		byte[] buffer = new byte[bufferSize];
		while (true)
		{
			int read = source.Read(buffer, 0, buffer.Length);
			if (read <= 0)
			{
				break;
			}
			destination.Write(buffer, 0, read);
		}
	}
}
