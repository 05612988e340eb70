/*
 * Reads a PDF file through a sliding window: the inherited buffer fdmf holds the bytes from offset
 * fdmh up to fdmi, fdmj is the total length, and LoadChunk refills the window whenever a lookup
 * falls outside it. Forward, backward and object-boundary searches run the inherited helpers
 * (fdmm, fdmn, fdmv, fdmx) on the current window and move it chunk by chunk until they match or
 * reach an end of the file, returning absolute offsets or -1. Any call may replace the window, so
 * indices into fdmf hold only until the next load, while returned offsets stay valid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class ChunkedPdfReader : ReaderBase, IDisposable
{
	private BinaryReader reader;

	private int chunkSize;

	/// <summary>
	/// File offset below which loaded bytes are overwritten with '_' by LoadChunk; zero turns
	/// masking off.
	/// </summary>
	private long maskedEnd;

	/// <summary>
	/// Loads the first chunk at once, so fdmf, fdmh and fdmi are valid before any other call.
	/// </summary>
	public ChunkedPdfReader(FileStream stream, int chunkSize, Dictionary<ObjectReference, ValueSlot<long>> offsets, long maskedEnd) : base(offsets)
	{
		reader = new BinaryReader(stream);
		this.chunkSize = chunkSize;
		fdmj = stream.Length;
		this.maskedEnd = maskedEnd;
		LoadChunk(0L, this.chunkSize);
	}

	/// <summary>
	/// The whole array is a single window covering offsets 0 to its length, with no masking; reader
	/// stays null, so nothing here can reload or read past the array.
	/// </summary>
	public ChunkedPdfReader(byte[] data, Dictionary<ObjectReference, ValueSlot<long>> offsets) : base(data, offsets)
	{
		reader = null;
		chunkSize = data.Length;
		fdmh = 0L;
		fdmi = data.Length;
		fdmj = data.Length;
		maskedEnd = 0L;
	}

	[IndexerName("_1")]
	public byte this[int index]
	{
		get
		{
			throw new Exception(StringTable3.fnyf(-1480186957));
		}
	}

	/// <summary>
	/// Moves the window to start at the requested position whenever it falls outside [fdmh, fdmi),
	/// then indexes relative to fdmh.
	/// </summary>
	[IndexerName("_1")]
	public byte this[long position]
	{
		get
		{
			if (position < fdmh || position >= fdmi)
			{
				LoadChunk(position, chunkSize);
			}

			return fdmf[(int)(position - fdmh)];
		}
	}

	public long FindInRange(long start, long end, SearchMode mode)
	{
		// Clamping to the file length keeps the loop from waiting for a chunk that can never be
		// loaded.
		if (end > fdmj)
		{
			end = fdmj;
		}

		// start equal to fdmi counts as inside, and then from lands one past the buffer.
		if (start < fdmh || start > fdmi)
		{
			LoadChunk(start, chunkSize);
		}

		while (true)
		{
			int from = (int)(start - fdmh);
			int to = (int)(end - fdmh);
			// The window can end before end, so each pass searches only the part that is loaded.
			if (to >= fdmf.Length)
			{
				to = fdmf.Length;
			}

			int found = fdmm(from, to, mode);
			if (found != -1)
			{
				return found + fdmh;
			}

			if (fdmi >= end)
			{
				break;
			}

			LoadNextChunk();
			// After a reload the search resumes at the new window's first byte; a match that
			// straddles two chunks is not seen.
			start = fdmh;
		}

		return -1L;
	}

	public long FindToEnd(long start, SearchMode mode)
	{
		return FindInRange(start, fdmj, mode);
	}

	private void LoadChunk(long start, int size)
	{
		// Sizes above chunkSize are cut down to it; smaller sizes are honoured, as
		// LoadPreviousChunk relies on.
		if (size > chunkSize)
		{
			size = chunkSize;
		}

		reader.BaseStream.Seek(start, SeekOrigin.Begin);
		// A chunk that would reach past the file end is trimmed to the remaining bytes and not
		// extended.
		if (start + size > fdmj)
		{
			fdmf = reader.ReadBytes((int)(fdmj - start));
		}
		else
		{
			// Otherwise the chunk is extended byte by byte up to the next line feed, so it ends on
			// a line boundary; the line feed is consumed but not kept, and windows can therefore
			// be longer than chunkSize.
			List<byte> list = new List<byte>(reader.ReadBytes(size));
			while (reader.BaseStream.Position < fdmj)
			{
				byte b = reader.ReadByte();
				if (b == 10)
				{
					break;
				}

				list.Add(b);
			}

			fdmf = list.ToArray();
		}

		fdmh = start;
		// fdmi is one past the last loaded byte, so the window covers [fdmh, fdmi).
		fdmi = start + fdmf.Length;
		fdmg = fdmf.Length;
		if (fdmh >= maskedEnd)
		{
			return;
		}

		// Masking runs from window index maskedEnd - fdmh down to 0; for example fdmh = 0 and
		// maskedEnd = 10 give index 10, so bytes 0 through 10 (eleven bytes) become '_'.
		int index = (int)Math.Min(maskedEnd - fdmh, fdmf.Length - 1L);
		while (index > -1)
		{
			fdmf[index] = 95;
			index--;
		}
	}

	private void LoadNextChunk()
	{
		LoadChunk(fdmi, chunkSize);
	}

	private void LoadPreviousChunk()
	{
		// Steps back one chunk; near the start the size shrinks to fdmh, so with fdmh = 300 and
		// chunkSize = 1000 it loads 300 bytes from offset 0.
		long start = fdmh - chunkSize;
		if (start < 0L)
		{
			LoadChunk(0L, (int)(chunkSize + start));
		}
		else
		{
			LoadChunk(start, chunkSize);
		}
	}

	public long FindLast(SearchMode mode)
	{
		return FindBackward(fdmj, mode);
	}

	public long FindBackward(long position, SearchMode mode)
	{
		if (position > fdmi || position < fdmh)
		{
			// Loads the chunk that ends at position, or the first position bytes when position is
			// smaller than chunkSize.
			LoadChunk((position - chunkSize < 0) ? 0 : (position - chunkSize), (position - chunkSize < 0) ? (int)position : chunkSize);
		}

		while (true)
		{
			int found = fdmn(mode);
			if (found != -1)
			{
				return found + fdmh;
			}

			// The window at offset 0 is the last one checked, after which the search gives up.
			if (fdmh == 0)
			{
				return -1L;
			}

			LoadPreviousChunk();
		}
	}

	public long FindReference(long position, out ObjectReference reference)
	{
		// Unlike the indexer, a position equal to fdmi counts as inside and does not reload.
		if (position < fdmh || position > fdmi)
		{
			LoadChunk(position, chunkSize);
		}

		int index = (int)(position - fdmh);
		while (true)
		{
			int found = fdmv(index, out reference);
			if (found != -1)
			{
				return found + fdmh;
			}

			// Stops once the loaded window reaches the file end; otherwise continues from the
			// start of the next chunk.
			if (fdmi >= fdmj)
			{
				break;
			}

			LoadNextChunk();
			index = 0;
		}

		return -1L;
	}

	public long FindObjectEnd(long position)
	{
		if (position < fdmh || position > fdmi)
		{
			LoadChunk(position, chunkSize);
		}

		// fdmx works only on the current window; running past it throws IndexOutOfRangeException,
		// which is swallowed so the slower chunk-aware ScanObjectEnd can take over, as it also
		// does when fdmx returns -1.
		try
		{
			int index = (int)(position - fdmh);
			int found = fdmx(index);
			if (found != -1)
			{
				return found + fdmh;
			}
		}
		catch (IndexOutOfRangeException)
		{
		}

		return ScanObjectEnd(position);
	}

	/// <summary>
	/// Reads the two leading numbers of an object header, such as "12 0" from "12 0 obj"; bytes
	/// where grvw holds are treated as decimal digits, accumulated as byte minus '0'. It scans only
	/// within the current window and returns the offset just after the second number.
	/// </summary>
	public long ParseObjectHeader(long position, out ObjectReference reference)
	{
		if (position < fdmh || position > fdmi)
		{
			LoadChunk(position, chunkSize);
		}

		int index = (int)(position - fdmh);
		while (!CharClass.grvw(fdmf[index]))
		{
			index = checked(index + 1);
		}

		int number = 0;
		while (CharClass.grvw(fdmf[index]))
		{
			number *= 10;
			number += fdmf[index] - 48;
			index = checked(index + 1);
		}

		while (!CharClass.grvw(fdmf[index]))
		{
			index = checked(index + 1);
		}

		int generation = 0;
		while (CharClass.grvw(fdmf[index]))
		{
			generation *= 10;
			generation += fdmf[index] - 48;
			index = checked(index + 1);
		}

		reference = new ObjectReference(number, generation);
		return index + fdmh;
	}

	/// <summary>
	/// Finds where an object ends by reading its dictionary for /Filter and /Length, skipping a
	/// stream body by that length, then scanning for "endobj"; parenthesized strings are stepped
	/// over so an "endobj" inside them is not matched.
	/// </summary>
	private long FindFilteredObjectEnd(long position)
	{
		int index = (int)(position - fdmh);
		while (CharClass.grvu(fdmf[index]))
		{
			int next = index + 1;
			if (next == fdmf.Length)
			{
				LoadNextChunk();
				index = 0;
			}
			else
			{
				index = checked(index + 1);
			}
		}

		string filter = string.Empty;
		int length = 0;
		// Only an object starting with "<<" has its dictionary walked; depth counts nested "<<"
		// and ">>" pairs.
		if (fdmf[index] == 60 && fdmf[index + 1] == 60)
		{
			int depth = 1;
			index += 2;
			while ((long)index < fdmj)
			{
				if (index == fdmf.Length)
				{
					LoadNextChunk();
					index = 0;
				}

				if (fdmf[index] == 60 && fdmf[index + 1] == 60)
				{
					depth++;
					index = checked(index + 1);
				}
				else if (fdmf[index] == 62 && fdmf[index + 1] == 62)
				{
					depth--;
					if (depth == 0)
					{
						index += 2;
						break;
					}

					index = checked(index + 1);
				}
				else if (fdmf[index] == 47)
				{
					// Matches "/Filter" with an optional "[" and keeps the following name as read
					// by fdmu.
					if (fdmf[index + 1] == 70 && fdmf[index + 2] == 105 && fdmf[index + 3] == 108 && fdmf[index + 4] == 116 && fdmf[index + 5] == 101 && fdmf[index + 6] == 114)
					{
						index += 7;
						if (fdmf[index] == 91)
						{
							index++;
						}

						filter = fdmu(index);
					}
					else if (fdmf[index + 1] == 76 && fdmf[index + 2] == 101 && fdmf[index + 3] == 110 && fdmf[index + 4] == 103 && fdmf[index + 5] == 116 && fdmf[index + 6] == 104 && CharClass.grvv(fdmf[index + 7]))
					{
						index = checked(index + 7);
						ObjectReference reference;
						// A /Length given as a reference is looked up in fdmk and read through
						// fdna, with 0 when that fails; a direct value is parsed with
						// Convert.ToInt32, which throws on non-numeric text.
						if (fdmw(index, out reference, out var _))
						{
							if (fdmk.ContainsKey(reference) && !fdna(fdmk[reference], out length))
							{
								length = 0;
							}
						}
						else
						{
							length = Convert.ToInt32(fdmu(index));
						}
					}
				}

				index++;
			}
		}

		// Decides whether a stream body follows: a known length, or a filter name longer than two
		// characters whose second character is not 'S'.
		if (length > 0 || (!string.IsNullOrEmpty(filter) && filter.Length > 2 && filter[1] != 'S'))
		{
			long streamStart = FindToEnd(index + fdmh, SearchMode.Stream);
			// Jumps the window past the stream body, from the "stream" keyword offset plus length,
			// before looking for "endobj".
			LoadChunk(streamStart + length, chunkSize);
			index = 0;
			while (true)
			{
				if (index == fdmf.Length)
				{
					if (fdmi >= fdmj)
					{
						break;
					}

					LoadNextChunk();
					index = 0;
				}

				if (fdmf[index] == 101 && fdmf[index + 1] == 110 && fdmf[index + 2] == 100 && fdmf[index + 3] == 111 && fdmf[index + 4] == 98 && fdmf[index + 5] == 106)
				{
					return index + fdmh;
				}

				index++;
			}
		}
		else
		{
			while (true)
			{
				if (index == fdmf.Length)
				{
					if (fdmi >= fdmj)
					{
						break;
					}

					LoadNextChunk();
					index = 0;
				}

				if (fdmf[index] == 101 && fdmf[index + 1] == 110 && fdmf[index + 2] == 100 && fdmf[index + 3] == 111 && fdmf[index + 4] == 98 && fdmf[index + 5] == 106)
				{
					return index + fdmh;
				}

				// An opening parenthesis not preceded by a backslash starts a string; nesting
				// counts unescaped '(' and ')' until it returns to zero.
				if (fdmf[index] == 40 && fdmf[index - 1] != 92)
				{
					int nesting = 1;
					index++;
					while (true)
					{
						if (index == fdmf.Length)
						{
							if (fdmi >= fdmj)
							{
								return -1L;
							}

							LoadNextChunk();
							index = 0;
						}

						if (fdmf[index] == 40 && fdmf[index - 1] != 92)
						{
							nesting++;
						}
						else if (fdmf[index] == 41 && fdmf[index - 1] != 92)
						{
							nesting--;
							if (nesting == 0)
							{
								break;
							}
						}

						index++;
					}
				}
				index++;
			}
		}

		return -1L;
	}

	/// <summary>
	/// Chunk-aware fallback used by FindObjectEnd; returns the offset of "endobj", or -1 when the
	/// file end is reached first.
	/// </summary>
	private long ScanObjectEnd(long position)
	{
		int index = (int)(position - fdmh);
		while (CharClass.grvu(fdmf[index]))
		{
			int next = index + 1;
			if (next == fdmf.Length)
			{
				LoadNextChunk();
				index = 0;
			}
			else
			{
				index = checked(index + 1);
			}
		}

		int length = 0;
		if (fdmf[index] == 60 && fdmf[index + 1] == 60)
		{
			int depth = 1;
			index += 2;
			while ((long)index < fdmj)
			{
				// Reloading while within 20 bytes of the window end keeps the up-to-eight-byte
				// lookahead below inside the buffer.
				if (index >= fdmf.Length - 20)
				{
					LoadChunk(index + fdmh, chunkSize);
					index = 0;
				}

				if (fdmf[index] == 60 && fdmf[index + 1] == 60)
				{
					depth++;
					index = checked(index + 1);
				}
				else if (fdmf[index] == 62 && fdmf[index + 1] == 62)
				{
					depth--;
					if (depth == 0)
					{
						index += 2;
						break;
					}

					index = checked(index + 1);
				}
				else if (fdmf[index] == 47 && fdmf[index + 1] == 76 && fdmf[index + 2] == 101 && fdmf[index + 3] == 110 && fdmf[index + 4] == 103 && fdmf[index + 5] == 116 && fdmf[index + 6] == 104 && CharClass.grvv(fdmf[index + 7]))
				{
					index = checked(index + 7);
					ObjectReference reference;
					if (fdmw(index, out reference, out var _))
					{
						if (fdmk.ContainsKey(reference) && !fdna(fdmk[reference], out length))
						{
							length = 0;
						}
					}
					else
					{
						length = Convert.ToInt32(fdmu(index));
					}
				}

				index++;
			}
		}
		while (CharClass.grvu(fdmf[index]))
		{
			if ((index = index + 1) == fdmf.Length)
			{
				LoadNextChunk();
				index = 0;
			}
		}

		// If "stream" follows the dictionary, the body is skipped by /Length when known, then
		// "endstream" is searched for before "endobj".
		if (fdmf[index] == 115 && fdmf[index + 1] == 116 && fdmf[index + 2] == 114 && fdmf[index + 3] == 101 && fdmf[index + 4] == 97 && fdmf[index + 5] == 109)
		{
			index += 6;
			if (length > 0L)
			{
				long streamStart = index + fdmh;
				LoadChunk(streamStart + length, chunkSize);
				index = 0;
			}

			while (true)
			{
				// Stops with -1 once the final window leaves fewer than nine bytes to compare, the
				// length of "endstream".
				if (index >= fdmf.Length - 9)
				{
					if (fdmi >= fdmj)
					{
						return -1L;
					}

					LoadChunk(index + fdmh, chunkSize);
					index = 0;
				}

				if (fdmf[index] == 101 && fdmf[index + 1] == 110 && fdmf[index + 2] == 100 && fdmf[index + 3] == 115 && fdmf[index + 4] == 116 && fdmf[index + 5] == 114 && fdmf[index + 6] == 101 && fdmf[index + 7] == 97 && fdmf[index + 8] == 109)
				{
					index += 9;
					break;
				}
				index++;
			}
		}

		while (true)
		{
			if (index >= fdmf.Length - 6)
			{
				if (fdmi >= fdmj)
				{
					return -1L;
				}

				LoadChunk(index + fdmh, chunkSize);
				index = 0;
			}

			if (fdmf[index] == 101 && fdmf[index + 1] == 110 && fdmf[index + 2] == 100 && fdmf[index + 3] == 111 && fdmf[index + 4] == 98 && fdmf[index + 5] == 106)
			{
				break;
			}

			index = checked(index + 1);
		}

		return index + fdmh;
	}

	/// <summary>
	/// Copies from the window when the range lies inside it; otherwise reads straight from the
	/// file, which moves the stream position but not the window, and does not apply the '_'
	/// masking.
	/// </summary>
	public byte[] GetBytes(long start, long end)
	{
		byte[] result;
		// For example, with fdmh = 1000 and fdmi = 5000, the range 1200..1250 yields offset 200
		// and count 50.
		if (start >= fdmh && start < fdmi && end <= fdmi)
		{
			int offset = (int)(start - fdmh);
			int count = (int)(end - fdmh) - offset;
			result = new byte[count];
			int source = offset;
			for (int i = 0; i < count; i++)
			{
				result[i] = fdmf[source];
				source++;
			}
		}
		else
		{
			int count = (int)(end - start);
			reader.BaseStream.Seek(start, SeekOrigin.Begin);
			result = reader.ReadBytes(count);
		}
		return result;
	}

	/// <summary>
	/// Same window-or-file choice as GetBytes, with the bytes decoded as ASCII.
	/// </summary>
	public string GetAsciiText(long start, long end)
	{
		int count = (int)(end - start);
		byte[] bytes;
		if (start < fdmh || start >= fdmi || end > fdmi)
		{
			reader.BaseStream.Seek(start, SeekOrigin.Begin);
			bytes = reader.ReadBytes(count);
		}
		else
		{
			int offset = (int)(start - fdmh);
			bytes = new byte[count];
			int source = offset;
			for (int i = 0; i < count; i++)
			{
				bytes[i] = fdmf[source];
				source++;
			}
		}

		return Encoding.ASCII.GetString(bytes);
	}

	/// <summary>
	/// Advances to the first byte for which grvv holds, within the current window only.
	/// </summary>
	public void AlignToToken(ref long position)
	{
		int index = (int)(position - fdmh);
		while (!CharClass.grvv(fdmf[index]))
		{
			index = checked(index + 1);
		}

		position = fdmh + index;
	}

	/// <summary>
	/// Parses an indirect reference of the form "12 0 R". On any mismatch it returns false with
	/// ObjectReference.dtac, and endPosition marks how far parsing got, so the caller can resume
	/// from there.
	/// </summary>
	public bool TryParseReference(long position, out ObjectReference reference, out long endPosition)
	{
		int index = (int)(position - fdmh);
		int startIndex = index;
		while (!CharClass.grvw(fdmf[index]))
		{
			index++;
		}

		int number = 0;
		while (CharClass.grvw(fdmf[index]))
		{
			number *= 10;
			number += fdmf[index] - 48;
			index++;
		}

		while (CharClass.grvu(fdmf[index]))
		{
			index++;
		}

		if (!CharClass.grvw(fdmf[index]))
		{
			reference = ObjectReference.dtac;
			endPosition = position + (index - startIndex);
			return false;
		}

		int generation = 0;
		while (CharClass.grvw(fdmf[index]))
		{
			generation *= 10;
			generation += fdmf[index] - 48;
			index++;
		}

		while (CharClass.grvu(fdmf[index]))
		{
			index++;
		}

		// After the two numbers and any grvu bytes, only an 'R' makes this a reference.
		if (fdmf[index] != 82)
		{
			reference = ObjectReference.dtac;
			endPosition = position + (index - startIndex);
			return false;
		}

		reference = new ObjectReference(number, generation);
		endPosition = position + (index - startIndex);
		return true;
	}

	public void SkipWhitespace(ref long position)
	{
		int index = (int)(position - fdmh);
		while (CharClass.grvu(fdmf[index]))
		{
			index = checked(index + 1);
		}

		position = index + fdmh;
	}

	/// <summary>
	/// Returns false when either array is null or the lengths differ, and true for two empty
	/// arrays; after the first-byte check the loop compares the rest from index 1.
	/// </summary>
	public static bool BytesEqual(byte[] first, byte[] second)
	{
		if (first == null || second == null || first.Length != second.Length)
		{
			return false;
		}

		if (first.Length == 0)
		{
			return true;
		}

		if (first[0] == second[0])
		{
			for (int i = 1; i < first.Length; i++)
			{
				if (first[i] != second[i])
				{
					return false;
				}
			}

			return true;
		}

		return false;
	}

	/// <summary>
	/// Only the file-backed instance owns a stream; disposing it ends all further chunk loads.
	/// </summary>
	public void Dispose()
	{
		if (reader != null)
		{
			reader.BaseStream.Dispose();
		}
	}
}
