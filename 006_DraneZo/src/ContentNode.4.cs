/// <summary>
/// Abstract node that extends tbi; each subclass must supply its text through GetText.
/// </summary>
internal abstract class ContentNode : tbi
{
    internal abstract string GetText();
}
