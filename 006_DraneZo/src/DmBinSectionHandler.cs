/*
 * Holds the paper source for a section's first page and for its other pages, each as an
 * ExtensionList. ReadSprm fills them from two property codes by reading a signed 16-bit operand.
 * GetSheets returns both as named pairs, including unset ones, and GetRules always returns an
 * empty array.
 */
using System;
using System.Collections.Generic;

internal sealed class DmBinSectionHandler : IStyleCatalog
{
    private ExtensionList _firstPagePaperSource;

    private ExtensionList _otherPagePaperSource;

    public ExtensionList GetFirstBin()
    {
        return _firstPagePaperSource;
    }

    public void SetFirstBin(ExtensionList value)
    {
        _firstPagePaperSource = value;
    }

    public ExtensionList GetOtherBin()
    {
        return _otherPagePaperSource;
    }

    public void SetOtherBin(ExtensionList value)
    {
        _otherPagePaperSource = value;
    }

    internal bool ReadSprm(BlockItem item)
    {
        bool handled = true;
        // Returns false for any other code, leaving both fields unchanged, so the caller can see
        // the item was not handled here.
        switch ((SprmCode)item.GetSprm().GetCode())
        {
            case SprmCode.sprmSDmBinFirst:
                // The first two bytes of the operand are read as a signed 16-bit value and widened
                // to int; an operand shorter than two bytes makes BitConverter throw.
                _firstPagePaperSource = new ExtensionList((int)BitConverter.ToInt16(item.GetOperand(), 0));
                break;
            case SprmCode.sprmSDmBinOther:
                _otherPagePaperSource = new ExtensionList((int)BitConverter.ToInt16(item.GetOperand(), 0));
                break;
            default:
                handled = false;
                break;
        }

        return handled;
    }

    public NameValuePair2[] GetSheets()
    {
        List<NameValuePair2> list = new List<NameValuePair2>();
        // Both entries are always listed, even when a field is still null.
        list.Add(new NameValuePair2(StringTable5.Lookup(-844736165), (IValueHolder)_firstPagePaperSource));
        list.Add(new NameValuePair2(StringTable5.Lookup(-844724324), (IValueHolder)_otherPagePaperSource));
        return list.ToArray();
    }

    public ChildNode2[] GetRules()
    {
        return new ChildNode2[0];
    }
}
