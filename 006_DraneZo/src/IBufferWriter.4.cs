/// <summary>
/// Writes bytes or chars and reads bytes by count, each call reporting a bool result, alongside a
/// length query and a copy between two byte arrays.
/// </summary>
internal interface IBufferWriter
{
    bool WriteByte(byte value);
    bool WriteBytes(byte[] buffer, int count);
    bool WriteChar(char value);
    bool WriteChars(char[] chars, int count);
    bool ReadBytes(byte[] buffer, int count);
    int GetLength();
    void CopyBuffer(byte[] buffer, byte[] target);
}
