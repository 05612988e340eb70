/// <summary>
/// Attributes are a signed 16-bit short, so flag values above 32767 read back as negative numbers.
/// </summary>
internal interface ArchiveEntry
{
    string GetName();

    void SetName(string value);

    short GetAttributes();

    void SetAttributes(short value);
}
