/// <summary>
/// Accepts text or stream content and exposes an IDualSource output.
/// </summary>
internal interface IContentWriter3 {
    IDualSource GetOutput();
    void Write(string text);
    void Write(System.IO.Stream stream);
}
