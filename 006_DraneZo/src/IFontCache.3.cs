/// <summary>
/// Holds IMessageHandler entries, reports emptiness, takes an nsb and returns a vsl per Type.
/// </summary>
internal interface IFontCache
{
    void Add(IMessageHandler arg0);

    void Remove(IMessageHandler arg0);

    bool IsEmpty();

    void SetFactory(nsb arg0);

    vsl GetLogger(System.Type arg0);
}
