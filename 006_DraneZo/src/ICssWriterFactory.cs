/// <summary>
/// Builds a zbd from a CSS text writer and a TextWriter.
/// </summary>
internal interface ICssWriterFactory
{
    global::zbd CreateWriter(global::ICssTextWriter cssWriter, global::System.IO.TextWriter writer);
}
