/// <summary>
/// Encodes or decodes bytes using the direction and parameters chosen by Configure. Each operation
/// comes in a whole-array form, a range form and a form that writes into a target array and returns
/// an int. GetOutputSize and GetInputSize relate sizes across the filter.
/// </summary>
internal interface IStreamFilter
{
    string GetFilterName();
    void Configure(bool encode, FilterParameters parameters);
    int GetState();
    int GetOutputSize(int inputSize);
    int GetInputSize(int outputSize);
    byte[] Encode(byte[] data);
    byte[] EncodeRange(byte[] data, int offset, int count);
    int EncodeInto(byte[] source, byte[] target, int targetOffset);
    int EncodeIntoRange(byte[] source, int offset, int count, byte[] target, int targetOffset);
    byte[] Finish();
    byte[] Decode(byte[] data);
    byte[] DecodeRange(byte[] data, int offset, int count);
    int ReadByte(byte[] data, int offset);
    int DecodeInto(byte[] source, byte[] target, int targetOffset);
    int DecodeIntoRange(byte[] source, int offset, int count, byte[] target, int targetOffset);
    void Reset();
}
