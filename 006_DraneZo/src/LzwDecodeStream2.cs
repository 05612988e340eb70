/*
 * Decodes LZW-compressed bytes from an input stream. When the predictor type is not 1, the bytes
 * are also passed through a PredictorDecoder that is given this stream as its byte source. On the
 * first read, the rest of the source is copied into memory, and a BitReader4 reads variable-width
 * codes from that copy. Codes start at 9 bits and widen to 12 as the dictionary grows, and
 * earlyChange makes each widening happen one entry sooner. Code 256 clears the dictionary, while
 * code 257 or a short read ends the data. Flush drains what is left and swaps the original stream
 * back in.
 */
using System;
using System.IO;
using System.Collections.Generic;

 

internal sealed class LzwDecodeStream2 : StreamBase, PredictorDecoder.IByteSource, IFlagHolder
{
	private PredictorDecoder predictor;

	private int earlyChange;

	private bool endOfData;

	private int readCount;

	private BitReader4 bitReader;

	private Stream source;

	private bool isClosed = false;

	/// <summary>
	/// Slots 0 to 255 hold single bytes and slots 256 and 257 hold decoded strings, which keeps
	/// every later code at its position; entries added by decoding are byte arrays.
	/// </summary>
	private readonly List<object> dictionary = new List<object>();

	/// <summary>
	/// The bit width of the next code: ResetDictionary sets it back to 9 and AddEntry raises it.
	/// </summary>
	private int codeLength = 9;

	private byte[] currentEntry = null;

	private int entryIndex = 0;

	private int entryLength = 0;

	/// <summary>
	/// Set to -1 by ResetDictionary to mark that no code has been decoded since the last clear.
	/// </summary>
	private int previousCode = 0;

	private Stream backupStream;

	private long totalLength = 0;

	private int copiedBytes;

	private bool initialized;

	public LzwDecodeStream2(StreamBase input,int predictorType,int colors,int bitsPerComponent,int columns,int earlyChangeValue)
		: base(input)
	{
		source = input;
		// A predictor type of 1 means ReadDecodedByte takes bytes straight from NextByte.
		if (predictorType != 1)
		{
			predictor = new PredictorDecoder(this, predictorType, colors, bitsPerComponent, columns);
		}
		else
		{
			predictor = null;
		}
		earlyChange = earlyChangeValue;
		endOfData = false;
		readCount = 0;
		ResetDictionary();
	}

	
	public void Reset()
	{
		// After initialization, source is the in-memory copy, so rewinding it replays the same
		// compressed bytes.
		source.Seek(0L, SeekOrigin.Begin);
		if (initialized)
		{
			bitReader = new BitReader4(source);
			bitReader.Seek(0L, SeekOrigin.Begin);
		}
		entryIndex = 0;
		entryLength = 0;
		endOfData = false;
		readCount = 0;
		ResetDictionary();
	}

	public override int ReadByte()
	{
		if (!initialized)
		{
			Initialize();
		}
		return ReadDecodedByte();
	}

	private void Initialize()
	{
		// This must run before the bit reader is created, because CopySource replaces source with
		// the copy that the reader will read.
		CopySource();
		bitReader = new BitReader4(source);
		bitReader.Seek(0L, SeekOrigin.Begin);
		initialized = true;
	}

	private void CopySource()
	{
		// The copy starts at the stream's current position, and its capacity is sized to the bytes
		// left from there.
		backupStream = new MemoryStream((int)(source.Length - source.Position));
		for (int num = -1; (num = source.ReadByte()) != -1; copiedBytes++)
		{
			backupStream.WriteByte((byte)num);
		}
		backupStream.Position = 0L;
		// The streams are swapped so that source reads the copy and backupStream keeps the
		// original for Flush to restore.
		Stream stream = source;
		source = backupStream;
		backupStream = stream;
	}

	private int ReadDecodedByte()
	{
		int result;
		if (predictor != null)
		{
			result = predictor.ReadByte();
		}
		else
		{
			result = NextByte();
		}
		return result;
	}

	
		public int NextByte()
		{
			// A new code is decoded only after every byte of the current entry has been returned.
			if (!endOfData && entryIndex >= entryLength)
			{
				DecodeNextEntry();

			}

			return endOfData ? -1 : currentEntry[entryIndex++];

		}


		private void DecodeNextEntry()
	{
		try
		{
			currentEntry = null;
			int code;
			// A read that returns fewer bits than codeLength, or the code 257, leaves currentEntry
			// null, which sets endOfData below.
			if (bitReader.toAKyXc1dWo8e49WDXFl(out code, 0, codeLength) == codeLength && code != 257)
			{
				if (code == 256)
				{
					ResetDictionary();
					int bitsRead;
					// After a clear, repeated 256 codes are skipped. The first other code is
					// output as it is and adds no entry, because previousCode is -1 at that point.
					do
					{
						bitsRead = bitReader.toAKyXc1dWo8e49WDXFl(out code, 0, codeLength);
					}
					while (code == 256);
					if (bitsRead == codeLength && code != 257)
					{
						currentEntry = (byte[])dictionary[code];
					}
				}
				else if (code < dictionary.Count)
				{
					currentEntry = (byte[])dictionary[code];
					// The first code of the stream has no previous string and adds nothing.
					if (previousCode >= 0)
					{
						// Each known code adds the previous string plus the first byte of the
						// current one; for example, previous "ab" and current "cd" add "abc".
						AddEntry(Append((byte[])dictionary[previousCode], currentEntry[0]));
					}
				}
				else
				{
					// A code not yet in the dictionary is built from the previous string plus that
					// string's own first byte, so previous "ab" gives "aba", which also becomes
					// the new entry.
					currentEntry = (byte[])dictionary[previousCode];
					currentEntry = Append(currentEntry, currentEntry[0]);
					AddEntry(currentEntry);
				}
				previousCode = code;
			}
			// currentEntry is null only when no code was decoded, and this is the only place where
			// endOfData becomes true.
			endOfData = currentEntry == null;
			if (currentEntry != null)
			{
				entryLength = currentEntry.Length;
				entryIndex = 0;
			}
		}
		catch (Exception)
		{
			// Any failure during decoding, such as an index outside the dictionary, is replaced by
			// an ApplicationException with a fixed message.
			throw new ApplicationException(StringDecoder2.GetString(1581219894));
		}
	}

	private void ResetDictionary()
	{
		dictionary.Clear();
		for (int i = 0; i < 256; i++)
		{
			dictionary.Add(
				new byte[1] { (byte)i }
				);
		}
		dictionary.Add(StringDecoder2.GetString(1581220057));
		dictionary.Add(StringDecoder2.GetString(1581220075));
		codeLength = 9;
		previousCode = -1;
	}

	private void AddEntry(byte[] entry)
	{
		dictionary.Add(entry);
		// With earlyChange 1, the width becomes 10 bits when the dictionary reaches 511 entries,
		// against 512 with earlyChange 0; the same holds at 1023/1024 for 11 bits and 2047/2048
		// for 12 bits, and 12 is the widest.
		if (dictionary.Count == 512 - earlyChange)
		{
			codeLength = 10;
		}
		else if (dictionary.Count == 1024 - earlyChange)
		{
			codeLength = 11;
		}
		else if (dictionary.Count == 2048 - earlyChange)
		{
			codeLength = 12;
		}
	}

	/// <summary>
	/// Builds a new array one byte longer, so existing dictionary entries are never changed in
	/// place.
	/// </summary>
	private static byte[] Append(byte[] data, byte value)
	{
		byte[] result;
		using (MemoryStream memoryStream = new MemoryStream(data.Length))
		{
			memoryStream.Write(data, 0, data.Length);
			memoryStream.WriteByte(value);
			result = memoryStream.ToArray();
		}
		return result;
	}

	public override void Flush()
	{
		// Decodes and discards all remaining data; if nothing has been read yet, the first
		// ReadByte call also runs Initialize.
		while (!endOfData)
		{
			ReadByte();
		}
		// source is the in-memory copy at this point, so it is closed and the original stream is
		// put back; a second Flush skips this step.
		if (source != backupStream)
		{
			source.Close();
			source = backupStream;
		}
		if (source is IFlagHolder)
		{
			source.Flush();
		}
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		int num = 0;
		if (!initialized)
		{
			Initialize();
		}
		if (!isClosed)
		{
			int num2 = 0;
			// The loop stops at end of data, so the result can be less than count, and 0 means
			// nothing was left.
			while (num2 < count)
			{
				int num3 = ReadDecodedByte();
				if (num3 == -1)
				{
					break;
				}
				num++;
				buffer[offset + num2] = (byte)num3;
				num2++;
			}
		}
		return num;
	}

	/// <summary>
	/// Returns the end-of-data flag, so this is true only after the decoder has run out of codes.
	/// </summary>
	public bool IsEnabled()
	{
		return endOfData;
	}
}
