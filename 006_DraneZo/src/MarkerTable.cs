/*
 * Declares two shared marker kinds, each named by a StringLookup entry. Secondary uses the same id
 * as TextStyleTable's Emphasis.
 */
using Microsoft.Extensions.Logging;
internal sealed partial class MarkerTable : ModelBase, IPaperCatalog, ISizeProvider, IPrintable, IPageFormat, ILocalizable
{
    public sealed partial class MarkerKind : NamedItem
    {
        public static MarkerTable.MarkerKind Primary = new MarkerTable.MarkerKind(StringLookup.Get(-1128126101));
        public static MarkerTable.MarkerKind Secondary = new MarkerTable.MarkerKind(StringLookup.Get(-1128123543));
    }
}
