/*
 * Finds the last offset before an end position where any of several ASCII patterns occurs. It
 * reads backwards in 1 MiB chunks that overlap by the longest pattern's length, so matches
 * spanning a chunk boundary are caught. It also resolves a named entry to an item list.
 */
using System;
using System.IO;
using System.Text;

internal sealed class StreamPatternSearch
{
	private const int BufferSize = 1048576;

	private static int LastIndexOf(byte[] buffer, int count, byte[] pattern)
	{
		// Starts at the last position where the pattern fits, so the first full match is the
		// rightmost; a pattern longer than count returns -1.
		for (int start = count - pattern.Length; start >= 0; start--)
		{
			int matched = 0;
			while (matched < pattern.Length && buffer[start + matched] == pattern[matched])
				matched++;
			if (matched == pattern.Length)
				return start;
		}
		return -1;
	}

	internal static long FindLastPatternOffset(ITextReader reader, string[] patterns, long endPosition)
	{
		byte[][] patternBytes = new byte[patterns.Length][];
		int longestPattern = 0;
		for (int index = 0; index < patterns.Length; index++)
		{
			patternBytes[index] = Encoding.ASCII.GetBytes(patterns[index]);
			longestPattern = Math.Max(longestPattern, patternBytes[index].Length);
		}

		byte[] buffer = new byte[BufferSize];
		if (endPosition == -1L)
			endPosition = reader.GetLength();

		long chunkStart = Math.Max(0L, endPosition - buffer.Length);
		long chunkEnd = endPosition;
		reader.Seek(chunkStart, SeekOrigin.Begin);
		while (chunkEnd > 0L)
		{
			int toRead = BufferSize;
			if (chunkStart + toRead > chunkEnd)
				toRead = (int)(chunkEnd - chunkStart);
			chunkEnd = reader.GetPosition() + longestPattern;
			int bytesRead = reader.Read(buffer, 0, toRead);

			int found = -1;
			foreach (byte[] pattern in patternBytes)
			{
				int offset = LastIndexOf(buffer, bytesRead, pattern);
				if (offset > found)
					found = offset;
			}

			if (found != -1)
			{
				// Seeks back bytesRead - found bytes, landing on the chunk start plus found.
				reader.Seek(found - bytesRead, SeekOrigin.Current);
				return reader.GetPosition();
			}

			// Position equals bytesRead only when this chunk began at offset 0, so nothing earlier
			// remains.
			if (reader.GetPosition() == bytesRead)
				break;

			// Example: for a 3,000,000-byte stream, the first chunk starts at 1,951,424 and the
			// next at 902,848 plus longestPattern.
			chunkStart = reader.GetPosition() - bytesRead - buffer.Length + longestPattern;
			if (chunkStart < 0L)
				chunkStart = 0L;
			reader.Seek(chunkStart, SeekOrigin.Begin);
		}
		return -1L;
	}

	internal static IItemList3 FindEntry(INamedNodeCollection collection, string key)
	{
		if (collection != null && collection.Contains(key))
		{
			PdfObject entry = collection.Get(key);
			if (!entry.IsReference())
				return entry.AsItemList();
			return entry.GetReference().GetTarget().AsItemList();
		}
		return null;
	}
}
