/// <summary>
/// Exposes a byte array together with its length.
/// </summary>
interface IByteSource {
    int GetLength();

    byte[] GetBytes();
}
