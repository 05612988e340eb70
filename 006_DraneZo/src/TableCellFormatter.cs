/*
 * Holds a table cell's preferred width and its left, right and bottom margins. These are filled
 * from cell-padding sprms and written out either as link entries or as RTF container items.
 * TryReadCellPadding accepts only the two padding operations. Byte 3 of the sprm bytes is a bit
 * mask that says which of the four values the sprm sets, and every value it sets shares the type
 * in byte 4 and the 16-bit width at offset 5. Any accepted sprm sets HasPadding, even when no mask
 * bit is set.
 */
using System;
using System.Collections.Generic;

internal sealed class TableCellFormatter : TableCellBase, IResources
{
    private TableWidthProperty preferredWidth;
    private TableWidthProperty leftCellMargin;
    private TableWidthProperty rightCellMargin;
    private TableWidthProperty bottomCellMargin;
    private bool hasPadding;

    public TableWidthProperty GetPreferredWidth()
    {
        return preferredWidth;
    }
    public void SetPreferredWidth(TableWidthProperty preferredWidth)
    {
        this.preferredWidth = preferredWidth;
    }
    public TableWidthProperty GetLeftCellMargin()
    {
        return leftCellMargin;
    }
    public void SetLeftCellMargin(TableWidthProperty leftCellMargin)
    {
        this.leftCellMargin = leftCellMargin;
    }
    public TableWidthProperty GetRightCellMargin()
    {
        return rightCellMargin;
    }
    public void SetRightCellMargin(TableWidthProperty rightCellMargin)
    {
        this.rightCellMargin = rightCellMargin;
    }
    public TableWidthProperty GetBottomCellMargin()
    {
        return bottomCellMargin;
    }
    public void SetBottomCellMargin(TableWidthProperty bottomCellMargin)
    {
       this.bottomCellMargin = bottomCellMargin;
    }
    internal bool TryReadCellPadding(SprmEntry sprm)
    {
        bool result = true;
        // The sprm code is cast to SprmOperation; any other code returns false and leaves every
        // field unchanged.
        SprmOperation operation = (SprmOperation)sprm.GetSprm().GetCode();
        if (operation == SprmOperation.sprmTCellPadding ||
                operation == SprmOperation.sprmTCellPaddingDefault)
        {
            // Bits 1, 2, 4 and 8 select the preferred width and the left, right and bottom
            // margins; a flags byte of 6 (2 | 4) sets the left and right margins to the same value
            // and leaves the other two as they were.
            byte flags = sprm.ToBytes()[3];
            if ((flags & (byte)(1)) == 1)
            {
                // BitConverter reads the width from bytes 5 and 6 in the machine's byte order.
                preferredWidth = new TableWidthProperty((TableWidthProperty.WtableWidthPropertyType)sprm.ToBytes()[4], BitConverter.ToInt16(sprm.ToBytes(), 5));
            }
            if ((flags & (byte)(2)) == 2)
            {
                leftCellMargin = new TableWidthProperty((TableWidthProperty.WtableWidthPropertyType)sprm.ToBytes()[4], BitConverter.ToInt16(sprm.ToBytes(), 5));
            }
            if ((flags & (byte)(4)) == 4)
            {
                rightCellMargin = new TableWidthProperty((TableWidthProperty.WtableWidthPropertyType)sprm.ToBytes()[4], BitConverter.ToInt16(sprm.ToBytes(), 5));
            }
            if ((flags & (byte)(8)) == 8)
            {
                bottomCellMargin = new TableWidthProperty((TableWidthProperty.WtableWidthPropertyType)sprm.ToBytes()[4], BitConverter.ToInt16(sprm.ToBytes(), 5));
            }
        }
        else
        {
            result = false;
        }
        // hasPadding is only ever set to true in this class, never cleared.
        if (result && (!hasPadding))
        {
            hasPadding = true;
        }
        return result;
    }
    public bool HasPadding()
    {
        return hasPadding;
    }

    /// <summary>
    /// There are no plain entries; this type reports its values only as link entries.
    /// </summary>
    public ItemDescriptor2[] BuildEntries()
    {
        return (new ItemDescriptor2[0]);
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        List<ItemDescriptor4> res = new List<ItemDescriptor4>();
        // All four values are always added, in the order preferred width, left, right, bottom,
        // including values that are still null.
        res.Add(new ItemDescriptor4(StringDecoder2.GetString(1580697898), this.preferredWidth));
        res.Add(new ItemDescriptor4(StringDecoder2.GetString(1580725851), this.leftCellMargin));
        res.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719880), this.rightCellMargin));
        res.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719903), this.bottomCellMargin));
        return res.ToArray();
    }

    internal void WriteCellProperties(RtfContainer container)
    {
        // Unlike BuildLinkEntries, only values that have been set become container items, each
        // under its own fixed name.
        if (preferredWidth != null)
        {
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580724495), BindingInfo.GetWidthPropertySpecified(preferredWidth.GetWidthType(), preferredWidth.GetWidth().GetValue())));
        }
        if (leftCellMargin != null)
        {
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580724566), BindingInfo.GetWidthPropertySpecified(leftCellMargin.GetWidthType(), leftCellMargin.GetWidth().GetValue())));
        }
        if (rightCellMargin != null)
        {
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580724555), BindingInfo.GetWidthPropertySpecified(rightCellMargin.GetWidthType(), rightCellMargin.GetWidth().GetValue())));
        }
        if (bottomCellMargin != null)
        {
            container.AddItem(new TextDefaults(StringDecoder2.GetString(1580724579), BindingInfo.GetWidthPropertySpecified(bottomCellMargin.GetWidthType(), bottomCellMargin.GetWidth().GetValue())));
        }
    }
}
