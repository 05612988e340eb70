/// <summary>
/// Pairs a 64-bit id with one ContentHolder reference, both kept private.
/// </summary>
internal sealed class ExportRecord
{
    private long id;

    private ContentHolder content;
}
