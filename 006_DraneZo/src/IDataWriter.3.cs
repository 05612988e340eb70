/// <summary>
/// A data sink that writes a whole value, or a range given by offset and count, with color space
/// info.
/// </summary>
internal interface IDataWriter : IDataSink
{
    void Write(object value, IColorSpaceInfo colorSpace);

    void WriteRange(object value, int offset, int count, IColorSpaceInfo colorSpace);
}
