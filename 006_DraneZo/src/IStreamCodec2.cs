/// <summary>
/// Configured for a direction with eh parameters, it processes block-sized data from an input
/// offset to an output offset and reports whether it is finished.
/// </summary>
internal interface IStreamCodec2
{
    string GetName();

    void Configure(bool forEncryption, eh parameters);

    int GetBlockSize();

    bool IsFinished();

    int Process(byte[] input, int inputOffset, byte[] output, int outputOffset);

    void Reset();
}
