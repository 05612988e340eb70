/// <summary>
/// A block-based byte processor set up by SetState with a flag and a df. Data goes in through the
/// Process overloads and is completed by the Finish overloads, while Reset starts it over. The size
/// getters report the block, update and output lengths.
/// </summary>
internal interface IByteTransform3
{
	string GetName();

	void SetState(bool p0, df p1);

	int GetBlockSize();

	int GetUpdateSize(int p0);

	int GetOutputSize(int p0);

	byte[] Process(byte[] p0);

	byte[] Process(byte[] p0, int p1, int p2);

	int Process(byte[] p0, byte[] p1, int p2);

	int Process(byte[] p0, int p1, int p2, byte[] p3, int p4);

	byte[] Finish();

	byte[] Finish(byte[] p0);

	byte[] Finish(byte[] p0, int p1, int p2);

	int Finish(byte[] p0, int p1);

	int Finish(byte[] p0, byte[] p1, int p2);

	int Finish(byte[] p0, int p1, int p2, byte[] p3, int p4);

	void Reset();
}
