/// <summary>
/// Exposes a record's short value, count, size, name, offset, flags and name provider.
/// </summary>
internal interface IRecordInfo
{
    short GetValue();

    int GetCount();

    int GetSize();

    string GetName();

    int GetOffset();

    int GetFlags();

    INameProvider4 GetNameProvider();
}
