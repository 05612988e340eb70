/*
 * Scans a byte array for marked blocks and yields each block body as a Chunk tagged with its kind,
 * one block per MoveNext call. The class is both the enumerable and the enumerator, because
 * GetEnumerator returns the same instance. The scan position is therefore shared by every caller,
 * and a second foreach resumes where the last one stopped unless Reset is called first. MoveNext
 * walks forward from position and skips comment lines. When it finds a start marker followed
 * directly by one of four keywords, it copies the bytes up to the matching end keyword into a new
 * Chunk, stores it in current and leaves position just past the end keyword.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class CMapEntryEnumerator : IEnumerable<Chunk>, IEnumerable, IEnumerator<Chunk>, IDisposable, IEnumerator
{
	/// <summary>
	/// Input bytes, held by reference and only read, never written, by MoveNext from position
	/// onward.
	/// </summary>
	private byte[] data;

	/// <summary>
	/// Index of the next byte to examine. Only MoveNext advances it and only Reset rewinds it.
	/// </summary>
	private int position;

	/// <summary>
	/// Last Chunk produced. It stays unchanged when MoveNext returns false.
	/// </summary>
	private Chunk current;

	public Chunk Current => current;

	object System.Collections.IEnumerator.Current => Current;

	/// <summary>
	/// A null array is accepted here, but the first MoveNext then throws when it reads data.Length.
	/// </summary>
	public CMapEntryEnumerator(byte[] data)
	{
		this.data = data;
		position = 0;
	}

	/// <summary>
	/// Returns this rather than a fresh enumerator, so two enumerations of one instance interleave
	/// over the same position.
	/// </summary>
	public IEnumerator<Chunk> GetEnumerator()
	{
		return this;
	}

	IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return this;
	}

	private void SetCurrent(Chunk chunk)
	{
		current = chunk;
	}

	/// <summary>
	/// Holds no resources, so a foreach that ends early leaves position where it stopped.
	/// </summary>
	public void Dispose()
	{
	}

	public bool MoveNext()
	{
		for (; position < data.Length; position++)
		{
			// Byte 37 opens a comment. The inner loop finds the next byte 10 or the array end, and
			// the loop's position++ then steps past it, so markers inside comments are never
			// matched.
			if (data[position] == 37)
			{
				int lineEnd;
				for (lineEnd = position + 1; lineEnd < data.Length && data[lineEnd] != 10; lineEnd++)
				{
				}
				position = lineEnd;
				continue;
			}
			// The five-byte start marker must be followed immediately by a keyword with no
			// separator, because position moves by exactly 5 before the keyword tests.
			if (position + 4 < data.Length && data[position] == 98 && data[position + 1] == 101 && data[position + 2] == 103 && data[position + 3] == 105 && data[position + 4] == 110)
			{
				position += 5;
				if (position + 6 < data.Length && data[position] == 98 && data[position + 1] == 102 && data[position + 2] == 114 && data[position + 3] == 97 && data[position + 4] == 110 && data[position + 5] == 103 && data[position + 6] == 101)
				{
					position += 7;
					// start is the first byte after the keyword, so a separator byte there becomes
					// part of the copied body.
					int start = position;
					while (position < data.Length)
					{
						// If no end keyword is found, position reaches data.Length and the
						// continue below ends the outer loop, so MoveNext returns false.
						if (position + 9 < data.Length && data[position] == 101 && data[position + 1] == 110 && data[position + 2] == 100 && data[position + 3] == 98 && data[position + 4] == 102 && data[position + 5] == 114 && data[position + 6] == 97 && data[position + 7] == 110 && data[position + 8] == 103 && data[position + 9] == 101)
						{
							// The body stops one byte before the end keyword. For example, start =
							// 20 with the end keyword at 30 gives end = 29 and length 9, copying
							// bytes 20 through 28. An end keyword right at start gives end = start
							// - 1 and an empty array.
							int end = position - 1;
							int length = Math.Max(0, end - start);
							Chunk chunk = new Chunk
							{
								Header = CMapEntryKind.PdfOperator
							};
							byte[] bytes = new byte[length];
							int index = 0;
							while (start < end)
							{
								bytes[index] = data[start];
								start++;
								index++;
							}
							// Skipping the whole end keyword lets the next MoveNext resume right
							// after this block.
							position += 10;
							chunk.Data = bytes;
							SetCurrent(chunk);
							return true;
						}
						position++;
					}
					continue;
				}
				// The other three keyword branches repeat the same copy steps with their own
				// keyword and end-keyword lengths. If no keyword follows the start marker, the
				// loop's position++ steps one more byte before scanning continues.
				if (position + 5 < data.Length && data[position] == 98 && data[position + 1] == 102 && data[position + 2] == 99 && data[position + 3] == 104 && data[position + 4] == 97 && data[position + 5] == 114)
				{
					position += 6;
					int start = position;
					while (position < data.Length)
					{
						if (position + 8 < data.Length && data[position] == 101 && data[position + 1] == 110 && data[position + 2] == 100 && data[position + 3] == 98 && data[position + 4] == 102 && data[position + 5] == 99 && data[position + 6] == 104 && data[position + 7] == 97 && data[position + 8] == 114)
						{
							int end = position - 1;
							int length = Math.Max(0, end - start);
							Chunk chunk = new Chunk();
							chunk.Header = CMapEntryKind.BuildInCharacter;
							byte[] bytes = new byte[length];
							int index = 0;
							while (start < end)
							{
								bytes[index] = data[start];
								start++;
								index++;
							}
							position += 9;
							chunk.Data = bytes;
							SetCurrent(chunk);
							return true;
						}
						position++;
					}
				}
				else if (position + 7 < data.Length && data[position] == 99 && data[position + 1] == 105 && data[position + 2] == 100 && data[position + 3] == 114 && data[position + 4] == 97 && data[position + 5] == 110 && data[position + 6] == 103 && data[position + 7] == 101)
				{
					position += 8;
					int start = position;
					while (position < data.Length)
					{
						if (position + 10 < data.Length && data[position] == 101 && data[position + 1] == 110 && data[position + 2] == 100 && data[position + 3] == 99 && data[position + 4] == 105 && data[position + 5] == 100 && data[position + 6] == 114 && data[position + 7] == 97 && data[position + 8] == 110 && data[position + 9] == 103 && data[position + 10] == 101)
						{
							int end = position - 1;
							int length = Math.Max(0, end - start);
							Chunk chunk = new Chunk();
							chunk.Header = CMapEntryKind.CidRange;
							byte[] bytes = new byte[length];
							int index = 0;
							while (start < end)
							{
								bytes[index] = data[start];
								start++;
								index++;
							}
							position += 11;
							chunk.Data = bytes;
							SetCurrent(chunk);
							return true;
						}
						position++;
					}
				}
				else if (position + 6 < data.Length && data[position] == 99 && data[position + 1] == 105 && data[position + 2] == 100 && data[position + 3] == 99 && data[position + 4] == 104 && data[position + 5] == 97 && data[position + 6] == 114)
				{
					position += 7;
					int start = position;
					while (position < data.Length)
					{
						if (position + 9 < data.Length && data[position] == 101 && data[position + 1] == 110 && data[position + 2] == 100 && data[position + 3] == 99 && data[position + 4] == 105 && data[position + 5] == 100 && data[position + 6] == 99 && data[position + 7] == 104 && data[position + 8] == 97 && data[position + 9] == 114)
						{
							int end = position - 1;
							int length = Math.Max(0, end - start);
							Chunk chunk = new Chunk();
							chunk.Header = CMapEntryKind.CidChar;
							byte[] bytes = new byte[length];
							int index = 0;
							while (start < end)
							{
								bytes[index] = data[start];
								start++;
								index++;
							}
							position += 10;
							chunk.Data = bytes;
							SetCurrent(chunk);
							return true;
						}
						position++;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Rewinds the scan only. current keeps the last Chunk until the next successful MoveNext.
	/// </summary>
	public void Reset()
	{
		position = 0;
	}
}
