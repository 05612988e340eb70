/// <summary>
/// Element renderer that supplies its text through GetText.
/// </summary>
internal abstract class TextSourceBase : ElementRenderer
{
    internal abstract string GetText();
}
