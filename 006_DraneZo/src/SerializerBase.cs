/// <summary>
/// Serializes an object into a new MemoryStream by wrapping the stream in a BinaryPacker and
/// calling the subclass's Write.
/// </summary>
internal abstract class SerializerBase {
    [SkipPort(true)]
    internal abstract void Write(BinaryPacker writer);
    internal System.IO.MemoryStream ToMemoryStream() {
        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        BinaryPacker writer = new BinaryPacker(stream);
        Write(writer);
        return stream;
    }
}
