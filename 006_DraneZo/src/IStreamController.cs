/// <summary>
/// Stream control over integer positions, with seeking, length changes, rewinding, skipping,
/// counting and text retrieval.
/// </summary>
internal interface IStreamController
{
	void Begin();

	int Seek(int position);

	int GetPosition();

	int GetLength();

	void SetLength(int length);

	void Rewind();

	void Truncate(int length);

	void Skip(int count);

	int ReadCount();

	string GetText();
}
