/*
 * Five shared styles, each sealed by the private constructor. The constructor adds one text entry
 * unless it is told not to, so Option2 to Option4 carry the entry, while Option1 and Option5 pass
 * false and have none.
 */
using System;

internal sealed partial class StyleCatalog : ModelBase, IPaperCatalog, ISizeProvider, IPrintable, IPageFormat
{
    public sealed class Style : NamedItem
    {
        Style(string name, bool withEntry = true) : base(name, Array.Empty<PropertyEntry>())
        {
            // The entry is added before Seal runs at the end of the constructor.
            if (withEntry)
                AddEntries(new PropertyEntry[] {new NamedValue(StringLookup.Get(-1128120954), new TextValue(StringLookup.Get(-1128120915)))});
            Seal();
        }
        public static Style Option1 = new Style(StringLookup.Get(-1128121082), false), Option2 = new Style(StringLookup.Get(-1128121036), true), Option3 = new Style(StringLookup.Get(-1128121056), true), Option4 = new Style(StringLookup.Get(-1128120884), true), Option5 = new Style(StringLookup.Get(-1128120839), false);
    }
}
