/*
 * Keeps an ordered, never-empty list of attribute selectors plus an optional keyword tail.
 * Constructors and Add append selectors in argument order, ToString joins their text with the
 * tail, GetSpecifier adds up their specifiers, and AreEqual compares two lists item by item and
 * then by tail.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

internal sealed class ValueList2 : IEnumerable<IAttributeSelector>, ISelector, IEquatable<ISelector>
{
    /// <summary>
    /// Always holds at least one selector, since every constructor either seeds it or throws.
    /// </summary>
    private readonly NonEmptyList<IAttributeSelector> items;
    /// <summary>
    /// Null means no tail; it is appended only in ToString and compared in AreEqual.
    /// </summary>
    private KeywordChoice? tail;

    public ValueList2()
    {
        // The parameterless form seeds the list with default(NoneValue) rather than leaving it
        // empty.
        items = new NonEmptyList<IAttributeSelector>(default(NoneValue));
    }

    public ValueList2(IAttributeSelector first)
    {
        if (first == null)
        {
            throw new ArgumentNullException(StringResolver.GetString(-1069114167));
        }

        items = new NonEmptyList<IAttributeSelector>(first);
    }

    public ValueList2(IAttributeSelector first, IAttributeSelector second) : this(first, second, null, null)
    {
    }

    public ValueList2(IAttributeSelector first, IAttributeSelector second, IAttributeSelector third) : this(first, second, third, null)
    {
    }

    public ValueList2(IAttributeSelector first, IAttributeSelector second, IAttributeSelector third, IAttributeSelector fourth)
    {
        if (first == null)
        {
            throw new ArgumentNullException(StringResolver.GetString(-1069114170));
        }

        items = new NonEmptyList<IAttributeSelector>(first);
        // Null later arguments are skipped, so (a, null, c) stores [a, c] and Count returns 2.
        if (second != null)
        {
            items.Append(second);
        }

        if (third != null)
        {
            items.Append(third);
        }

        if (fourth != null)
        {
            items.Append(fourth);
        }
    }

    public ValueList2(IAttributeSelector first, IAttributeSelector second, IAttributeSelector third, IAttributeSelector fourth, IAttributeSelector fifth)
    {
        if (first == null)
        {
            throw new ArgumentNullException(StringResolver.GetString(-1069114157));
        }

        items = new NonEmptyList<IAttributeSelector>(first);
        if (second != null)
        {
            items.Append(second);
        }

        if (third != null)
        {
            items.Append(third);
        }

        if (fourth != null)
        {
            items.Append(fourth);
        }

        if (fifth != null)
        {
            items.Append(fifth);
        }
    }

    public ValueList2(IEnumerable<IAttributeSelector> selectors)
    {
        if (selectors == null)
        {
            throw new ArgumentNullException(StringResolver.GetString(-1069114136));
        }

        // Null entries are skipped; the first non-null one creates the list and the rest are
        // appended, so a sequence holding only nulls ends in the ArgumentException below.
        foreach (var selector in selectors)
        {
            if (selector == null)
            {
                continue;
            }

            if (items == null)
            {
                items = new NonEmptyList<IAttributeSelector>(selector);
            }
            else
            {
                items.Append(selector);
            }
        }

        if (items == null)
        {
            throw new ArgumentException(StringResolver.GetString(-1069114139), StringResolver.GetString(-1069114222));
        }
    }

    /// <summary>
    /// Chains to the single-selector constructor, so a null first selector throws before the tail
    /// is stored.
    /// </summary>
    public ValueList2(IAttributeSelector first, KeywordChoice tail) : this(first)
    {
        this.tail = tail;
    }

    public IEnumerator<IAttributeSelector> GetEnumerator()
    {
        return items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public override string ToString()
    {
        // The builder comes from a pool and Release returns the built text; items and tail are
        // written one after another with no separator.
        StringBuilder builder = StringBuilderPool.Acquire();
        foreach (var item in items)
        {
            builder.Append(item.ToString());
        }

        if (tail.HasValue)
        {
            builder.Append(tail.Value.ToString());
        }

        return StringBuilderPool.Release(builder);
    }

    public PackedBytes GetSpecifier()
    {
        // Starts from the default value and adds each item's specifier with the PackedBytes +
        // operator, in list order.
        var specifier = default(PackedBytes);
        for (int index = 0; index < items.GetCount(); index++)
        {
            specifier += items[index].GetSpecifier();
        }

        return specifier;
    }

    public int Count()
    {
        return items.GetCount();
    }

    public void Add(IAttributeSelector selector)
    {
        if (selector == null)
        {
            throw new ArgumentNullException(StringResolver.GetString(-1069114193));
        }

        // Add refuses NoneValue and LiteralValue selectors, a check the constructors do not make.
        if (selector is NoneValue)
        {
            throw new ArgumentException(StringResolver.GetString(-1069114204), StringResolver.GetString(-1069114285));
        }

        if (selector is LiteralValue)
        {
            throw new ArgumentException(StringResolver.GetString(-1069114264), StringResolver.GetString(-1069114356));
        }

        items.Append(selector);
    }

    public IAttributeSelector this[int index]
    {
        get
        {
            return items[index];
        }
    }

    public KeywordChoice? GetTail()
    {
        return tail;
    }

    public void SetTail(KeywordChoice? value)
    {
        tail = value;
    }

    public bool Equals(ISelector other)
    {
        // Delegates to a fresh StyleValueComparer on each call.
        return new StyleValueComparer().Equals(this, other);
    }

    internal static bool AreEqual(ValueList2 left, ValueList2 right)
    {
        if (ReferenceEquals(left, right))
        {
            return true;
        }

        if (left == null || right == null)
        {
            return false;
        }

        // Differing counts end the comparison before any item is compared.
        if (left.items.GetCount() != right.items.GetCount())
        {
            return false;
        }

        for (int index = 0; index < left.Count(); index++)
        {
            var leftItem = left[index];
            var rightItem = right[index];
            // Items are compared pairwise by position, so the same selectors in another order are
            // unequal.
            if (!StyleValueComparer.AreCompositeEqual(leftItem, rightItem))
            {
                return false;
            }
        }

        // Both tails present compares their values, exactly one present is unequal, and neither
        // present is equal; for example two lists [a] with no tail are equal, while [a] and [a]
        // plus a tail are not.
        if (left.tail.HasValue && right.tail.HasValue)
        {
            return left.tail.Value.Equals(right.tail.Value);
        }

        if (left.tail.HasValue != right.tail.HasValue)
        {
            return false;
        }

        return true;
    }
}
