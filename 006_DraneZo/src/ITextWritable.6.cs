/// <summary>
/// COM-visible contract for writing content out to a TextWriter.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ExtensionKind((ElementKind)1)]
internal interface ITextWritable
{
    void WriteTo(System.IO.TextWriter writer);
}
