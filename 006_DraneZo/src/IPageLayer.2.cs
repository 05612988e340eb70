/*
 * Layer with a WriterSink canvas, a settable title and a replaceable list of long offsets.
 */
using System.Collections.Generic;

internal interface IPageLayer
{
    WriterSink GetCanvas();
    string GetTitle();
    void SetTitle(string title);
    System.Collections.Generic.List<long> GetOffsets();
    void SetOffsets(List<long> offsets);
}
