/*
 * Holds an optional list and three optional OffsetVector values, copied and compared field by
 * field.
 */
using System;
using System.Collections;
#pragma warning disable CS1591, CS0419, CS1574, CS1580, CS0618
namespace Aspose.Cells;
internal sealed class TextInsets
{
    internal ArrayList Items;
    internal OffsetVector PrimaryData;
    internal OffsetVector SecondaryData;
    internal OffsetVector TertiaryData;
    public TextInsets()
    {
    }
    /// <summary>
    /// Only the parts present in other are copied, each into a new container, and a field that is
    /// null in other keeps this instance's current value. Items receives the same element
    /// references, not copies of the elements.
    /// </summary>
    internal void CopyFrom(TextInsets other)
    {
        if (other.Items != null)
        {
            Items = new ArrayList();
            Items.AddRange(other.Items);
        }
        if (other.PrimaryData != null)
        {
            PrimaryData = new OffsetVector();
            PrimaryData.CopyFrom(other.PrimaryData);
        }
        if (other.SecondaryData != null)
        {
            SecondaryData = new OffsetVector();
            SecondaryData.CopyFrom(other.SecondaryData);
        }
        if (other.TertiaryData != null)
        {
            TertiaryData = new OffsetVector();
            TertiaryData.CopyFrom(other.TertiaryData);
        }
    }
    /// <summary>
    /// A field that is null on one side only makes the two differ. Items is compared by count
    /// alone, so lists of equal length with different elements still match, while the vectors are
    /// compared with IsSameAs. Two instances with all four fields null are equivalent.
    /// </summary>
    internal bool IsEquivalentTo(TextInsets other)
    {
        if (Items != null || other.Items != null)
        {
            if (Items != null && other.Items != null)
            {
                if (Items.Count != other.Items.Count)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        if (PrimaryData != null || other.PrimaryData != null)
        {
            if (PrimaryData != null && other.PrimaryData != null)
            {
                if (!PrimaryData.IsSameAs(other.PrimaryData))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        if (SecondaryData != null || other.SecondaryData != null)
        {
            if (SecondaryData != null && other.SecondaryData != null)
            {
                if (!SecondaryData.IsSameAs(other.SecondaryData))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        if (TertiaryData != null || other.TertiaryData != null)
        {
            if (TertiaryData != null && other.TertiaryData != null)
            {
                if (!TertiaryData.IsSameAs(other.TertiaryData))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        return true;
    }
}
