/// <summary>
/// Stream, Int32 Length, Open and Dispose. The interface does not extend System.IDisposable, so a
/// using statement cannot take it directly.
/// </summary>
internal interface IStreamSource2
{
    global::System.IO.Stream GetStream();

    global::System.Int32 Length();

    void Open();

    void Dispose();
}
