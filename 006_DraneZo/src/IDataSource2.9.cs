/// <summary>
/// Supplies a RecordSet.Cursor and lets callers read or replace its DataHandler.
/// </summary>
internal interface IDataSource2
{
    RecordSet.Cursor GetCursor();
    DataHandler GetHandler();
    void SetHandler(DataHandler handler);
}
