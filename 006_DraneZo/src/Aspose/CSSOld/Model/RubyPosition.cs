namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists where ruby text sits; Before is 0, the default value.
    /// </summary>
    internal enum RubyPosition
    {
        Before,
        After,
        InterCharacter,
        Inline,
    }
}
