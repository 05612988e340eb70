/*
 * Contract exposing a buffer with commit, rollback and an enable switch.
 */
#pragma warning disable 1591
internal interface IBufferTransaction
{
	BufferData GetBuffer();
	void Commit();
	void Rollback();
	void SetEnabled(bool enabled);
}
