/// <summary>
/// COM-visible object that writes itself to a supplied TextWriter.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComAttributeTag((AttributeTag)1)]
internal interface ITextWritable {
    void WriteTo(System.IO.TextWriter writer);
}
