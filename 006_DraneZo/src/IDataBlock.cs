/// <summary>
/// Named block of bytes with a flag saying whether data is present, plus separate header and
/// trailer contexts.
/// </summary>
internal interface IDataBlock {
    string GetName();
    bool HasData();
    Context GetHeader();
    byte[] GetBytes();
    Context GetTrailer();
}
