/// <summary>
/// Writer contract on the log base interface in which every method takes a sender and an IImageInfo
/// context, and most also take a string sl. The begin/end, open/close and block start/end methods
/// come in pairs. WriteValue also carries an object value and a depth.
/// </summary>
internal interface ILogWriter2 : ILogBase
{
    void WriteBegin(object sender, IImageInfo c);
    void WriteEnd(object sender, IImageInfo c);
    void WriteOpen(object sender, string sl, IImageInfo c);
    void WriteClose(object sender, string sl, IImageInfo c);
    void WriteBlockStart(object sender, IImageInfo c);
    void WriteBlockEnd(object sender, IImageInfo c);
    void WriteIndex(object sender, string sl, int arg, IImageInfo c);
    void WriteSeparator(object sender, IImageInfo c);
    void WriteName(object sender, string sl, IImageInfo c);
    void WriteLevel(object sender, string sl, int depth, IImageInfo c);
    void WriteValue(object sender, string sl, object arg, int depth, IImageInfo c);
    void WriteState(object sender, string sl, bool state, IImageInfo c);
}
