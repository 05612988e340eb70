/// <summary>
/// Single method receiving an object together with an XModelConverter instance.
/// </summary>
internal interface IEventSink4
{
    void ConvertXmlToXModel(object obj, XModelConverter xModelConverter);
}
