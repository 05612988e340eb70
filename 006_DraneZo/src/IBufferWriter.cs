/// <summary>
/// Byte and char sink whose write methods report success as a bool, with count-limited array
/// writes, a Matches test, a position query and a copy helper.
/// </summary>
interface IBufferWriter {
  bool Write(byte value);
  bool Write(byte[] buffer, int count);
  bool Write(char value);
  bool Write(char[] buffer, int count);
  bool Matches(byte[] buffer, int count);
  int GetPosition();
  void CopyFrom(byte[] source, byte[] target);
}
