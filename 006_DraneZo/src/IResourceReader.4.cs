/// <summary>
/// Declares reading bytes, an object, a value or text from a CanvasElement.
/// </summary>
internal interface IResourceReader
{
    byte[] ReadBytes(CanvasElement p0);

    object ReadObject(CanvasElement p0);

    kyq ReadValue(CanvasElement p0, string p1, double p2);

    string ReadText(CanvasElement p0, string p1, double p2);
}
