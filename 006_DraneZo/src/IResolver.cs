/// <summary>
/// Resolves a RecordSequence2 into an IRecordReader.
/// </summary>
internal interface IResolver
{
	IRecordReader Resolve(RecordSequence2 sequence);
}
