/// <summary>
/// Maps a RecordSource to an IRecordReader2 through one Resolve call.
/// </summary>
internal interface IResolver3
{
    IRecordReader2 Resolve(RecordSource source);
}
