using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// This class is used to read byte data and chop it up into an array of objects
/// that are defined by <see cref="PendingWrite"/>.
/// </summary>
internal sealed class ChunkEnumerator : System.Collections.Generic.IEnumerable<PendingWrite>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<PendingWrite>, System.Collections.IEnumerator
{
	/// <summary>
	/// The enumerator is its own enumerable, so GetEnumerator returns this same instance and shares
	/// its position.
	/// </summary>
	public ChunkEnumerator(byte[] data)
	{
		this.data = data;
		this.position = 0;
	}

	public System.Collections.Generic.IEnumerator<PendingWrite> GetEnumerator()
	{
		return this;
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return this;
	}

	public PendingWrite Current
	{
		get
		{
			return this.current;
		}
	}

	private void SetCurrent(PendingWrite chunk)
	{
		this.current = chunk;
	}

	public void Dispose()
	{
	}

	object System.Collections.IEnumerator.Current
	{
		get
		{
			return this.Current;
		}
	}

	public bool MoveNext()
	{
		// Each call resumes from the saved position and returns after the first complete chunk
		// found.
		for (; this.position < this.data.Length; this.position++)
		{
			// 37 is '%'; the comment is skipped up to the line feed (10), which the loop increment
			// then passes.
			if (this.data[this.position] == 37)
			{
				// -----------------------------------------------
				// Chop out and discard comments. Comments begin
				// with the '%' character and end at the end of the
				// line.
				// -----------------------------------------------
				int commentEnd = this.position + 1;
				while (commentEnd < this.data.Length && this.data[commentEnd] != 10)
				{
					commentEnd++;
				}
				this.position = commentEnd;
			}
			else
			{
				// ----------------------------------------
				// Scan for regions starting with "begin"
				// ----------------------------------------
				if (this.data[this.position] == 98 && this.data[this.position + 1] == 101 && this.data[this.position + 2] == 103 && this.data[this.position + 3] == 105 && this.data[this.position + 4] == 110)
				{
					this.position += 5;
					// ----------------
					// Got "begin", now check the next letters to see
					// whether it's one of the data chunks we are
					// interested in and if so, create an object to
					// encapsulate it
					// ----------------
					// next word of interest is "bfrange"
					if (this.data[this.position] == 98 && this.data[this.position + 1] == 102 && this.data[this.position + 2] == 114 && this.data[this.position + 3] == 97 && this.data[this.position + 4] == 110 && this.data[this.position + 5] == 103 && this.data[this.position + 6] == 101)
					{
						this.position += 7;
						// register this as the start of the chunk data
						int rangeStart = this.position;
						// Without an end keyword the scan runs to the end of the data and MoveNext
						// falls through to false.
						while (this.position < this.data.Length)
						{
							// if this is the start of "endbfrange"
							if (this.data[this.position] == 101 && this.data[this.position + 1] == 110 && this.data[this.position + 2] == 100 && this.data[this.position + 3] == 98 && this.data[this.position + 4] == 102 && this.data[this.position + 5] == 114 && this.data[this.position + 6] == 97 && this.data[this.position + 7] == 110 && this.data[this.position + 8] == 103 && this.data[this.position + 9] == 101)
							{
								// got the end of the endbfrange
								int rangeEnd = this.position - 1;
								int rangeLength = rangeEnd - rangeStart;
								// create the data array from the text
								PendingWrite rangeChunk = new PendingWrite();
								rangeChunk.Owner = ChunkKind.BfRange;
								byte[] rangeBytes = new byte[rangeLength];
								int rangeIndex = 0;
								while (rangeStart < rangeEnd)
								{
									rangeBytes[rangeIndex] = this.data[rangeStart];
									rangeStart++;
									rangeIndex++;
								}
								// Moves past "endbfrange" so the next call starts after it.
								this.position += 10;
								rangeChunk.Data = rangeBytes;
								this.SetCurrent(rangeChunk);
								return true;
							}
							else
							{
								this.position++;
							}
						}
					}
					else
					{
						// next word of interest is "bfchar"
						if (this.data[this.position] == 98 && this.data[this.position + 1] == 102 && this.data[this.position + 2] == 99 && this.data[this.position + 3] == 104 && this.data[this.position + 4] == 97 && this.data[this.position + 5] == 114)
						{
							this.position += 6;
							// register this as the start of the chunk data
							int charStart = this.position;
							while (this.position < this.data.Length)
							{
								// if this is the start of "endbfchar"
								if (this.data[this.position] == 101 && this.data[this.position + 1] == 110 && this.data[this.position + 2] == 100 && this.data[this.position + 3] == 98 && this.data[this.position + 4] == 102 && this.data[this.position + 5] == 99 && this.data[this.position + 6] == 104 && this.data[this.position + 7] == 97 && this.data[this.position + 8] == 114)
								{
									// got the end of the endbfchar
									int charEnd = this.position - 1;
									int charLength = charEnd - charStart;
									// create the data array from the text
									PendingWrite charChunk = new PendingWrite();
									charChunk.Owner = ChunkKind.BfChar;
									byte[] charBytes = new byte[charLength];
									int charIndex = 0;
									while (charStart < charEnd)
									{
										charBytes[charIndex] = this.data[charStart];
										charStart++;
										charIndex++;
									}
									// Skips the 9 bytes of "endbfchar".
									this.position += 9;
									charChunk.Data = charBytes;
									this.SetCurrent(charChunk);
									return true;
								}
								else
								{
									this.position++;
								}
							}
						}
						else
						{
							// next word of interest is "cidrange"
							if (this.data[this.position] == 99 && this.data[this.position + 1] == 105 && this.data[this.position + 2] == 100 && this.data[this.position + 3] == 114 && this.data[this.position + 4] == 97 && this.data[this.position + 5] == 110 && this.data[this.position + 6] == 103 && this.data[this.position + 7] == 101)
							{
								this.position += 8;
								// register this as the start of the chunk data
								int cidRangeStart = this.position;
								while (this.position < this.data.Length)
								{
									// if this is the start of "endcidrange"
									if (this.data[this.position] == 101 && this.data[this.position + 1] == 110 && this.data[this.position + 2] == 100 && this.data[this.position + 3] == 99 && this.data[this.position + 4] == 105 && this.data[this.position + 5] == 100 && this.data[this.position + 6] == 114 && this.data[this.position + 7] == 97 && this.data[this.position + 8] == 110 && this.data[this.position + 9] == 103 && this.data[this.position + 10] == 101)
									{
										// got the end of the endcidrange
										int cidRangeEnd = this.position - 1;
										int cidRangeLength = cidRangeEnd - cidRangeStart;
										// create the data array from the text
										PendingWrite cidRangeChunk = new PendingWrite();
										cidRangeChunk.Owner = ChunkKind.CidRange;
										byte[] cidRangeBytes = new byte[cidRangeLength];
										int cidRangeIndex = 0;
										while (cidRangeStart < cidRangeEnd)
										{
											cidRangeBytes[cidRangeIndex] = this.data[cidRangeStart];
											cidRangeStart++;
											cidRangeIndex++;
										}
										// Skips the 11 bytes of "endcidrange".
										this.position += 11;
										cidRangeChunk.Data = cidRangeBytes;
										this.SetCurrent(cidRangeChunk);
										return true;
									}
									else
									{
										this.position++;
									}
								}
							}
							else
							{
								// next word of interest is "cidchar"
								if (this.data[this.position] == 99 && this.data[this.position + 1] == 105 && this.data[this.position + 2] == 100 && this.data[this.position + 3] == 99 && this.data[this.position + 4] == 104 && this.data[this.position + 5] == 97 && this.data[this.position + 6] == 114)
								{
									this.position += 7;
									// register this as the start of the chunk data
									int cidCharStart = this.position;
									while (this.position < this.data.Length)
									{
										// if this is the start of "endcidchar"
										if (this.data[this.position] == 101 && this.data[this.position + 1] == 110 && this.data[this.position + 2] == 100 && this.data[this.position + 3] == 99 && this.data[this.position + 4] == 105 && this.data[this.position + 5] == 100 && this.data[this.position + 6] == 99 && this.data[this.position + 7] == 104 && this.data[this.position + 8] == 97 && this.data[this.position + 9] == 114)
										{
											// got the end of the endcidchar
											int cidCharEnd = this.position - 1;
											int cidCharLength = cidCharEnd - cidCharStart;
											// create the data array from the text
											PendingWrite cidCharChunk = new PendingWrite();
											cidCharChunk.Owner = ChunkKind.CidChar;
											byte[] cidCharBytes = new byte[cidCharLength];
											int cidCharIndex = 0;
											while (cidCharStart < cidCharEnd)
											{
												cidCharBytes[cidCharIndex] = this.data[cidCharStart];
												cidCharStart++;
												cidCharIndex++;
											}
											// Skips the 10 bytes of "endcidchar".
											this.position += 10;
											cidCharChunk.Data = cidCharBytes;
											this.SetCurrent(cidCharChunk);
											return true;
										}
										else
										{
											this.position++;
										}
									}
								}
							}
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Only the position is reset; Current keeps the last chunk found.
	/// </summary>
	public void Reset()
	{
		this.position = 0;
	}

	// The data to read - set in the constructor
	private byte[] data; // default: null

	// The current position in the data
	private int position; // default: 0

	// The current data found
	private PendingWrite current = null;
} /* end class */
