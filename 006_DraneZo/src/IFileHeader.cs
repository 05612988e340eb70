/// <summary>
/// Read-only header fields: version, column and row counts, description, header size, length and
/// options.
/// </summary>
internal interface IFileHeader
{
    short MajorVersion();
    int Columns();
    int Rows();
    string Description();
    int HeaderSize();
    int Length();
    IDescribed Options();
}
