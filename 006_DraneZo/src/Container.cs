/*
 * Keeps a document's text in one buffer, split into segments stored either as single-byte (code
 * page 1252) or as UTF-16 bytes, and maps character positions to byte positions in a stream. Load
 * reads the segment table and each segment's bytes, filling parallel lists that WriteTo later
 * walks to write the text back and rebuild the table. Insert and AppendText edit the buffer and
 * move segment boundaries, and Insert also moves the key lists of the registered observers.
 * Offsets are absolute: the buffer only holds text from baseOffset onward, and MarkCheckpoint
 * followed by CommitCheckpoint drops a prefix while keeping outside offsets valid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Текст документа, разбитый на участки в однобайтовой кодировке или в Unicode,
/// с привязкой к смещениям в потоке.
/// </summary>
internal sealed class Container
{
	/// <summary>
	/// Stream byte position where each segment's bytes start, one entry per segment, filled by Load
	/// and rebuilt by WriteTo.
	/// </summary>
	private List<long> streamOffsets;
	/// <summary>
	/// Absolute character boundaries: segment i covers textOffsets[i] up to textOffsets[i + 1], so
	/// this list holds one more entry than there are segments.
	/// </summary>
	private List<long> textOffsets;
	/// <summary>
	/// Per segment, true when its bytes are single-byte code page 1252 and false when they are
	/// UTF-16.
	/// </summary>
	private List<bool> singleByte;
	private List<EntryList2> entryLists;
	private List<PackedField> packedFields;
	/// <summary>
	/// Per segment, an index into packedFields or -1; the same holds for shortValueIndexes with
	/// shortValues, and Load sets at most one of the two per segment.
	/// </summary>
	private List<int> packedFieldIndexes;
	private List<PackedShortValue> shortValues;
	private List<int> shortValueIndexes;
	private List<ListenerBase> observers;
	/// <summary>
	/// Buffer length recorded by MarkCheckpoint and consumed by CommitCheckpoint.
	/// </summary>
	private int checkpointLength;
	/// <summary>
	/// Absolute offset of the first character still in the buffer; subtracted from every absolute
	/// position before the buffer is indexed.
	/// </summary>
	private int baseOffset;
	private string cachedText;
	private bool cacheValid;
	internal bool IsPristine = true;
	private StringBuilder text = new StringBuilder();

	public Container()
	{
		streamOffsets = new List<long>();
		textOffsets = new List<long>();
		singleByte = new List<bool>();
		entryLists = new List<EntryList2>();
		packedFields = new List<PackedField>();
		packedFieldIndexes = new List<int>();
		shortValues = new List<PackedShortValue>();
		shortValueIndexes = new List<int>();
		observers = new List<ListenerBase>();
	}

	/// <summary>
	/// Вычисление текста для указанной позиции
	/// </summary>
	private void EnsureCachedText()
	{
		// Every mutating method clears cacheValid, so the string is rebuilt only on the first read
		// after a change.
		if (!cacheValid)
			cachedText = text.ToString();
		cacheValid = true;
	}

	internal char CharAt(int a)
	{
		EnsureCachedText();
		// Takes an absolute position: with baseOffset 100, CharAt(105) reads buffer index 5.
		return cachedText[a - baseOffset];
	}

	internal int GetEndOffset()
	{
		EnsureCachedText();
		return cachedText.Length + baseOffset;
	}

	internal char[] ToCharArray2(int a, int b)
	{
		EnsureCachedText();
		return cachedText.ToCharArray(a - baseOffset, b);
	}

	internal string Substring2(int a, int b)
	{
		EnsureCachedText();
		return cachedText.Substring(a - baseOffset, b);
	}

	public List<ListenerBase> GetObservers()
	{
		return observers;
	}

	/// <summary>
	/// Returns a copy of the buffered text.
	///
	/// </summary>
	/// <returns> String.
	/// </returns>
	public string GetText()
	{
		// Builds a new string from a char array, so the caller gets its own copy.
		return new string(text.ToString().ToCharArray());
	}

	/// <summary>
	/// Returns the last text offset, or 0 when there is none.
	///
	/// </summary>
	/// <returns> Offset.
	/// </returns>
	public long GetLastTextOffset()
	{
		if (textOffsets.Count > 0)
		{
			// The last boundary is the end of the text as an absolute offset.
			return textOffsets[textOffsets.Count - 1];
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// Запоминает текущую длину буфера
	/// </summary>
	internal void MarkCheckpoint()
	{
		checkpointLength = text.Length;
	}

	internal void CommitCheckpoint()
	{
		// Advancing baseOffset by the removed length keeps absolute positions pointing at the same
		// characters: with baseOffset 0 and a checkpoint at 40, position 50 becomes buffer index
		// 10.
		baseOffset += checkpointLength;
		text.Remove(0, checkpointLength);
		cacheValid = false;
	}

	private void ClearLists()
	{
		streamOffsets.Clear();
		textOffsets.Clear();
		singleByte.Clear();
		entryLists.Clear();
		packedFields.Clear();
		packedFieldIndexes.Clear();
		shortValues.Clear();
		shortValueIndexes.Clear();
	}

	public void Insert(long position, string code, bool unicode)
	{
		// The position is absolute, so baseOffset is subtracted to get the buffer index.
		text = text.Insert((int)position - baseOffset, code);
		cacheValid = false;

		// Finds the segment holding the position: an exact hit on a boundary, otherwise the
		// boundary just before it.
		int i = textOffsets.BinarySearch(position);
		if (i < 0)
		{
			i = ~i - 1;
		}

		// When the segment's flag equals the passed flag, only boundaries move. With boundaries
		// [0,10,20] and 3 characters inserted at 5, i is 0 and entries 1 and 2 shift, giving
		// [0,13,23]; inserted at 15, i is 1 and only the last entry shifts, giving [0,10,23].
		if (singleByte[i] == unicode)
		{
			//это снквенция того же типа
			if (i + 1 < textOffsets.Count - 1)
			{
				for (int j = i + 1; j < textOffsets.Count; j++)
				{
					textOffsets[j] = textOffsets[j] + code.Length;
				}
			}
			else
			{
				textOffsets[i + 1] = textOffsets[i + 1] + code.Length;
			}
		}
		else
		{
			//новая последовательность
			if (i + 1 < textOffsets.Count - 1)
			{
				if (packedFieldIndexes[i] != -1)
				{
					// Repeats segment i's property indexes so they stay aligned with the segment
					// split off below.
					packedFieldIndexes.Insert(i, packedFieldIndexes[i]);
				}
				if (shortValueIndexes[i] != -1)
				{
					shortValueIndexes.Insert(i, shortValueIndexes[i]);
				}
				// Adds a boundary at the insertion point, then shifts every later boundary by the
				// inserted length.
				textOffsets.Insert(i + 1, position);
				singleByte.Insert(i + 1, singleByte[i] ? unicode : false);
				for (int j = i + 2; j < textOffsets.Count; j++)
				{
					textOffsets[j] = textOffsets[j] + code.Length;
				}
			}
			else
			{
				textOffsets.Add(textOffsets[i + 1] + code.Length);
			}
		}

		foreach (ListenerBase list in observers)
		{
			// Observers keep their own sorted offsets, and these move by the inserted length so
			// they stay on the same characters.
			ShiftOffsets(list.GetKeyView(), position, code.Length);
		}
	}

	/// <summary>
	/// Сдвиг смещений, следующих за позицией вставки
	/// </summary>
	private static void ShiftOffsets(List<long> list, long key, long length)
	{
		// Uses the same lookup and shifting pattern as the boundary update in Insert, applied to
		// an observer's list.
		int i = list.BinarySearch(key);
		if (i < 0)
		{
			i = ~i - 1;
		}
		if (i + 1 < list.Count - 1)
		{
			for (int j = i + 1; j < list.Count; j++)
			{
				list[j] = list[j] + length;
			}
		}
		else
		{
			list[i + 1] = list[i + 1] + length;
		}
	}

	internal void AppendText(string resultStr)
	{
		cacheValid = false;
		// While IsPristine is still true, the buffer is emptied first, so the first appended
		// string replaces any loaded text; each later call grows only the last segment.
		if (!IsPristine)
		{
			text.Append(resultStr);
			textOffsets[textOffsets.Count - 1] = textOffsets[textOffsets.Count - 1] + resultStr.Length;
		}
		else
		{
			text.Length = 0;
			text.Append(resultStr);
			// Sets the end boundary to the new text's length plus baseOffset, which needs
			// textOffsets to hold at least one entry.
			textOffsets[textOffsets.Count - 1] = resultStr.Length + baseOffset;
			this.IsPristine = false;
		}
	}

	/// <summary>
	/// Текущий текст в буфере можно представить в 1 байте.
	/// </summary>
	private bool FitsSingleByte()
	{
		// Reads each UTF-16 code unit back from its little-endian byte pair; any value above 255
		// makes the result false.
		byte[] bytes = Encoding.Unicode.GetBytes(text.ToString());
		for (int i = 0; i < bytes.Length; i += 2)
		{
			if ((((int)bytes[i + 1]) << 8 | (int)bytes[i]) > 255)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// создает структуру из заполненных списков
	/// </summary>
	public void WriteTo(DocumentSaver2 sequenceWriter)
	{
		//! если символы не помещаются в однобайт кодировку, делаем все unicode
		if (!FitsSingleByte())
		{
			// One character outside that range switches every segment to UTF-16, not only the
			// segment holding it.
			for (int i = 0; i < singleByte.Count; i++)
			{
				singleByte[i] = false;
			}
		}

		//заполняем sprm таблицу
		SizedTable fkp = new SizedTable(0L);
		// Writing starts at the first segment's old stream position, so Load must have filled
		// streamOffsets first.
		sequenceWriter.GetMetadataWriter().BaseStream.Position = streamOffsets[0];

		streamOffsets.Clear();
		for (int i = 0; i < textOffsets.Count - 1; i++)
		{
			fkp.GetOffsets().Add(textOffsets[i]);
			// Segments are written back to back, and each one's new start position replaces the
			// old list entry.
			streamOffsets.Add(sequenceWriter.GetMetadataWriter().BaseStream.Position);

			//запись текста в поток
			long offset = textOffsets[i] - baseOffset;
			long length = textOffsets[i + 1] - textOffsets[i];

			string str = text.ToString().Substring((int)offset, (int)length);
			if (singleByte[i])
			{
				// Code page 1252 resolves through the provider that Load registers.
				sequenceWriter.GetMetadataWriter().Write(Encoding.GetEncoding(1252).GetBytes(str));
			}
			else
			{
				sequenceWriter.GetMetadataWriter().Write(Encoding.Unicode.GetBytes(str));
			}

			//создание записи для участка текста
			PackedRecord2 pap = new PackedRecord2();
			pap.SetIsFlagged(singleByte[i]);
			pap.SetPayload(streamOffsets[i]);
			if (pap.GetIsFlagged())
			{
				// Single-byte segments store their stream position doubled in the record, and Load
				// halves it when reading: position 600 is stored as 1200.
				pap.SetPayload(pap.GetPayload() * 2);
			}
			DualPartRecord epub = new DualPartRecord();
			epub.SetHasPayload(false);
			epub.SetHeader(pap);

			//добавляем свойства участка, если они есть
			if (packedFieldIndexes[i] != -1)
			{
				epub.SetHasPayload(true);
				epub.SetBody(packedFields[packedFieldIndexes[i]]);
			}
			else if (shortValueIndexes[i] != -1)
			{
				epub.SetHasPayload(true);
				epub.SetBody(shortValues[shortValueIndexes[i]]);
			}

			fkp.GetEntries().Add(epub);
		}

		if (sequenceWriter.GetMetadataWriter().BaseStream.Position % 512 != 0)
		{
			// Pads the stream with zeros to the next 512-byte boundary: at position 1000, (1000 >>
			// 9) is 1, plus 1 gives 2, shifted back gives 1024, so 24 zero bytes are written.
			uint end = (uint)(((int)(sequenceWriter.GetMetadataWriter().BaseStream.Position >> 9) + 1) << 9) -
				   (uint)sequenceWriter.GetMetadataWriter().BaseStream.Position;
			byte[] zeroBytes = new byte[end];
			sequenceWriter.GetMetadataWriter().Write(zeroBytes);
		}
		// Adds the end boundary so the table holds one offset more than it holds entries, matching
		// what Load expects.
		fkp.GetOffsets().Add(textOffsets[textOffsets.Count - 1]);

		//имея список вычисляем базовое смещение и делаем плекс
		RecordSet plex = new RecordSet();
		TimedPayload plcfkp = new TimedPayload();
		plcfkp.SetPayload(fkp);
		// The table's byte size is stored with it as its timestamp.
		plcfkp.SetTimestamp(fkp.GetByteSize());
		plex.Trailer = plcfkp;
		foreach (EntryList2 o in entryLists)
		{
			ContentSerializer plcf = new ContentSerializer();
			plcf.SetContent(o);
			plex.Entries.Add(plcf);
		}

		sequenceWriter.RecordObject(plex);
		// Records the absolute end of the text on the document index.
		sequenceWriter.GetDocumentIndex().aetj = text.Length + baseOffset;
	}

	public long StreamToTextOffset(long streamPosition)
	{
		//вернуть позицию текста до этой позиции
		int index = streamOffsets.BinarySearch(streamPosition);
		// A position equal to a segment start maps straight to that segment's first character.
		if (index >= 0)
		{
			return textOffsets[index];
		}
		index = ~index - 1;
		if (index < 0)
		{
			index = 0;
		}
		// Otherwise it takes the byte distance into the preceding segment, halved for UTF-16: a
		// segment at stream 1000 and text 50 maps stream 1010 to text 55.
		long posit = streamPosition - streamOffsets[index];
		if (singleByte[index] == false)
		{
			posit /= 2;
		}
		if (posit > textOffsets[index + 1])
		{
			// Throws when the computed distance is greater than the value of the next boundary.
			throw new ArgumentException();
		}
		return textOffsets[index] + posit;
	}

	public long TextToStreamOffset(long strPosition)
	{
		//вернуть позицию последовательности, в которой символ старше или равен искомому
		int index = textOffsets.BinarySearch(strPosition);
		// A text position on a segment start maps to that segment's stream start, provided a
		// stream entry exists for it; the end boundary has none.
		if (index >= 0 && index < streamOffsets.Count)
		{
			return streamOffsets[index];
		}
		if (index < 0)
		{
			index = ~index;
		}
		index--;
		long posit = strPosition - textOffsets[index];
		if (singleByte[index] == false)
		{
			// UTF-16 segments use two bytes per character: text 55 in a segment at text 50 and
			// stream 1000 maps to 1010.
			posit *= 2;
		}

		return streamOffsets[index] + posit;
	}

	/// <summary>
	/// Индекс набора свойств в списке или -1.
	/// </summary>
	private int IndexOfField(PackedField pChpStr)
	{
		for (int i = 0; i < packedFields.Count; i++)
		{
			// A linear search using Equals, so properties that compare equal share one list slot.
			if (packedFields[i].Equals(pChpStr))
				return i;
		}

		return -1;
	}

	/// <summary>
	/// Индекс значения в списке или -1.
	/// </summary>
	private int IndexOfShortValue(PackedShortValue ppapx)
	{
		for (int i = 0; i < shortValues.Count; i++)
		{
			if (shortValues[i].Equals(ppapx))
				return i;
		}

		return -1;
	}

	/// <summary>
	/// Считывание участков текста.
	///
	/// </summary>
	public void Load(DocumentSaver2 sequenceReader)
	{
		// Empties the lists but not the text buffer, so newly read text is appended after whatever
		// the buffer already holds.
		ClearLists();
		sequenceReader.GetContentReader().BaseStream.Seek(sequenceReader.GetDocumentIndex().aewh, SeekOrigin.Begin);
		RecordSet plex = new RecordSet();
		plex.ReadFrom(sequenceReader.GetContentReader());

		foreach (ContentSerializer plcf in plex.Entries)
		{
			// These entries are kept as they are and written back by WriteTo.
			entryLists.Add(plcf.GetContent());
		}

		SizedTable plfcFkp = plex.Trailer.GetPayload();

		//разбираем таблицу участков
		for (int i = 0; i < plfcFkp.GetOffsets().Count - 1; i++)
		{
			textOffsets.Add(plfcFkp.GetOffsets()[i]);
			DualPartRecord epub = (DualPartRecord)plfcFkp.GetEntries()[i];
			singleByte.Add(epub.GetHeader().GetIsFlagged());
			if (epub.GetBody() != null)
			{
				// Compares the exact runtime type: a body that is not exactly PackedField is cast
				// to PackedShortValue.
				if (epub.GetBody().GetType() == typeof(PackedField))
				{
					int m = IndexOfField((PackedField)epub.GetBody());
					if (m == -1)
					{
						m = packedFields.Count;
						packedFields.Add((PackedField)epub.GetBody());
					}
					packedFieldIndexes.Add(m);
					shortValueIndexes.Add(-1);
				}
				else
				{
					int m = IndexOfShortValue((PackedShortValue)epub.GetBody());
					if (m == -1)
					{
						m = shortValues.Count;
						shortValues.Add((PackedShortValue)epub.GetBody());
					}
					shortValueIndexes.Add(m);
					packedFieldIndexes.Add(-1);
				}
			}
			else
			{
				packedFieldIndexes.Add(-1);
				shortValueIndexes.Add(-1);
			}

			long count = plfcFkp.GetOffsets()[i + 1] - plfcFkp.GetOffsets()[i];
			// The table's offsets must not decrease; a negative segment length means the data is
			// rejected.
			if (count < 0)
			{
				throw new InvalidDataException();
			}
			if (epub.GetHeader().GetIsFlagged() == true)
			{
				// Single-byte records store their stream position doubled, so it is halved, and
				// the segment must fit within the stream.
				long position = epub.GetHeader().GetPayload() / 2;
				if (position < 0 || count > sequenceReader.GetMetadataReader().BaseStream.Length - position)
				{
					throw new InvalidDataException();
				}
				sequenceReader.GetMetadataReader().BaseStream.Position = position;
				streamOffsets.Add(sequenceReader.GetMetadataReader().BaseStream.Position);
				// The first segment read sets the content offset while it is still zero.
				if (sequenceReader.GetContentOffset() == 0)
				{
					sequenceReader.SetContentOffset(sequenceReader.GetMetadataReader().BaseStream.Position);
				}

				byte[] bytes = sequenceReader.GetMetadataReader().ReadBytes((int)count);
				// Registers the code-pages provider, which .NET Core needs before
				// GetEncoding(1252) can resolve.
				Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
				text.Append(Encoding.GetEncoding(1252).GetString(bytes));
			}
			else
			{
				long position = epub.GetHeader().GetPayload();
				// A UTF-16 segment needs count * 2 bytes, so the remaining stream length is halved
				// before the comparison.
				if (position < 0 || count > (sequenceReader.GetMetadataReader().BaseStream.Length - position) / 2)
				{
					throw new InvalidDataException();
				}
				sequenceReader.GetMetadataReader().BaseStream.Position = position;
				streamOffsets.Add(sequenceReader.GetMetadataReader().BaseStream.Position);
				if (sequenceReader.GetContentOffset() == 0)
				{
					sequenceReader.SetContentOffset(sequenceReader.GetMetadataReader().BaseStream.Position);
				}

				byte[] bytes = sequenceReader.GetMetadataReader().ReadBytes((int)count * 2);
				text.Append(Encoding.Unicode.GetString(bytes));
			}
		}

		//последовательность завершена
		textOffsets.Add(plfcFkp.GetOffsets()[plfcFkp.GetOffsets().Count - 1]);
	}
}
