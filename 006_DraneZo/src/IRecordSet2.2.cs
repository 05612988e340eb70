/// <summary>
/// Injectable record set that adds records of a name, value and description with a TextLayout2,
/// fetches a qrs by index, and queries with an all flag.
/// </summary>
internal interface IRecordSet2 : IInjectable
{
    int GetCount();

    void AddRecord(string name, string value, string description, TextLayout2 layout);

    qrs GetRecord(int index);

    aali<object> Query(bool all);
}
