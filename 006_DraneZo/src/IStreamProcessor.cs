/// <summary>
/// Stream processor set up with a direction flag and cipher parameters, copying bytes between
/// offset-addressed arrays and reporting position and open state.
/// </summary>
internal interface IStreamProcessor
{
	string ReadName();

	void Init(bool forEncryption, ICipherParams parameters);

	int Position();

	bool IsOpen();

	int Copy(byte[] source, int sourceOffset, byte[] destination, int destinationOffset);

	void Close();
}
