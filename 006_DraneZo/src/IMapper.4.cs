/// <summary>
/// Contract that maps a stream context and a render context to an IMatrix2.
/// </summary>
internal interface IMapper
{
    IMatrix2 Map(IStreamContext stream, IRenderContext2 context);
}
