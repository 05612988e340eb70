internal sealed partial class TextStyleTable : ModelBase, IPaperCatalog, ISizeProvider, IPrintable, IPageFormat, ILocalizable
{
    public sealed partial class TextStyle : NamedItem
    {
        /// <summary>
        /// Emphasis takes the same lookup id as MarkerTable's Secondary, so both get the same name.
        /// Neither field here is readonly.
        /// </summary>
        public static TextStyleTable.TextStyle Normal = new TextStyleTable.TextStyle(StringLookup.Get(-1128112542));
        public static TextStyleTable.TextStyle Emphasis = new TextStyleTable.TextStyle(StringLookup.Get(-1128123543));
    }
}
