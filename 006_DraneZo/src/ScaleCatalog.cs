internal sealed partial class ScaleCatalog : ModelBase, IPaperCatalog, ISizeProvider, IPrintable, IPageFormat, ILocalizable
{
    public sealed partial class Scale : NamedItem
    {
        /// <summary>
        /// Two shared scales named by StringLookup when the type initializes; the fields are
        /// reassignable.
        /// </summary>
        public static Scale First = new Scale(StringLookup.Get(-1128124757)),
                      Second = new Scale(StringLookup.Get(-1128126115));
    }
}
