/// <summary>
/// Creates an ISettingWriter from the FontKey passed as pageBox.
/// </summary>
internal interface IRenderFactory2
{
    ISettingWriter Create(FontKey pageBox);
}
