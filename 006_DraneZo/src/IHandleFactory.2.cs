/// <summary>
/// Creates a ResourceHandle from a HandleRequest in one call.
/// </summary>
internal interface IHandleFactory
{
    ResourceHandle CreateHandle(HandleRequest request);
}
