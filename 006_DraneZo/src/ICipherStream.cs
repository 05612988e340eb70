/// <summary>
/// Named block transform, configured for one direction, then processed block by block.
/// </summary>
internal interface ICipherStream
{
    string GetAlgorithmName();

    void Configure(bool forEncryption, ICipherParameters parameters);

    int GetBlockSize();

    bool IsFinal();

    int TransformBlock(byte[] input, int inputOffset, byte[] output, int outputOffset);

    void Reset();
}
