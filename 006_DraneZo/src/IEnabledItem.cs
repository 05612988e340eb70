/// <summary>
/// Style-sheet collection and XML node holder that also reports whether it is enabled.
/// </summary>
internal interface IEnabledItem : IStyleSheetCollection, IXmlNodeHolder2
{
    bool IsEnabled();
}
