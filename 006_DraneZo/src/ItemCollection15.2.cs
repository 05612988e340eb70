/*
 * A typed list of records read from a binary input. LoadItems seeks to this record's offset, reads
 * a table of offsets, and reads one T at each. In lenient error mode a failed read is swallowed,
 * and the partly read item is still kept.
 */
using System;
using System.Collections.Generic;

internal sealed class ItemCollection15<T> : RecordBase2 where T : OffsetBase, new()
{
	private List<T> items;

	public T this[int index] => items[index];

	internal ItemCollection15(long alignment)
		: base(alignment)
	{
		items = new List<T>();
	}

	public int GetCount()
	{
		return items.Count;
	}

	public T[] ToArray()
	{
		return items.ToArray();
	}

	internal override void LoadItems(BinaryInput input)
	{
		input.Seek(Offset);
		List<ushort> offsets = RecordBase2.ReadOffsets(input);
		for (int i = 0; i < offsets.Count; i++)
		{
			T item = new T();
			try
			{
				// Each table entry is relative to the collection's own Offset.
				item.Read(Offset + offsets[i], input);
			}
			catch (Exception ex)
			{
				if (ErrorContext.GetCurrent().GetErrorMode() != ErrorContext.ErrorMode.Lenient)
				{
					throw ExceptionFactory2.CreateTypedException(typeof(ParseException6), ErrorInfo3.Create(ErrorMessages.ItemReadFailed, new object[1] { ex.Message }));
				}
			}
			// This is reached even after a swallowed failure, so the list keeps one item per
			// offset.
			items.Add(item);
		}
	}
}
