/// <summary>
/// Holds a PdfObjectType state, a settable string key and a settable list of long offsets.
/// </summary>
internal interface IDocumentState2 {
PdfObjectType GetState();
string GetKey();
void SetKey(string p0);
System.Collections.Generic.List<long> GetOffsets();
void SetOffsets(System.Collections.Generic.List<long> p0);
}
