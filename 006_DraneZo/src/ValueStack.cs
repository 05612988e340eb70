/*
 * Stack built on ObjectArrayList's Items array and Size count, with the top at index Size - 1.
 * Append accepts only ProtocolMessage instances, while PushFloat and PushString wrap their values
 * and add them through the base Append, bypassing that check. Other helpers peek at a depth from
 * the top, pop, count the items above the nearest TextToken2, and save or restore a count as a
 * mark.
 */
using System;

internal class ValueStack : ObjectArrayList
{

    protected internal int mark = -1;

    public ValueStack()
    {
    }

    /// <summary>
    /// Null items and items that are not ProtocolMessage throw ArgumentException; for the latter,
    /// the message includes the item's text.
    /// </summary>
    public override Object Append(Object item)
    {
        if (item == null)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581228305));
        }
        if (!(item is ProtocolMessage))
        {
            throw new ArgumentException(StringDecoder2.GetString(1581228484) + (item != null ? item.ToString() : null));
        }

        return base.Append(item);
    }

    public virtual Object PushFloat(float value)
    {
        return base.Append(new NumericValue5((double)value));
    }

    public virtual Object PushString(string value)
    {
        return base.Append(new StringLiteral(value));
    }

    public virtual ProtocolMessage PopExpression()
    {
        ProtocolMessage result = (ProtocolMessage)Peek();
        return result;
    }

    /// <summary>
    /// Depth 0 is the top. For example, with Size 3, depth 1 returns Items[1], and depth 3 or more
    /// returns null.
    /// </summary>
    public virtual ProtocolMessage PeekExpression(int depth)
    {
        if (depth >= Size)
        {
            return null;
        }
        return (ProtocolMessage)Items[Size - depth - 1];
    }

    /// <summary>
    /// An empty stack returns null instead of throwing. The popped slot is not cleared.
    /// </summary>
    public override Object Pop()
    {
        if (Size == 0)
        {
            return null;
        }
        Size--;
        return Items[Size];
    }

    public virtual ProtocolMessage PopTyped()
    {
        return (ProtocolMessage)Pop();
    }

    /// <summary>
    /// Compares with Equals over the first Size slots only and returns the first match, or -1.
    /// </summary>
    public override int IndexOf(object item)
    {

        int findIndex = -1;
        for (int i = 0; i < Size; i++)
        {
            if (Items[i].Equals(item))
            {
                findIndex = i;
                break;
            }
        }
        return findIndex;
    }

    public override object Replace(int index, object item)
    {
        if (index > -1 && index < Items.Length)
        {

            object oldValue = Items[index];
            Items[index] = item;
            return oldValue;
        }
        throw new IndexOutOfRangeException();
    }

    /// <summary>
    /// Returns how many items lie above the topmost TextToken2, or -1 if there is none; for
    /// example, [keyword, a, b] gives 2.
    /// </summary>
    public virtual int CountUntilKeyword()
    {
        int findIndex = 0;
        int ptr = Size - 1;
        // The scan runs down to index 0, so the bottom item is also tested as a keyword.
        while (ptr >= 0 && !(Items[ptr] is TextToken2))
        {
            ptr--;
            findIndex++;
        }
        return ptr < 0 ? -1 : findIndex;
    }

    public virtual TextToken2 PopKeyword()
    {
        TextToken2 result = (TextToken2)base.Pop();
        return result;
    }

    public virtual void SaveMark()
    {
        mark = Size;
        SetCount(mark);
    }

    /// <summary>
    /// Does nothing when no mark is saved. Otherwise it truncates to the saved count and clears the
    /// mark, so each mark is used once.
    /// </summary>
    public virtual void RestoreMark()
    {

        if (mark >= 0)
        {
            SetCount(mark);
            mark = -1;
        }
    }

    /// <summary>
    /// Copies the bottom target.Count() items, from index 0 upward, into the matching target
    /// positions.
    /// </summary>
    public virtual void CopyTo(PayloadNode2 target)
    {
        for (int i = 0; i < target.Count(); i++)
        {
            target.SetElement(i, (ProtocolMessage)Items[i]);
        }
    }

    public virtual void ClearStack()
    {
    }

}
