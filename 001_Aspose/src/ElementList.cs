/*
 * Presents an ArrayList of formula values as a grid buffer and never modifies that list.
 * Edit-style methods build a new array from a slice of the list plus other values. The result
 * becomes a TermList when the whole list (or, in Blit, the whole source) is kept, and otherwise
 * goes through ValueConverter2. The search methods look for items that do not match a value, and
 * Transform turns a run of items into doubles.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Text;
#pragma warning disable 1591

internal sealed class ElementList : IGridBuffer
{
    /// <summary>
    /// This is the list passed to the constructor, not a copy. Items are cast to FormulaValue2 on
    /// each read, so every element must be one.
    /// </summary>
    private readonly ArrayList items;

    public ElementList(ArrayList items)
    {
        this.items = items;
    }

    [SpecialName]
    public ValueKind Table() => ValueKind.Array;

    [SpecialName]
    public int Rank() => this.items.Count;

    /// <summary>
    /// A single item prints as [x]. Otherwise the output is the count and a table string, then up
    /// to four comma-separated items, or only the first and last items around another table string
    /// when there are five or more. The list must be non-empty, because the first item is read in
    /// every branch.
    /// </summary>
    public void Dump(StringBuilder builder)
    {
        if (this.items.Count == 1)
        {
            builder.Append('[');
            builder.Append(this.items[0]);
            builder.Append(']');
        }
        else
        {
            builder.Append(NumberFormatter.Format(this.items.Count));
            builder.Append(StringTable.Get(-301450208));
            if (this.items.Count < 5)
            {
                builder.Append(this.items[0]);
                for (int index = 1; index < this.items.Count; ++index)
                {
                    builder.Append(',');
                    builder.Append(this.items[index]);
                }
            }
            else
            {
                builder.Append(this.items[0]);
                builder.Append(StringTable.Get(-301450209));
                builder.Append(this.items[this.items.Count - 1]);
            }
            builder.Append(']');
        }
    }

    /// <summary>
    /// Only compares: returns whether value matches the stored item and leaves the list unchanged.
    /// </summary>
    public bool TrySet(int index, FormulaValue2 value) => value.Matches((FormulaValue2) this.items[index]);

    /// <summary>
    /// Takes list items [start, end) and values [valueStart, valueEnd); append puts the list part
    /// first. For example, with start 1, end 3, two values and append set, the result is item1,
    /// item2, v0, v1.
    /// </summary>
    public IGridBuffer Fill(int start, int end, FormulaValue2[] values, int valueStart, int valueEnd, bool append)
    {
        int num1 = valueEnd - valueStart;
        int num2 = end - start;
        FormulaValue2[] objArray = new FormulaValue2[num2 + num1];
        if (append)
        {
            this.items.CopyTo(start, (Array) objArray, 0, num2);
            Array.Copy((Array) values, valueStart, (Array) objArray, num2, num1);
        }
        else
        {
            Array.Copy((Array) values, valueStart, (Array) objArray, 0, num1);
            this.items.CopyTo(start, (Array) objArray, num1, num2);
        }
        // Only a full-list slice is wrapped directly as a TermList.
        return start == 0 && num2 == this.items.Count ? (IGridBuffer) new TermList(objArray) : ValueConverter2.BuildArrayFromRange(objArray, 0, objArray.Length, (FormulaValue2) null);
    }

    /// <summary>
    /// Same layout as Fill, but the second part comes from another buffer's CopyTo.
    /// </summary>
    public IGridBuffer Blit(int start, int end, IGridBuffer source, int sourceStart, int sourceEnd, bool append)
    {
        int num1 = sourceEnd - sourceStart;
        int num2 = end - start;
        FormulaValue2[] objArray = new FormulaValue2[num2 + num1];
        if (append)
        {
            this.items.CopyTo(start, (Array) objArray, 0, num2);
            source.CopyTo(sourceStart, objArray, num2, num1);
        }
        else
        {
            source.CopyTo(sourceStart, objArray, 0, num1);
            this.items.CopyTo(start, (Array) objArray, num1, num2);
        }
        // A TermList is built when either side was taken whole.
        return start == 0 && num2 == this.items.Count || sourceStart == 0 && num1 == source.Rank() ? (IGridBuffer) new TermList(objArray) : ValueConverter2.BuildArrayFromRange(objArray, 0, objArray.Length, (FormulaValue2) null);
    }

    /// <summary>
    /// Like Fill, but the added part is count copies of one value.
    /// </summary>
    public IGridBuffer SetRange(int start, int end, FormulaValue2 value, int count, bool append)
    {
        int num = end - start;
        FormulaValue2[] objArray = new FormulaValue2[num + count];
        if (append)
        {
            this.items.CopyTo(start, (Array) objArray, 0, num);
            // Several copies are filled in one call. A single copy goes into the last slot, or
            // into the first slot in the else branch.
            if (count > 1)
                ArrayUtil.FillObjects((object[]) objArray, objArray.Length - count, objArray.Length, (object) value);
            else
                objArray[objArray.Length - 1] = value;
        }
        else
        {
            if (count > 1)
                ArrayUtil.FillObjects((object[]) objArray, 0, count, (object) value);
            else
                objArray[0] = value;
            this.items.CopyTo(start, (Array) objArray, count, num);
        }
        return start == 0 && num == this.items.Count ? (IGridBuffer) new TermList(objArray) : ValueConverter2.BuildArrayFromRange(objArray, 0, objArray.Length, (FormulaValue2) null);
    }

    public IGridBuffer Slice(int start, int length)
    {
        // A full-range request returns this same instance.
        if (start == 0 && length == this.items.Count)
            return (IGridBuffer) this;
        FormulaValue2[] array = new FormulaValue2[length];
        this.items.CopyTo(start, (Array) array, 0, length);
        return ValueConverter2.BuildArrayFromRange(array, 0, array.Length, (FormulaValue2) null);
    }

    /// <summary>
    /// Returns the first index at or after start whose item does not match, or -1 if none is found.
    /// For items a, a, b and value a, start 0 gives 2.
    /// </summary>
    public int IndexOf(int start, FormulaValue2 value)
    {
        if (!value.Matches((FormulaValue2) this.items[start]))
            return start;
        ++start;
        for (; start < this.items.Count; ++start)
        {
            if (!value.Matches((FormulaValue2) this.items[start]))
                return start;
        }
        return -1;
    }

    /// <summary>
    /// Mirror of IndexOf: scans downward from start to 0.
    /// </summary>
    public int LastIndexOf(int start, FormulaValue2 value)
    {
        if (!value.Matches((FormulaValue2) this.items[start]))
            return start;
        --start;
        for (; start > -1; --start)
        {
            if (!value.Matches((FormulaValue2) this.items[start]))
                return start;
        }
        return -1;
    }

    public FormulaValue2 ItemAt(int index) => (FormulaValue2) this.items[index];

    public Token2 Project(int index, EvalContext2 context) => ((FormulaValue2) this.items[index]).Project(context);

    public object Evaluate(int index, EvalContext3 context) => ((FormulaValue2) this.items[index]).Evaluate(context);

    public void Describe(int index, StringBuilder builder, FormatOptions options) => ((FormulaValue2) this.items[index]).Describe(builder, options);

    public void CopyTo(int index, FormulaValue2[] target, int targetIndex, int count) => this.items.CopyTo(index, (Array) target, targetIndex, count);

    /// <summary>
    /// An error item ends the call when HasBorder is set, returning GetBorderColor if it is
    /// non-null and otherwise the item itself. A failed conversion returns GetBackground when that
    /// is non-null.
    /// </summary>
    public FormulaValue2 Transform(int start, double[] values, int offset, int count, EvalContext3 context, GraphicStyleFlags flags)
    {
        ConversionMode dataMode = flags.GetStyle();
        bool flag1 = flags.GetBackground() != null;
        bool flag2 = flags.HasBorder();
        // Packed mode writes numbers one after another from offset, and skipped items leave no
        // gap. For items 1, x, 3 where x fails to convert and there is no background, values gets
        // 1 and 3 and the result is 2.
        if (flags.IsLocked())
        {
            int index1 = offset;
            for (int index2 = 0; index2 < count; ++index2)
            {
                FormulaValue2 item = (FormulaValue2) this.items[index2 + start];
                if (item.IsError())
                {
                    if (flag2)
                    {
                        ErrorValue error = flags.GetBorderColor();
                        if (error != null)
                            return (FormulaValue2) error;
                        return item;
                    }
                }
                else if (item.IsNumber())
                    values[index1++] = ((NumberValue) item).GetValue();
                else
                {
                    NumberValue number = item.ToNumber(context, dataMode);
                    if (number != null)
                        values[index1++] = number.GetValue();
                    else if (flag1)
                        return flags.GetBackground();
                }
            }
            return (FormulaValue2) new NumberValue(index1 - offset);
        }
        // Positional mode writes item i to values[offset + i] and leaves skipped slots unchanged.
        // An error item that does not end the call still reaches the number checks below.
        for (int index = 0; index < count; ++index)
        {
            FormulaValue2 item = (FormulaValue2) this.items[index + start];
            if (item.IsError())
            {
                if (flag2)
                {
                    ErrorValue error = flags.GetBorderColor();
                    if (error != null)
                        return (FormulaValue2) error;
                    return item;
                }
            }
            if (item.IsNumber())
                values[index + offset] = ((NumberValue) item).GetValue();
            else
            {
                NumberValue number = item.ToNumber(context, dataMode);
                if (number != null)
                    values[index + offset] = number.GetValue();
                else if (flag1)
                    return flags.GetBackground();
            }
        }
        return (FormulaValue2) new NumberValue(count);
    }
}
