/// <summary>
/// Exposes two shared preset instances, Standard built from NamedItem5 and Compact from
/// TitleProvider, plus a two-entry field-name table for subclasses.
/// </summary>
internal class ExportFormat2 : Signature2
{
    #region Fields
    public static readonly ExportFormat2 Standard = new NamedItem5();

    public static readonly ExportFormat2 Compact = new TitleProvider();

    protected static readonly string[] FieldNames = new string[] {
        StringDecoder2.GetString(1579381310),
        StringDecoder2.GetString(1579381299)
    };
    #endregion
}
