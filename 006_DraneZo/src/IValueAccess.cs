/*
 * Writes an IDocumentNode2 through a stream writer, sync or async, and reads one back by ref.
 */
using System.Threading.Tasks;
internal interface IValueAccess {
    Task<long> SetValueAsync(IStreamWriter writer, IDocumentNode2 functions);

    long SetValue(IStreamWriter writer, IDocumentNode2 functions);
    void GetValue(IStreamReader reader, ref IDocumentNode2 value);
}
