internal sealed partial class SideCatalog : ModelBase, IPaperCatalog, ISizeProvider, IPrintable, IPageFormat, ILocalizable
{
    public sealed partial class Side : NamedItem
    {
        /// <summary>
        /// Two shared sides named by looked-up text at type initialization; both fields are
        /// reassignable.
        /// </summary>
        public static Side First = new Side(StringLookup.Get(-1128124728)), Second = new Side(StringLookup.Get(-1128124687));
    }
}
