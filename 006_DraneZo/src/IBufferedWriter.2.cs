/// <summary>
/// Extends IGraphicsStateWriter2 with buffer control, counted and indexed access to buffered
/// paragraph properties, element writing by index, and character data writing with parallel code
/// and width arrays plus a flush flag.
/// </summary>
internal interface IBufferedWriter : IGraphicsStateWriter2
{
    IParagraphProperties GetBufferState();

    int GetBufferLength();

    IParagraphProperties GetBufferAt(int index);

    void BeginBuffer();

    void EndBuffer();

    void FlushBuffer();

    void ResetBuffer();

    void SetRenderMode(int mode);

    void BeginElement();

    void WriteElement(int index, fwq element);

    void EndElement();

    void WriteCharData(char[] chars, int[] codes, int[] widths, bool flush);
}
