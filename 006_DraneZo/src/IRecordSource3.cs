/// <summary>
/// Returns its records as an IObjectMap.
/// </summary>
internal interface IRecordSource3
{
    IObjectMap GetRecords();
}
