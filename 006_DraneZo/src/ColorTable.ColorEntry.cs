internal sealed partial class ColorTable : ModelBase, IPaperCatalog, ISizeProvider, IPrintable, IPageFormat, ILocalizable
{
    public sealed partial class ColorEntry : NamedItem
    {
        /// <summary>
        /// Four shared read-only entries built once when the type initializes, each named by the
        /// string StringLookup returns for its integer id. Every use refers to the same instance.
        /// </summary>
        public static readonly ColorTable.ColorEntry Primary = new ColorTable.ColorEntry(StringLookup.Get(-1127412745));
        public static readonly ColorTable.ColorEntry Secondary = new ColorTable.ColorEntry(StringLookup.Get(-1127412792));
        public static readonly ColorTable.ColorEntry Accent = new ColorTable.ColorEntry(StringLookup.Get(-1128112587));
        public static readonly ColorTable.ColorEntry Highlight = new ColorTable.ColorEntry(StringLookup.Get(-1128112424));
    }
}
