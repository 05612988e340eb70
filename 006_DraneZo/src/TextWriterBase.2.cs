/// <summary>
/// TextWriterCore subclass whose derived types return text through GetText.
/// </summary>
internal abstract class TextWriterBase : TextWriterCore
{
    internal abstract string   GetText();
}
