/*
 * Holds the two printer bin values of a section: one for the first page and one for the remaining
 * pages. ApplyProperty fills them from sprm entries. BuildEntries exposes them as a pair of
 * labelled descriptors, and BuildLinkEntries supplies no links.
 */
using System;
using System.Collections.Generic;

internal sealed class BinTableRecord : IResources
{
    private CounterValue2 firstPageTray;
    private CounterValue2 otherPagesTray;

    public CounterValue2 GetFirstBin()
    {
        return firstPageTray;
    }

    public void SetFirstBin(CounterValue2 value)
    {
        firstPageTray = value;
    }

    public CounterValue2 GetOtherBin()
    {
        return otherPagesTray;
    }

    public void SetOtherBin(CounterValue2 value)
    {
        otherPagesTray = value;
    }

    /// <summary>
    /// Only the two bin sprms are handled. Any other operation returns false and leaves both fields
    /// untouched.
    /// </summary>
    internal bool ApplyProperty(SprmEntry attribute)
    {
        bool result = true;
        SprmOperation operation = (SprmOperation)attribute.GetSprm().ewso();
        if (operation == SprmOperation.sprmSDmBinFirst)
        {
            // Reads the first two bytes of the entry's data as a signed 16-bit value and widens it
            // to int. Data shorter than two bytes makes BitConverter throw.
            firstPageTray = new CounterValue2((int)BitConverter.ToInt16(attribute.ToBytes(), 0));
        }
        else if (operation == SprmOperation.sprmSDmBinOther)
        {
            otherPagesTray = new CounterValue2((int)BitConverter.ToInt16(attribute.ToBytes(), 0));
        }
        else
        {
            result = false;
        }

        return result;
    }

    public ItemDescriptor2[] BuildEntries()
    {
        List<ItemDescriptor2> entries = new List<ItemDescriptor2>();
        entries.Add(new ItemDescriptor2(StringDecoder2.GetString(1580726392), (IIdentified2)firstPageTray));
        entries.Add(new ItemDescriptor2(StringDecoder2.GetString(1580672697), (IIdentified2)otherPagesTray));
        return entries.ToArray();
    }

    /// <summary>
    /// There are never any link entries; every call returns an empty array.
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[0];
    }
}
