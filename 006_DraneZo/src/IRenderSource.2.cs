/// <summary>
/// Gets a matrix transform for a stream session and a render context.
/// </summary>
internal interface IRenderSource
{
    IMatrixTransform GetTransform(IStreamSession session, IRenderContext2 context);
}
