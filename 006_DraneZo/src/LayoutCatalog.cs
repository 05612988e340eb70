/// <summary>
/// Splits nine ColumnCatalog column keys into two arrays built once in the static constructor: six
/// primary columns (02 to 07) and three secondary ones (01, 08 and 09), so each column appears in
/// exactly one group.
/// </summary>
internal static class LayoutCatalog {
    internal static class LayoutGroups {
        public static readonly ColumnKey[] PrimaryLayouts;
        public static readonly ColumnKey[] SecondaryLayouts;

        static LayoutGroups() {
            PrimaryLayouts = new ColumnKey[] { ColumnCatalog.Columns.Column02, ColumnCatalog.Columns.Column03, ColumnCatalog.Columns.Column04, ColumnCatalog.Columns.Column05, ColumnCatalog.Columns.Column06, ColumnCatalog.Columns.Column07 };
            SecondaryLayouts = new ColumnKey[] { ColumnCatalog.Columns.Column01, ColumnCatalog.Columns.Column08, ColumnCatalog.Columns.Column09 };
        }
    }
}
