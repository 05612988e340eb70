/// <summary>
/// Holds a UnitValue option through a get/set pair and supplies RecordArgs.
/// </summary>
internal interface IContentSource3
{
    void SetOptions(UnitValue value);

    UnitValue GetOptions();

    RecordArgs GetRecordArgs();
}
