/// <summary>
/// Single handler method taking a name, an IFontDescriptor and a boolean flag.
/// </summary>
internal interface IEventHandler
{
    void Handle(string name, IFontDescriptor font, bool flag);
}
