namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Chooses whether headers are spoken Once, at 0, or Always, at 1.
    /// </summary>
    internal enum SpeakHeader
    {
        Once,
        Always,
    }
}
