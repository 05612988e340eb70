/// <summary>
/// Declares a sink that brackets each ElementNode with begin and end calls. It can also submit,
/// flush, reset or create.
/// </summary>
internal interface IGraphicsSink
{
    void Submit(IReferenceResolver resolver);

    bfb BeginElement(ElementNode element);

    bfb EndElement(ElementNode element);

    INodeOptions.rfb Flush();

    jii Reset();

    jii Create(ElementNode element);
}
