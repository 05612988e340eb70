internal sealed partial class ColorCatalog : ModelBase, IPaperCatalog, ISizeProvider, IPrintable, IPageFormat, ILocalizable
{
    public sealed partial class ColorMode : NamedItem
    {
        /// <summary>
        /// Four shared ColorMode instances named by StringLookup text at type initialization. The
        /// fields are not readonly, so any code with access can replace them.
        /// </summary>
        public static ColorMode Option1 = new ColorMode(StringLookup.Get(-1128123543)),
                         Option2 = new ColorMode(StringLookup.Get(-1128124583)),
                         Option3 = new ColorMode(StringLookup.Get(-1128124602)),
                         Option4 = new ColorMode(StringLookup.Get(-1128124553));
    }
}
