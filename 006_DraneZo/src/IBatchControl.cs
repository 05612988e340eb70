/// <summary>
/// Two calls that mark the start and the end of a batch of operations.
/// </summary>
internal interface IBatchControl
{
	void BeginBatch();

	void EndBatch();
}
