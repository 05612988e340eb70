/// <summary>
/// Exposes a buffer as a length and a byte array.
/// </summary>
interface IBufferSource {
  int GetLength();
  byte[] GetBytes();
}
