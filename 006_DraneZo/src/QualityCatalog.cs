internal sealed partial class QualityCatalog : ModelBase, IPaperCatalog, ISizeProvider, IPrintable, IPageFormat, ILocalizable
{
    public sealed partial class Quality : NamedItem
    {
        /// <summary>
        /// Four shared, reassignable qualities; Option1 has the same lookup key as OrderCatalog's
        /// Option3 and OutputCatalog's Option5.
        /// </summary>
        public static Quality Option1 = new Quality(StringLookup.Get(-1128123543)), 
                          Option2 = new Quality(StringLookup.Get(-1128113680)), 
                          Option3 = new Quality(StringLookup.Get(-1128113764)), 
                          Option4 = new Quality(StringLookup.Get(-1128113783));
    }
}
