internal sealed partial class ConnectionKind : ElementBase, IDescribable, IAnnotatable, IMarkable, IMetadataHolder, IBuildable {
    public sealed partial class ConnectionKindValue : EnumerationBase {
        /// <summary>
        /// Four fixed instances, each named by a StringTable lookup that runs once during static
        /// initialization. Because the fields are static readonly, the references cannot be
        /// replaced after that.
        /// </summary>
        public static readonly ConnectionKind.ConnectionKindValue KindOne = new ConnectionKind.ConnectionKindValue(StringTable.Get(-531174627));
        public static readonly ConnectionKind.ConnectionKindValue KindTwo = new ConnectionKind.ConnectionKindValue(StringTable.Get(-531174614));
        public static readonly ConnectionKind.ConnectionKindValue KindThree = new ConnectionKind.ConnectionKindValue(StringTable.Get(-530989332));
        public static readonly ConnectionKind.ConnectionKindValue KindFour = new ConnectionKind.ConnectionKindValue(StringTable.Get(-530989369));
    }
}
