/*
 * Byte and path lookup helpers. SearchStream scans a stream backwards in 1 MiB windows for the
 * last occurrence of any of several ASCII patterns. ResolvePath fetches a named child and resolves
 * it.
 */
using System.IO;
using System.Text;

internal sealed class SearchHelpers
{
	private static int LastIndexOf(byte[] array, int end, byte[] pattern)
	{
		// Starts at the last position where the whole pattern fits and moves left, so the
		// rightmost match is found first. An empty pattern matches at end.
		for (int start = end - pattern.Length; start >= 0; start--)
		{
			bool matches = true;
			for (int i = 0; i < pattern.Length; i++)
			{
				if (array[start + i] != pattern[i])
				{
					matches = false;
					break;
				}
			}
			if (matches)
			{
				return start;
			}
		}
		return -1;
	}

	internal static long SearchStream(IStreamReader2 stream, string[] patterns, long end)
	{
		long offset;
		int patternIndex;
		byte[][] encodedPatterns = new byte[patterns.Length][];
		byte[] buffer;
		long limit;
		int bytesRead;
		int bestMatch;
		int k;
		int overlap;
		int maxPatternLength = 0;
		for (patternIndex = 0; patternIndex < patterns.Length; patternIndex++)
		{
			// Patterns are ASCII-encoded, and the longest one sets the overlap between windows.
			encodedPatterns[patternIndex] = Encoding.ASCII.GetBytes(patterns[patternIndex]);
			if (encodedPatterns[patternIndex].Length > maxPatternLength)
			{
				maxPatternLength = encodedPatterns[patternIndex].Length;
			}
		}
		int count;
		int match;
		int bufferSize = 1048576;
		buffer = new byte[bufferSize];
		if (end == -1)
		{
			end = stream.Length();
		}
		// For example, with end 3,000,000 the first window is 1,951,424..3,000,000.
		offset = end - (long)buffer.Length;
		if (offset < 0)
		{
			offset = 0L;
		}
		limit = end;
		stream.Seek(offset, SeekOrigin.Begin);
		while (limit > 0)
		{
			count = bufferSize;
			if (offset + count > limit)
			{
				count = (int)(limit - offset);
			}
			// Limit becomes the window start plus the overlap, so the next window ends the longest
			// pattern past where this one began.
			limit = stream.Position() + maxPatternLength;
			bytesRead = stream.ReadBuffer(buffer, 0, count);
			bestMatch = -1;
			// Keeps the rightmost match among all patterns in this window.
			for (k = 0; k < encodedPatterns.Length; k++)
			{
				match = LastIndexOf(buffer, bytesRead, encodedPatterns[k]);
				if (match != -1 && bestMatch < match)
				{
					bestMatch = match;
				}
			}
			if (bestMatch != -1)
			{
				// Moves back from the end of the read data to the match start, so the returned
				// position is its absolute offset in the stream.
				stream.Seek(-(bytesRead - bestMatch), SeekOrigin.Current);
				return stream.Position();
			}
			// The position equals the bytes read only when this window began at offset 0, so there
			// is no earlier data left.
			if (stream.Position() == bytesRead)
			{
				break;
			}
			// Steps back one full window and adds the overlap. With a longest pattern of 5 bytes,
			// the second window starts at 902,853 and ends at 1,951,429, sharing 5 bytes with the
			// first.
			offset = stream.Position();
			offset -= bytesRead;
			offset -= buffer.Length;
			overlap = maxPatternLength;
			offset += overlap;
			if (offset < 0)
			{
				offset = 0L;
			}
			stream.Seek(offset, SeekOrigin.Begin);
		}
		return -1L;
	}

	internal static IMutableNodeList ResolvePath(INamedValueMap container, string name)
	{
		// A null container or a missing name gives null.
		if (container != null && container.ContainsKey(name))
		{
			IStreamObject item = container.GetChild(name);
			if (!item.HasWav())
			{
				return item.GetSdl();
			}
			// An item that HasWav reports true for is resolved first, and its result supplies
			// GetSdl.
			return item.GetWav().Resolve().GetSdl();
		}
		return null;
	}
}
