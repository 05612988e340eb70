/// <summary>
/// Transforms data block by block.
/// </summary>
internal interface IBlockTransform
{
    int GetInputBlockSize();

    int GetOutputBlockSize();

    /// <summary>
    /// Input and output block sizes may differ, so size output using GetOutputBlockSize.
    /// </summary>
    int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset, System.Security.Cryptography.RandomNumberGenerator random);
}
