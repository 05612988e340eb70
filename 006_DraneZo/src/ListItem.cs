/*
 * Produces the marker for one list entry, a bullet or a number, and lays it out as text positioned
 * beside the item. ListItem keeps a running itemNumber that each generated marker or laid-out
 * label advances. For numbered lists, successive calls therefore yield successive numbers, so
 * calls must follow the order of the items.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class ListItem
{
    public enum ListItemKind
    {
        UNDEFINED = 0,
        ITEMIZE = 1,
        ENUMERATE = 2,
        DESCRIPTION = 3
    }

    private readonly CacheHost host;
    private readonly ListItemKind itemKind;
    private int itemNumber;
    private readonly int itemIndex;

    public ListItem(CacheHost context, ListItemKind enumType, int index)
    {
        host = context;
        itemKind = enumType;
        itemIndex = index;
    }

    /// <summary>
    /// Itemized lists ask host.pageLayout for a marker with number -1, numbered lists ask
    /// host.itemDefaults with the current itemNumber, description lists get null, and UNDEFINED
    /// throws.
    /// </summary>
    public string GetMarkerText()
    {
        string text = null;
        switch (itemKind)
        {
            case ListItemKind.ITEMIZE:
                text = host.pageLayout.__nb6d67b05258f432081fe5815(itemIndex, -1);
                break;
            case ListItemKind.ENUMERATE:
                text = host.itemDefaults.__nb6d67b05258f432081fe5815(itemIndex, itemNumber);
                break;
            default:
                throw new ArgumentException("No symbol expected for this enum type :" + itemKind);
            case ListItemKind.DESCRIPTION:
                break;
        }
        // Runs for every kind that does not throw, so the counter also advances for description
        // items.
        itemNumber++;
        return text;
    }

    public ListItemKind GetKind()
    {
        return itemKind;
    }

    public int GetItemIndex()
    {
        return itemIndex;
    }

    public int GetItemNumber()
    {
        return itemNumber;
    }

    /// <summary>
    /// When contents is non-null it replaces the generated marker and is laid out in bold;
    /// otherwise only itemize and enumerate produce text, so a description item without contents
    /// returns null.
    /// </summary>
    public CommandResult BuildLayout(PointCoord metric, DefaultMode context, IList<CommandResult> contents)
    {
        ListItemKind kind = GetKind();
        if (kind == ListItemKind.UNDEFINED)
        {
            throw new ArgumentException("Enumeration type must be one of enum EnumType: " + kind + StringTable5.Lookup(-843788549));
        }
        CommandResult result = null;
        IGraphicsFactory factory = AppContext2.fzhg().__n0ad9d08ad6cacfc947e8ed34();
        switch (kind)
        {
            case ListItemKind.ITEMIZE:
            case ListItemKind.ENUMERATE:
                if (contents == null)
                {
                    string marker = GetMarkerText();
                    result = factory.CreateTextLayout(marker, context.bsoo(), metric.ggjk, metric.ggjl, context.bsqc(), context.bspm(), context.bspl());
                }
                break;
        }
        if (contents != null)
        {
            result = factory.CreateTextLayout(contents, metric.ggjk, metric.ggjl, context.bspk(), FontStyle.Bold, context.bspl());
            itemNumber++;
        }
        if (result == null)
        {
            return null;
        }
        // Markers are moved left into the margin: with a width of 10, a bullet shifts by -9 and a
        // number by -12, leaving a 2-unit gap before the item text.
        switch (kind)
        {
            case ListItemKind.ITEMIZE:
            {
                float width = TextUtils.GetWidth(result) - 1f;
                TextUtils.ShiftX(result, 0f - width);
                break;
            }
            case ListItemKind.ENUMERATE:
            {
                float width = TextUtils.GetWidth(result) + 2f;
                TextUtils.ShiftX(result, 0f - width);
                break;
            }
            case ListItemKind.DESCRIPTION:
                // A description label sits inline instead, so its width is added to metric.ggjk
                // for the text that follows it.
                metric.ggjk += TextUtils.GetWidth(result);
                break;
        }
        return result;
    }
}
