/// <summary>
/// Wraps a byte array, without copying it, and returns its first ten bytes through one fixed-index
/// accessor each. An array shorter than the index read makes that accessor throw
/// IndexOutOfRangeException, and a null array makes each accessor throw NullReferenceException.
/// </summary>
internal sealed class ByteReader3 {
    private byte[] bytes;
    internal ByteReader3(byte[] bytes) {
        this.bytes = bytes;
    }
    public byte ByteAt0() {
        return bytes[0];
    }
    public byte ByteAt1() {
        return bytes[1];
    }
    public byte ByteAt2() {
        return bytes[2];
    }
    public byte ByteAt3() {
        return bytes[3];
    }
    public byte ByteAt4() {
        return bytes[4];
    }
    public byte ByteAt5() {
        return bytes[5];
    }
    public byte ByteAt6() {
        return bytes[6];
    }
    public byte ByteAt7() {
        return bytes[7];
    }
    public byte ByteAt8() {
        return bytes[8];
    }
    public byte ByteAt9() {
        return bytes[9];
    }
}
