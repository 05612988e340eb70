/*
 * Named PDF object entry that holds a settable list of long offsets.
 */
using System.Collections.Generic;
internal interface INamedEntry
{
    PdfObjectType Type();
    string Name();
    void SetName(string name);
    List<long> Offsets();
    void SetOffsets(List<long> offsets);
}
