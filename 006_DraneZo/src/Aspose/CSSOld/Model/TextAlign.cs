namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists horizontal text alignments; Left is 0 and the default value.
    /// </summary>
    internal enum TextAlign
    {
        Left,
        Right,
        Center,
        Justify,
    }
}
