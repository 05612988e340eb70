/// <summary>
/// Creates pages from an owner, a number and a name, and exposes serializer, stream and sink
/// objects.
/// </summary>
internal interface IPageFactory
{
    trb CreatePage(www owner, ushort number, string name);
    ITextSerializer GetSerializer();
    IStreamSource2 GetStreamSource();
    ITextSink GetTextSink();
}
