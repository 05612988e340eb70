/*
 * Keeps an ordered list of LookupKey2 entries along with an optional kind text and a source list.
 * It offers linear searches by qualifier, by scope, or by a pair of qualifiers, each returning the
 * first match. Add, SetAt and RemoveAt throw InvalidOperationException when bit 0 of flags is set.
 * Equality and hashing look only at the item sequence, so two sets with different kind, source or
 * flags can still be equal. Clone copies the list into a new List, so later changes to one set's
 * list do not show in the other, and it keeps the same kind, source and flags.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ItemSet5 : RefCountedBase, IEquatable<ItemSet5>
{
	private readonly List<LookupKey2> items;

	/// <summary>
	/// Bit 0 is read by IsSealed; the other bits have no meaning in this class.
	/// </summary>
	private volatile int flags;

	private ItemList8 source;

	private NullableText kind = NullableText.Null;

	private ItemSet5(List<LookupKey2> items)
	{
		this.items = items;
	}

	public static readonly ItemSet5 Empty = new ItemSet5(new List<LookupKey2>());

	public static OptionalValue2<ItemSet5> Create(List<LookupKey2> items, NameTable5 nameTable)
	{
		return nameTable.criw(items);
	}

	public static ItemSet5 Create(List<LookupKey2> items)
	{
		return new ItemSet5(items);
	}

	public void SetKind(NullableText value)
	{
		kind = value;
	}

	public NullableText GetKind()
	{
		return kind;
	}

	public bool HasKind()
	{
		// False for both a null kind and an empty one.
		return !NullableText.IsNullOrEmpty(kind);
	}

	public void SetSource(ItemList8 value)
	{
		source = value;
	}

	public ItemList8 GetSource()
	{
		return source;
	}

	public bool IsSourceActive()
	{
		if (source == null)
		{
			return false;
		}
		// Active only when a source is set and it has at least one entry; a set source with zero
		// entries counts as inactive.
		return source.GetCount() != 0;
	}

	public int Count()
	{
		return items.Count;
	}

	public bool HasItems()
	{
		return items.Count != 0;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public LookupKey2 GetItem(int index)
	{
		return items[index];
	}

	public LookupKey2 FindByKind(NullableText value)
	{
		int count = items.Count;
		for (int i = 0; i < count; i++)
		{
			LookupKey2 item = items[i];
			if (item.MatchesQualifier(value))
			{
				return item;
			}
		}
		// Returns null when no entry matches, including for an empty set.
		return null;
	}

	public LookupKey2 FindByKey(NullableText value)
	{
		int count = items.Count;
		for (int i = 0; i < count; i++)
		{
			LookupKey2 item = items[i];
			if (item.GetFirstQualifier().Equals(value))
			{
				return item;
			}
		}
		return null;
	}

	public LookupKey2 FindByRef(QualifiedName value)
	{
		int count = items.Count;
		for (int i = 0; i < count; i++)
		{
			LookupKey2 item = items[i];
			if (item.GetScope().Equals(value))
			{
				return item;
			}
		}
		return null;
	}

	public int IndexOfKind(NullableText value)
	{
		int count = items.Count;
		for (int i = 0; i < count; i++)
		{
			if (items[i].MatchesQualifier(value))
			{
				return i;
			}
		}
		// Returns -1 when nothing matches, so callers must check for it before indexing.
		return -1;
	}

	/// <summary>
	/// The arguments come in the order second, then first; FindByPair(b, a) matches an entry whose
	/// first qualifier equals a and whose second equals b.
	/// </summary>
	public LookupKey2 FindByPair(NullableText second, NullableText first)
	{
		int count = items.Count;
		for (int i = 0; i < count; i++)
		{
			LookupKey2 item = items[i];
			if (item.GetFirstQualifier().Equals(first) && item.GetSecondQualifier().Equals(second))
			{
				return item;
			}
		}
		return null;
	}

	public int IndexOfPair(NullableText second, NullableText first)
	{
		int count = items.Count;
		for (int i = 0; i < count; i++)
		{
			LookupKey2 item = items[i];
			if (item.GetFirstQualifier().Equals(first) && item.GetSecondQualifier().Equals(second))
			{
				return i;
			}
		}
		return -1;
	}

	public LookupKey2 Add(LookupKey2 item)
	{
		// With flags 3 bit 0 is set and this throws; with flags 2 the item is appended.
		if (IsSealed())
		{
			throw new InvalidOperationException();
		}
		items.Add(item);
		return item;
	}

	public void SetAt(int index, LookupKey2 item)
	{
		if (IsSealed())
		{
			throw new InvalidOperationException();
		}
		items[index] = item;
	}

	public void RemoveAt(int index)
	{
		if (IsSealed())
		{
			throw new InvalidOperationException();
		}
		items.RemoveAt(index);
	}

	public ItemSet5 Seal()
	{
		return this;
	}

	public ItemSet5 Clone()
	{
		ItemSet5 clone = new ItemSet5(new List<LookupKey2>(items));
		clone.kind = kind;
		clone.source = source;
		clone.flags = flags;
		return clone;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private bool IsSealed()
	{
		return (flags & 1) != 0;
	}

	public bool Equals(ItemSet5 other)
	{
		if (other == null)
		{
			return false;
		}
		if ((object)this == (object)other)
		{
			return true;
		}
		// Two sets sharing one list instance are equal without comparing their elements.
		if (items == other.items)
		{
			return true;
		}
		return SameItems(this, other.items);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static bool SameItems(ItemSet5 set, IList<LookupKey2> other)
	{
		if (set == null)
		{
			return false;
		}
		List<LookupKey2> list = set.items;
		// Counts are compared first; after that, elements are compared in order, so [x, y] and [y,
		// x] are unequal.
		if (list.Count != other.Count)
		{
			return false;
		}
		int count = list.Count;
		for (int i = 0; i < count; i++)
		{
			if (!list[i].Equals(other[i]))
			{
				return false;
			}
		}
		return true;
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if ((object)this == obj)
		{
			return true;
		}
		ItemSet5 other = obj as ItemSet5;
		if (other == null)
		{
			return false;
		}
		return SameItems(this, other.items);
	}

	public override int GetHashCode()
	{
		int count = items.Count;
		// An empty set hashes to 0 without using the builder.
		if (count == 0)
		{
			return 0;
		}
		HashCodeBuilder builder = default(HashCodeBuilder);
		int num = 0;
		while (num < count)
		{
			builder.Add<LookupKey2>(items[num]);
			num++;
		}
		return builder.ToHashCode();
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static int ComputeHash(IList<LookupKey2> list)
	{
		if (list.Count == 0)
		{
			return 0;
		}
		int count = list.Count;
		HashCodeBuilder builder = default(HashCodeBuilder);
		int num = 0;
		while (num < count)
		{
			// Each element's own hash is added as an int.
			builder.Add<int>(list[num].GetHashCode());
			num++;
		}
		return builder.ToHashCode();
	}
}
