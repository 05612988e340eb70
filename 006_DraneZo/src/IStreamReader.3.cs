/// <summary>
/// Disposable byte reader with position, length, rewind, reset, an end check and buffer reads.
/// </summary>
internal interface IStreamReader : System.IDisposable {
	// Метаданные: Методы
	int GetPosition();
	int GetLength();
	IMathKernel GetKernel();
	int Read(byte[] p0);
	void ReadFully(byte[] p0);
	void Rewind();
	void Close();
	void Reset();
	bool IsEndOfStream();
}
