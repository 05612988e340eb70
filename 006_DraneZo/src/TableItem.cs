/// <summary>
/// Treats this item as one entry, at 1-based position edfm, of an array stored under a looked-up
/// key in the node collection edfl. Its value is the first name in that entry's state dictionary
/// other than one excluded name; it counts as flagged when the entry's current state name differs
/// from the excluded name. Selecting it rewrites the state of every entry in the array and records
/// the chosen name on the collection.
/// </summary>
internal sealed class TableItem : IItem2
{
    public override string GetLabel()
    {
        return base.GetLabel();
    }

    public override void SetLabel(string value)
    {
        base.SetLabel(value);
    }

    public override string GetValue()
    {
        return ResolveNodeValue(edfl, edfm);
    }

    public override void SetValue(string value)
    {
    }

    public override bool GetFlagged()
    {
        return IsSelectedAtIndex();
    }

    public override void SetFlagged(bool value)
    {
        if (value)
            SetSelectedAtIndex();
    }

    public override int GetIndex()
    {
        return edfm;
    }

    /// <summary>
    /// The index is 1-based, so entry index - 1 is read. An empty string is returned when the entry
    /// has no state dictionary or no key other than the excluded name; e.g. keys X then Y, with X
    /// excluded, give Y.
    /// </summary>
    internal static string ResolveNodeValue(INamedNodeCollection nodes, int index)
    {
        PdfObject state;
        string result = string.Empty;
        state = nodes[StringTable5.Lookup(-845035597)].__n11a3872c28fcfe6b207b95d2()[index - 1].__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844715414)];
        if (state != null)
        {
            if (state.__nc2b89bead005e8517b410044())
            {
                PdfObject entries = state.__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844883899)];
                if (entries.__nc2b89bead005e8517b410044())
                {
                    foreach (string key in entries.__n60ce7a6f460d0f6727ed136b().Keys())
                    {
                        if (key != StringTable5.Lookup(-844176903))
                        {
                            result = key;
                            break;
                        }
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// The options entry at index - 1 is either a string itself or an array whose first element is
    /// a string; that string is returned. The result is null when the key is absent or the entry
    /// has neither shape.
    /// </summary>
    internal static string ReadLabelAt(INamedNodeCollection nodes, int index)
    {
        string result = null;
        if (nodes.Contains(StringTable5.Lookup(-844303784)))
        {
            PdfObject options = nodes[StringTable5.Lookup(-844303784)];
            if (options.__n5a785295b18b9d9dc573f12f() && options.__n11a3872c28fcfe6b207b95d2()[index - 1].__n7b8784d28dc028de0dd76309())
                result = options.__n11a3872c28fcfe6b207b95d2()[index - 1].__n2bc0fb4f47299868cbbc5282().__n6fd85fb603d67f9d864a4735();
            else if (options.__n5a785295b18b9d9dc573f12f() && options.__n11a3872c28fcfe6b207b95d2()[index - 1].__n5a785295b18b9d9dc573f12f() && options.__n11a3872c28fcfe6b207b95d2()[index - 1].__n11a3872c28fcfe6b207b95d2()[0].__n7b8784d28dc028de0dd76309())
                result = options.__n11a3872c28fcfe6b207b95d2()[index - 1].__n11a3872c28fcfe6b207b95d2()[0].__n2bc0fb4f47299868cbbc5282().__n6fd85fb603d67f9d864a4735();
        }

        return result;
    }

    /// <summary>
    /// Every entry is scanned, but only the one at position edfm - 1 can set the result. It must
    /// have a state that is a name other than the excluded name.
    /// </summary>
    internal bool IsSelectedAtIndex()
    {
        bool selected = false;
        IItemList3 items = edfl[StringTable5.Lookup(-845035597)].__n11a3872c28fcfe6b207b95d2();
        for (int i = 0; i < items.Count(); i++)
        {
            PdfObject state = items[i].__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844187925)];
            if (state != null && state.__n22c3d17b670bbdf580ffb342() && state.__n487f7410cdcd3a7db89440b4().__n66c50a9713a01a8922d97bdf() != StringTable5.Lookup(-844176903) && edfm - 1 == i)
                selected = true;
        }

        return selected;
    }

    /// <summary>
    /// Every entry other than the target gets the excluded name as its state. The target gets the
    /// first non-excluded key of its dictionary, or the excluded name if there is none.
    /// </summary>
    internal void SetSelectedAtIndex()
    {
        int i;
        PdfObject appearance;
        string selectedName = null;
        IItemList3 items = edfl[StringTable5.Lookup(-845035597)].__n11a3872c28fcfe6b207b95d2();
        for (i = 0; i < items.Count(); i++)
        {
            PdfObject item = items[i];
            string stateName = StringTable5.Lookup(-844176903);
            if (i == edfm - 1)
            {
                appearance = item.__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844715414)];
                if (appearance != null && appearance.__nc2b89bead005e8517b410044())
                {
                    PdfObject entries = appearance.__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844883899)];
                    if (entries.__nc2b89bead005e8517b410044())
                    {
                        foreach (string key in entries.__n60ce7a6f460d0f6727ed136b().Keys())
                        {
                            if (key != StringTable5.Lookup(-844176903))
                            {
                                stateName = key;
                                selectedName = key;
                                break;
                            }
                        }
                    }
                }
            }

            item.__n60ce7a6f460d0f6727ed136b().Set(StringTable5.Lookup(-844187925), new PdfName(stateName));
        }

        // Runs after the loop so the chosen name is known; selectedName stays null when the target
        // offered no key, and that null goes to PdfName as is.
        edfl.Set(StringTable5.Lookup(-844883851), new PdfName(selectedName));
    }
}
