/// <summary>
/// Gives a PdfObjectType Source, a Name that can be read and written, and a list of Int64 Ids that
/// can be read and replaced.
/// </summary>
internal interface IRecordSource
{
    PdfObjectType Source();

    System.String Name();

    void Name(System.String p0);

    global::System.Collections.Generic.List<System.Int64> Ids();

    void Ids(global::System.Collections.Generic.List<System.Int64> p0);
}
