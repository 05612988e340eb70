/// <summary>
/// Builds paths from an IStyleList and IMathKernel: Move returns a style list, the Add and Append
/// forms return an IByteBuffer3 using PageRenderInfo, one Add starting from an rld path, and Close
/// takes nothing.
/// </summary>
internal interface IPathBuilder
{
    IStyleList Move(IStyleList styles, IMathKernel kernel);

    IByteBuffer3 Add(IStyleList styles, IMathKernel kernel, PageRenderInfo info);

    IByteBuffer3 Add(rld path, IStyleList styles, IMathKernel kernel, PageRenderInfo info);

    IByteBuffer3 Append(IStyleList styles, IMathKernel kernel, PageRenderInfo info);

    void Close();
}
