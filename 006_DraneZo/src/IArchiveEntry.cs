/// <summary>
/// Named archive entry that reports existence and can be opened or read whole.
/// </summary>
internal interface IArchiveEntry
{
    string GetName();

    bool Exists();

    IEntryReader Open();

    byte[] ReadAll();
}
