/// <summary>
/// Represents transform of byte buffers
/// </summary>
internal interface IBufferTransform
{
	/// <summary>
	/// Same parameter list as ICipher.Transform(bool, ByteSequence), but the two interfaces share
	/// no base.
	/// </summary>
	void Apply(bool flag, ByteSequence sequence);

	/// <summary>
	/// Applies the transform to the given data
	/// </summary>
	/// <param name="input">Input data</param>
	/// <param name="inputOffset">Input offset</param>
	/// <param name="output">Output data</param>
	/// <param name="outputOffset">Output offset</param>
	/// <returns>Number of bytes</returns>
	int Apply(byte[] input, int inputOffset, byte[] output, int outputOffset);
}
