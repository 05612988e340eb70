namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists what decorations skip, None at 0 through Edges at 4.
    /// </summary>
    internal enum TextDecorationSkip
    {
        None,
        Objects,
        Spaces,
        Ink,
        Edges,
    }
}
