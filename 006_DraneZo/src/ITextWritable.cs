/// <summary>
/// COM-visible contract that writes its content to a TextWriter.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ScopeAttribute((ElementKind)1)]
internal interface ITextWritable {
    void WriteTo(System.IO.TextWriter writer);
}
