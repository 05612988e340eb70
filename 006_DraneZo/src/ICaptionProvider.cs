/// <summary>
/// Supplies a caption string through a single parameterless getter.
/// </summary>
internal interface ICaptionProvider
{
    string GetCaption();
}
