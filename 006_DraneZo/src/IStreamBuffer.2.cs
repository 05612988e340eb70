/*
 * Stream buffer with reset, counted and single reads, peeking, writes, mode, limit, count and
 * name.
 */
#pragma warning disable 1591
internal interface IStreamBuffer
{
	void Reset();
	int Read(int count);
	int Peek();
	int Read();
	void Write(int value);
	void Write();
	void SetMode(int mode);
	void SetLimit(int limit);
	int GetCount();
	string GetName();
}
