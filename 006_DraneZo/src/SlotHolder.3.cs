/*
 * Stores values by integer index at the cost of one field until a nonzero index is written:
 * storage holds either the index-0 value itself or a ValueHolder2 array whose slot 0 carries that
 * value. ReadFirst and WriteFirst hide which form is present, so GetValue, SetValue and index 0 of
 * the indexer act alike in both forms.
 */
using DraneZo;
using System;

internal sealed class SlotHolder
{
    private object storage;

    private static object ReadFirst(SlotHolder holder)
    {
        ValueHolder2[] slots = holder.storage as ValueHolder2[];
        if (slots == null)
        {
            return holder.storage;
        }
        return slots[0].Value;
    }

    private static void WriteFirst(SlotHolder holder, object value)
    {
        ValueHolder2[] slots = holder.storage as ValueHolder2[];
        if (slots == null)
        {
            holder.storage = value;
            return;
        }
        slots[0].Value = value;
    }

    public object GetValue()
    {
        return ReadFirst(this);
    }

    public void SetValue(object value)
    {
        WriteFirst(this, value);
    }

    [System.Runtime.CompilerServices.IndexerName("heyy")]
    public object this[int index]
    {
        get
        {
            if (index == 0)
            {
                return ReadFirst(this);
            }
            ValueHolder2[] slots = storage as ValueHolder2[];
            if (slots == null || (uint)index >= (uint)slots.Length || slots[index] == null)
            {
                return null;
            }
            return slots[index].Value;
        }
        set
        {
            if (index == 0)
            {
                WriteFirst(this, value);
                return;
            }
            ValueHolder2[] slots = storage as ValueHolder2[];
            if (slots == null)
            {
                if (value == null)
                {
                    return;
                }
                // The first non-null write at a nonzero index switches forms: with storage "a",
                // setting [2] to "b" builds three slots, moves "a" into slot 0 and puts "b" in
                // slot 2.
                slots = new ValueHolder2[index + 1];
                InitializeSlots(slots, index + 1);
                slots[0].Value = storage;
                storage = slots;
            }
            else if ((uint)index >= (uint)slots.Length)
            {
                // Null writes past the end are dropped instead of growing the array; Array.Resize
                // leaves the new slots null, and each is created only when written.
                if (value == null)
                {
                    return;
                }
                Array.Resize<ValueHolder2>(ref slots, index + 1);
                storage = slots;
            }
            if (slots[index] == null)
            {
                slots[index] = new ValueHolder2();
            }
            slots[index].Value = value;
        }
    }

    private void InitializeSlots(ValueHolder2[] slots, int count)
    {
        for (int i = 0; i < count; i++)
        {
            slots[i] = new ValueHolder2();
        }
    }
}
