internal sealed partial class OutputCatalog : ModelBase, IPaperCatalog, ISizeProvider, IPrintable
{
    public sealed partial class OutputBin : NamedItem
    {
        /// <summary>
        /// Five read-only shared bins; Option5 uses the same lookup key as Option1 of both the
        /// Quality and Mode catalogs.
        /// </summary>
        public static readonly OutputBin Option1 = new OutputBin(StringLookup.Get(-1128126556)),
            Option2 = new OutputBin(StringLookup.Get(-1128126900)), Option3 = new OutputBin(StringLookup.Get(-1128126867)),
            Option4 = new OutputBin(StringLookup.Get(-1128126962)), Option5 = new OutputBin(StringLookup.Get(-1128123543));
    }
}
