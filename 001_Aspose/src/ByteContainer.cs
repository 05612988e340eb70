/// <summary>
/// Holds a byte array that may be null. GetLength reports 0 for null instead of throwing.
/// </summary>
internal sealed class ByteContainer {
    private byte[] data;
    public ByteContainer() {
    }
    internal byte[] GetData() {
        return data;
    }
    internal void SetData(byte[] value) {
        data = value;
    }
    internal int GetLength() {
        if (GetData() != null) {
            return GetData().Length;
        }
        return 0;
    }
}
