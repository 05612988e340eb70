/// <summary>
/// Represents statistics of a stream
/// </summary>
internal interface IStreamStatistics
{
	/// <summary>
	/// Gets length
	/// </summary>
	/// <returns>Length</returns>
	int GetLength();

	/// <summary>
	/// Gets position
	/// </summary>
	/// <returns>Position</returns>
	int GetPosition();

	/// <summary>
	/// Reads a block of data
	/// </summary>
	/// <param name="input">Input data</param>
	/// <param name="inputOffset">Input offset</param>
	/// <param name="count">Count</param>
	/// <param name="output">Output data</param>
	/// <param name="outputOffset">Output offset</param>
	/// <returns>Number of bytes</returns>
	int ReadBlock(byte[] input, int inputOffset, int count, byte[] output, int outputOffset);
}
