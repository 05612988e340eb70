/*
 * Three shared modes, each sealed by the private constructor. Only Option3 gets the single text
 * entry, which is added before Seal runs.
 */
using System;

internal sealed class ModeCatalog : ModelBase, IPaperCatalog, ISizeProvider, IPrintable, IPageFormat
{
    public sealed class Mode : NamedItem
    {
        Mode(string name, bool withEntry = false) : base(name, Array.Empty<PropertyEntry>())
        {
            if (withEntry)
                AddEntries(new PropertyEntry[] {new NamedValue(StringLookup.Get(-1128124247), new TextValue(StringLookup.Get(-1128123571)))});
            Seal();
        }
        public static Mode Option1 = new Mode(StringLookup.Get(-1128123543), false), Option2 = new Mode(StringLookup.Get(-1128123624), false), Option3 = new Mode(StringLookup.Get(-1128123641), true);
    }
}
