internal sealed partial class ShapeTable : ModelBase, IPaperCatalog, ISizeProvider, IPrintable
{
    public sealed partial class ShapeKind : NamedItem
    {
        /// <summary>
        /// Two shared read-only kinds, each named by a StringLookup entry and created once when the
        /// type initializes.
        /// </summary>
        public static readonly ShapeTable.ShapeKind Default = new ShapeTable.ShapeKind(StringLookup.Get(-1128123624));
        public static readonly ShapeTable.ShapeKind Alternate = new ShapeTable.ShapeKind(StringLookup.Get(-1128126763));
    }
}
