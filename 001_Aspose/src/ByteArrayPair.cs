/// <summary>
/// Keeps a header byte array and a body byte array together, as given.
/// </summary>
internal sealed class ByteArrayPair {
    internal byte[] Header;
    internal byte[] Body;
    internal ByteArrayPair(byte[] header, byte[] body) {
        Header = header;
        Body = body;
    }
}
