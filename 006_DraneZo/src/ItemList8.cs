/*
 * Holds an ordered list of NullableText items, either parsed from space-separated text or wrapped
 * around an existing list, with linear membership tests and element-by-element equality. Parse
 * hands the split tokens to a NameTable5 to build the list and returns the shared Empty instance
 * for null or empty text. Equals and GetHashCode both go through the static helpers, so instances
 * with equal items in the same order compare equal and hash alike.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ItemList8 : IEquatable<ItemList8>
{
    /// <summary>
    /// Wrap stores the caller's list itself, so later changes to that list show through this
    /// instance.
    /// </summary>
    internal IList<NullableText> Items;

    private ItemList8(IList<NullableText> items)
    {
        Items = items;
    }

    public static readonly ItemList8 Empty = new ItemList8(new NullableText[0]);

    public static ItemList8 Parse(string text, NameTable5 nameTable)
    {
        if (string.IsNullOrEmpty(text))
        {
            return Empty;
        }
        // Runs of spaces produce no empty tokens, and only the space character separates, so tabs
        // stay inside tokens; text of only spaces still reaches the name table with zero entries
        // instead of returning Empty.
        string[] entries = text.Split(new char[1] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        return nameTable.CreateItemList(entries);
    }

    public static ItemList8 Wrap(IList<NullableText> list)
    {
        return new ItemList8(list);
    }

    public bool Contains(NullableText item)
    {
        int count = Items.Count;
        for (int i = 0; i < count; i++)
        {
            if (Items[i].Equals(item))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Compares each item's text with the given item's text under the given comparison, instead of
    /// using NullableText equality.
    /// </summary>
    public bool Contains(NullableText item, StringComparison comparison)
    {
        int count = Items.Count;
        for (int i = 0; i < count; i++)
        {
            if (Items[i].EqualsTextWith(item.GetText(), comparison))
            {
                return true;
            }
        }
        return false;
    }

    public bool Contains(string text)
    {
        int count = Items.Count;
        for (int i = 0; i < count; i++)
        {
            if (Items[i].EqualsText(text))
            {
                return true;
            }
        }
        return false;
    }

    public bool Contains(string text, StringComparison comparison)
    {
        int count = Items.Count;
        for (int i = 0; i < count; i++)
        {
            if (Items[i].EqualsTextWith(text, comparison))
            {
                return true;
            }
        }
        return false;
    }

    public int GetCount()
    {
        return Items.Count;
    }

    public bool Equals(ItemList8 other)
    {
        if (other == null)
        {
            return false;
        }
        // The reference check skips the element loop when both sides are the same instance.
        if ((object)this == other)
        {
            return true;
        }
        return SequenceEquals(this, other.Items);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        // No equality operator is declared on this class, so == here compares references.
        if (this == obj)
        {
            return true;
        }
        ItemList8 other = obj as ItemList8;
        if (other == null)
        {
            return false;
        }
        return SequenceEquals(this, other.Items);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool SequenceEquals(ItemList8 first, IList<NullableText> compared)
    {
        if (first == null)
        {
            return false;
        }
        IList<NullableText> list = first.Items;
        if (list.Count != compared.Count)
        {
            return false;
        }
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            if (!list[i].Equals(compared[i]))
            {
                return false;
            }
        }
        return true;
    }

    public override int GetHashCode()
    {
        return ComputeHash(Items);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static int ComputeHash(IList<NullableText> list)
    {
        // An empty list hashes to 0.
        if (list.Count == 0)
        {
            return 0;
        }
        int count = list.Count;
        HashCodeBuilder hash = default(HashCodeBuilder);
        for (int i = 0; i < count; i++)
        {
            hash.Add(list[0].GetHashCode());
        }
        return hash.ToHashCode();
    }
}
