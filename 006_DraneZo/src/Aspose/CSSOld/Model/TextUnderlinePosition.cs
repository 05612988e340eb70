namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists underline placements, Auto at 0 through Right at 4.
    /// </summary>
    internal enum TextUnderlinePosition
    {
        Auto,
        Alphabetic,
        Below,
        Left,
        Right,
    }
}
