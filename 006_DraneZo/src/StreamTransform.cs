/// <summary>
/// Abstract transform that wraps one Stream in another and writes to a BinaryRecordWriter.
/// </summary>
internal abstract class StreamTransform {
[ElementTag(true)]
internal abstract System.IO.Stream Wrap(System.IO.Stream p0);
[ElementTag(true)]
internal abstract void WriteTo(BinaryRecordWriter p0);
}
