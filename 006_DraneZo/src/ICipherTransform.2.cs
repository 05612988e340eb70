/// <summary>
/// Cipher-style transform: Configure selects encryption or decryption with eh parameters, then the
/// Transform methods process data as whole arrays, segments, or into caller buffers, and the Finish
/// methods end the data. GetOutputSize and GetInputSize let callers size buffers before the Into
/// calls.
/// </summary>
internal interface ICipherTransform
{
    string GetName();

    void Configure(bool forEncryption, eh parameters);

    int GetBlockSize();

    int GetOutputSize(int length);

    int GetInputSize(int length);

    byte[] TransformBytes(byte[] input);

    byte[] TransformSegment(byte[] input, int offset, int length);

    int TransformInto(byte[] input, byte[] output, int outputOffset);

    int TransformSegmentInto(byte[] input, int offset, int length, byte[] output, int outputOffset);

    byte[] Flush();

    byte[] FinishBytes(byte[] input);

    byte[] FinishSegment(byte[] input, int offset, int length);

    int GetBufferedCount(byte[] output, int outputOffset);

    int FinishInto(byte[] input, byte[] output, int outputOffset);

    int FinishSegmentInto(byte[] input, int offset, int length, byte[] output, int outputOffset);

    void Reset();
}
