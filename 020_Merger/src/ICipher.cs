/// <summary>
/// Represents cipher operations over byte data
/// </summary>
internal interface ICipher
{
    /// <summary>
    /// Has the same shape as IBufferTransform.Apply(bool, ByteSequence), so one object can satisfy
    /// both contracts.
    /// </summary>
    void Transform(bool flag, ByteSequence sequence);
    int Transform(int length);
    int Process(int length);
    byte[] Transform(byte[] input);
    byte[] Transform(byte[] input, int offset, int count);
    int Transform(byte[] input, byte[] output, int outputOffset);
    /// <summary>
    /// Writes into a caller-owned array starting at outputOffset, so that array needs room from
    /// there on. The byte[] overloads return an array instead.
    /// </summary>
    int Transform(byte[] input, int offset, int count, byte[] output, int outputOffset);
    byte[] Process(byte[] input);
    byte[] Process(byte[] input, int offset, int count);
    int Transform(byte[] output, int outputOffset);
    int Process(byte[] input, byte[] output, int outputOffset);
    int Process(byte[] input, int offset, int count, byte[] output, int outputOffset);
}
