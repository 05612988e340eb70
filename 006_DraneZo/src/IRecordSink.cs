/// <summary>
/// Receives an oic record with a qrc context in begin, merge and commit steps.
/// </summary>
internal interface IRecordSink
{
	void Begin(oic record, qrc context);

	void Merge(oic record, qrc context);

	void Commit(oic record, qrc context);
}
