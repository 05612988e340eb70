/// <summary>
/// PDF image object that gives image info, an info value and a mutable node list.
/// </summary>
internal interface IImageSource : IChannelState, IStreamObject, DocumentContext
{
    FontFlags2 GetImageInfo();
    INamedValue GetInfo();
    IMutableNodeList GetItems();
}
