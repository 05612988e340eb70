/// <summary>
/// Holds a byte array through a getter and setter and also exposes a WriterSink drawing.
/// </summary>
internal interface IBufferHolder
{
    byte[] GetData();
    void SetData(byte[] data);
    WriterSink GetDrawing();
}
