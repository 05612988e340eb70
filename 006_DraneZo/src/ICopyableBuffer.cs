/// <summary>
/// Byte buffer that can be cloned, copied or filled from another buffer, and can be switched on or
/// off.
/// </summary>
internal interface ICopyableBuffer : IByteBuffer {
    ICopyableBuffer Clone();
    ICopyableBuffer Copy();
    void CopyFrom(ICopyableBuffer source);
    bool IsEnabled();
    void SetEnabled(bool enabled);
}
