/*
 * Defines the shared flag sets of the catalog. Each FlagSet is named by looked-up text. When it is
 * flagged, it gets one entry, the single shared FlagEntry object. Option14 is the only one built
 * unflagged, so it starts with no entries.
 */
using System;

internal sealed partial class FlagCatalog : ModelBase, IPaperCatalog, ISizeProvider, IPrintable, IPageFormat
{
    public sealed partial class FlagEntry : NamedValue, IFlagEntry, PropertyEntry, IPrintable
    {
        /// <summary>
        /// This one object is reused by every flagged FlagSet, so they all hold the same entry.
        /// </summary>
        public static FlagEntry Instance = new FlagEntry();
    }
    public sealed class FlagSet : NamedItem
    {
        /// <summary>
        /// The constructor is private, so the static options below are the only instances; flagged
        /// defaults to true.
        /// </summary>
        FlagSet(string name, bool flagged = true) : base(name, Array.Empty<PropertyEntry>())
        {
            if (flagged)
                AddEntries(new PropertyEntry[] {FlagEntry.Instance});
        }
        /// <summary>
        /// Every option passes true except Option14, which passes false.
        /// </summary>
        public static FlagSet Option1 = new FlagSet(StringLookup.Get(-1128123490), true), Option2 = new FlagSet(StringLookup.Get(-1128123503), true),
                        Option3 = new FlagSet(StringLookup.Get(-1128123462), true), Option4 = new FlagSet(StringLookup.Get(-1128123479), true),
                        Option5 = new FlagSet(StringLookup.Get(-1128123819), true), Option6 = new FlagSet(StringLookup.Get(-1128123837), true),
                        Option7 = new FlagSet(StringLookup.Get(-1128123791), true), Option8 = new FlagSet(StringLookup.Get(-1128123884), true),
                        Option9 = new FlagSet(StringLookup.Get(-1128123843), true), Option10 = new FlagSet(StringLookup.Get(-1128123869), true),
                        Option11 = new FlagSet(StringLookup.Get(-1128123701), true), Option12 = new FlagSet(StringLookup.Get(-1128123654), true),
                        Option13 = new FlagSet(StringLookup.Get(-1128123674), true), Option14 = new FlagSet(StringLookup.Get(-1128123543), false);
    }
}
