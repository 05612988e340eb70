/*
 * Implements a script array whose indexed elements live in a sorted map from index to operand. A
 * separate length can exceed the highest stored index, so holes read as the empty value. Integral
 * non-negative keys, given as strings or as numbers, go to that map, and any other key falls
 * through to the base object's named properties. Writes grow the length, and truncation deletes
 * stored entries at or beyond the new length.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Text;

[Serializable]
internal sealed class SparseArray : ScriptValue
{
	private int length;
	/// <summary>
	/// Keys stay sorted, which FindFirstPositionFrom relies on when the array is truncated.
	/// </summary>
	private SortedList<int, Operand> items = new SortedList<int, Operand>();

	public SparseArray(ScriptValue prototype) : base(prototype)
	{
	}

	private SparseArray(SortedList<int, Operand> items, int length, ScriptValue prototype) : base(prototype)
	{
		this.items = items;
		this.length = length;
	}

	public override string GetLabel()
	{
		return StringDecoder2.GetString(1580927358);
	}

	public override bool IsTruthy()
	{
		return true;
	}

	public override int EntryCount()
	{
		return length;
	}

	public override void SetEntryCount(int count)
	{
		SetLength(count);
	}

	public override Operand this[string key]
	{
		get
		{
			int index;
			if (int.TryParse(key, out index) && index >= 0)
			{
				return GetAt(index);
			}
			return base[key];
		}
		set
		{
			int index;
			if (int.TryParse(key, out index) && index >= 0)
			{
				SetAt(index, value);
				return;
			}
			base[key] = value;
		}
	}

	public override Operand this[Operand key]
	{
		get
		{
			double number = key.AsDouble();
			// A key of 2.0 becomes index 2, while 2.5 or -1 fall back to a named property using
			// the key's string form.
			int index = (int)number;
			if (index == number)
			{
				if (index >= 0)
				{
					return GetAt(index);
				}
			}
			return base[key.ToString()];
		}
		set
		{
			double number = key.AsDouble();
			int index = (int)number;
			if (index == number)
			{
				if (index >= 0)
				{
					SetAt(index, value);
					return;
				}
			}
			base[key.ToString()] = value;
		}
	}

	public override void AssignFrom(NamedEntity entity)
	{
		int index;
		if (int.TryParse(entity.GetName(), out index))
		{
			SetAt(index, entity.GetValue(this));
			return;
		}
		base.AddEntry(entity);
	}

	public Operand GetAt(int index)
	{
		Operand value;
		if (items.TryGetValue(index, out value) && value != null)
		{
			return value;
		}
		return EmptyValue.eldy;
	}

	public Operand SetAt(int index, Operand value)
	{
		// Writing index 7 into an array of length 3 makes the length 8, and indices 3 to 6 stay
		// holes.
		if (index >= length)
		{
			length = index + 1;
		}
		items[index] = value;
		return value;
	}

	private void SetLength(int newLength)
	{
		if (newLength < 0)
		{
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580888390));
		}
		// Example: with keys 1, 4 and 9 and a new length of 5, the search returns position 2, so
		// only key 9 is removed. Removal walks from the end so that earlier positions stay valid.
		if (newLength < length)
		{
			int first = FindFirstPositionFrom(newLength);
			if (first >= 0)
			{
				int i = items.Count - 1;
				while (i >= first)
				{
					items.RemoveAt(i);
					i--;
				}
			}
		}
		length = newLength;
	}

	public override bool TryGetValue(string key, out Operand value)
	{
		value = EmptyValue.eldy;
		int index;
		if (int.TryParse(key, out index))
		{
			return items.TryGetValue(Convert.ToInt32(index), out value);
		}
		return base.TryGetValue(key, out value);
	}

	/// <summary>
	/// Returns the position of key, or else of the first stored key greater than it, or -1 when
	/// every key is smaller. The first probe is position 0 rather than the midpoint.
	/// </summary>
	private int FindFirstPositionFrom(int key)
	{
		int low = 0;
		int high = items.Count - 1;
		int middle = 0;
		while (low <= high)
		{
			int current = items.Keys[middle];
			if (current == key)
			{
				return middle;
			}
			if (current > key)
			{
				high = middle - 1;
			}
			else
			{
				low = middle + 1;
			}
			middle = (low + high) / 2;
		}
		if (low >= items.Count)
		{
			return -1;
		}
		return low;
	}

	public override void __n155dbc7e984e94610add201b(Operand key)
	{
		double number = key.AsDouble();
		int index = (int)number;
		if (index == number)
		{
			// Removing an element leaves the length unchanged, so its slot becomes a hole.
			items.Remove(index);
			return;
		}
		base.__n155dbc7e984e94610add201b(key.ToString());
	}

	public override void __n155dbc7e984e94610add201b(string key)
	{
		int index;
		if (int.TryParse(key, out index))
		{
			items.Remove(index);
			return;
		}
		base.__n155dbc7e984e94610add201b(key);
	}

	public SparseArray Concat(IRenderContext3 context, Operand[] values)
	{
		SortedList<int, Operand> combined = new SortedList<int, Operand>(items);
		// offset marks where the next argument starts. Example: length 2, followed by a sparse
		// array of length 3 and a plain value x, puts the array's elements at 2 to 4 and x at 5,
		// and the result has length 6.
		int offset = length;
		foreach (Operand value in values)
		{
			if (value is SparseArray)
			{
				SparseArray array = (SparseArray)value;
				foreach (KeyValuePair<int, Operand> pair in array.items)
				{
					combined.Add(pair.Key + offset, pair.Value);
				}
				offset += array.EntryCount();
			}
			else if (context.GetCanvas().CanAttach(value as ScriptValue))
			{
				ScriptValue source = (ScriptValue)value;
				int count = source.EntryCount();
				for (int i = 0; i < count; i++)
				{
					Operand element;
					if (source.TryGetValue(i.ToString(), out element))
					{
						combined.Add(offset + i, element);
					}
				}
				offset += count;
			}
			else
			{
				combined.Add(offset, value);
				offset++;
			}
		}
		return new SparseArray(combined, offset, context.GetCanvas().GetValueNode());
	}

	public StringValue6 Join(IRenderContext3 context, Operand separator)
	{
		if (length == 0)
		{
			return context.GetDomImplementation().WrapString();
		}
		// Holes, null-source values and empty values become empty strings. So length 3 with only
		// index 1 holding b, joined with separator "-", gives "-b-".
		string glue = (separator == EmptyValue.eldy) ? StringDecoder2.GetString(1580709144) : separator.ToString();
		string[] parts = new string[length];
		for (int i = 0; i < length; i++)
		{
			Operand value;
			parts[i] = ((items.TryGetValue(i, out value) && value != NullSource.bvon && value != EmptyValue.eldy) ? value.ToString() : string.Empty);
		}
		return context.GetDomImplementation().WrapString(string.Join(glue, parts));
	}

	public override string ToString()
	{
		// Unlike Join, only stored values are joined here, so holes add no separators, and null
		// values yield empty parts.
		IList<Operand> values = items.Values;
		string[] parts = new string[values.Count];
		for (int i = 0; i < values.Count; i++)
		{
			if (values[i] != null)
			{
				parts[i] = values[i].ToString();
			}
		}
		return string.Join(StringDecoder2.GetString(1580709144), parts);
	}

	internal override Operand Resolve(IRenderContext3 context)
	{
		if (context == null)
		{
			throw new ArgumentNullException();
		}
		StringLibrary library = context.GetDomImplementation();
		return library.WrapString(ToString());
	}

	private IEnumerable<string> GetBaseKeys()
	{
		return base.__n16bbea3d924a994037075627();
	}

	public override IEnumerable<string> __n16bbea3d924a994037075627()
	{
		// Index keys come first in ascending order, followed by the base object's named keys.
		List<string> list = new List<string>();
		foreach (int key in items.Keys)
		{
			list.Add(key.ToString());
		}
		list.AddRange(GetBaseKeys());
		return list;
	}

	private IEnumerable<Operand> GetBaseValues()
	{
		return base.GetValues();
	}

	public override IEnumerable<Operand> GetValues()
	{
		List<Operand> list = new List<Operand>();
		list.AddRange(items.Values);
		list.AddRange(GetBaseValues());
		return list;
	}

	public override bool ContainsKey(string key)
	{
		int index;
		if (int.TryParse(key, out index))
		{
			// Integer keys outside zero to length minus one report false.
			if (index < 0 || index >= length)
			{
				return false;
			}
			return items.ContainsKey(index);
		}
		return base.ContainsKey(key);
	}

	public override double AsDouble()
	{
		return EntryCount();
	}

	public override bool Equals(object other)
	{
		return this == other;
	}
}
