/// <summary>
/// Adapts one entry of a PdfDictionary's array, picked by the 1-based index cfpy, to the jwb cell
/// interface. CellValue and IsSelected read that entry's state names through GetCellText and
/// HasFollowingValue. Assigning IsSelected rewrites every entry's state through ApplyLinkTarget.
/// </summary>
internal sealed class WorksheetCellAdapter : jwb
{
    public override string Label
    {
        get { return base.Label; }
        set { base.Label = value; }
    }

    public override string CellValue
    {
        get { return GetCellText(cfpx, cfpy); }
        // The setter stores nothing.
        set { }
    }

    public override bool IsSelected
    {
        get { return HasFollowingValue(); }
        // The assigned value is not read; any assignment runs ApplyLinkTarget.
        set { ApplyLinkTarget(); }
    }

    public override int ColumnIndex
    {
        get { return cfpy; }
    }

    internal static string GetCellText(PdfDictionary dictionary, int index)
    {
        var result = string.Empty;
        // index is 1-based and selects the array entry at index - 1.
        var action = dictionary[StringTable.xlq(-319946182)].__n20358d2791b6c8e9ca6f3fbb()[index - 1].__n3528b50e1bc61be996ff9dc5()[StringTable.xlq(-320258026)];
        if (action != null)
            if (action.__n1dc0504c5d5e458868a5d457())
            {
                var entries = action.__n3528b50e1bc61be996ff9dc5()[StringTable.xlq(-319926226)];
                if (entries.__n1dc0504c5d5e458868a5d457())
                    foreach (var key in entries.__n3528b50e1bc61be996ff9dc5().__n8672832d1a70d355af38646f())
                        if (key != StringTable.xlq(-320257688))
                        {
                            result = key;
                            break;
                        }
            }
        return result;
    }

    internal static string GetCellFormula(PdfDictionary dictionary, int index)
    {
        // Unlike GetCellText, this returns null when no branch matches.
        string result = null;
        if (dictionary.__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320594017)))
        {
            // Two layouts are accepted: either the entry itself passes
            // __n56c79f5e72a1baeb48aab041, or the entry is an array whose first element does.
            if (dictionary[StringTable.xlq(-320594017)].__nfdce04d3dd31e2d63219e2f8() && dictionary[StringTable.xlq(-320594017)].__n20358d2791b6c8e9ca6f3fbb()[index - 1].__n56c79f5e72a1baeb48aab041())
                result = dictionary[StringTable.xlq(-320594017)].__n20358d2791b6c8e9ca6f3fbb()[index - 1].__n3e4720b808afe0dccc5c3320().__nc5b42f8ed7b609d9208739a4();
            else if (dictionary[StringTable.xlq(-320594017)].__nfdce04d3dd31e2d63219e2f8() && dictionary[StringTable.xlq(-320594017)].__n20358d2791b6c8e9ca6f3fbb()[index - 1].__nfdce04d3dd31e2d63219e2f8() && dictionary[StringTable.xlq(-320594017)].__n20358d2791b6c8e9ca6f3fbb()[index - 1].__n20358d2791b6c8e9ca6f3fbb()[0].__n56c79f5e72a1baeb48aab041())
                result = dictionary[StringTable.xlq(-320594017)].__n20358d2791b6c8e9ca6f3fbb()[index - 1].__n20358d2791b6c8e9ca6f3fbb()[0].__n3e4720b808afe0dccc5c3320().__nc5b42f8ed7b609d9208739a4();
        }

        return result;
    }

    internal bool HasFollowingValue()
    {
        bool found = false;
        EntryList entries = cfpx[StringTable.xlq(-319946182)].__n20358d2791b6c8e9ca6f3fbb();
        for (int i = 0; i < entries.__nd7828c27a9950e3f9d8c71e3(); i++)
        {
            var value = entries[i].__n3528b50e1bc61be996ff9dc5()[StringTable.xlq(-320257700)];
            // Only the entry at cfpy - 1 can set found; the others are visited but never change
            // the result.
            if (value != null && value.__n8783b757530fa56da59a1ea8() && value.__nff6f9ca1dd087663197591ee().__nb38f7ed8af0cc22009c6f7bb() != StringTable.xlq(-320257688) && cfpy - 1 == i)
                found = true;
        }

        return found;
    }

    internal void ApplyLinkTarget()
    {
        string selected = null;
        EntryList entries = cfpx[StringTable.xlq(-319946182)].__n20358d2791b6c8e9ca6f3fbb();
        for (int i = 0; i < entries.__nd7828c27a9950e3f9d8c71e3(); i++)
        {
            var entry = entries[i];
            // Every entry defaults to the excluded name, so after this loop at most one entry, the
            // one at cfpy - 1, holds another name.
            string state = StringTable.xlq(-320257688);
            if (i == cfpy - 1)
            {
                // This uses the same lookup path and exclusion as GetCellText, so the name written
                // here matches what CellValue returns for this entry.
                var action = entry.__n3528b50e1bc61be996ff9dc5()[StringTable.xlq(-320258026)];
                if (action != null && action.__n1dc0504c5d5e458868a5d457())
                {
                    var states = action.__n3528b50e1bc61be996ff9dc5()[StringTable.xlq(-319926226)];
                    if (states.__n1dc0504c5d5e458868a5d457())
                        foreach (var key in states.__n3528b50e1bc61be996ff9dc5().__n8672832d1a70d355af38646f())
                            if (key != StringTable.xlq(-320257688))
                            {
                                state = key;
                                selected = key;
                                break;
                            }
                }
            }
            // HasFollowingValue reads this same key and compares it with the excluded name.
            entry.__n3528b50e1bc61be996ff9dc5().__neb61de4dcd04124125b0d052(StringTable.xlq(-320257700), new NameObject(state));
        }
        // selected stays null when the chosen entry offers no other name, and that null is stored
        // wrapped as it is.
        cfpx.__neb61de4dcd04124125b0d052(StringTable.xlq(-319925987), new NameObject(selected));
    }
}
