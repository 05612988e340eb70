/// <summary>
/// XML-persistable writer taking an integer and a byte array of pixels.
/// </summary>
internal interface IPixelWriter : IXmlPersistable
{void WritePixels(int p0, byte[] p1);
}
