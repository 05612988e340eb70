namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Chooses the table layout mode; Fixed is 0, so it is the default.
    /// </summary>
    internal enum TableLayout
    {
        Fixed,
        Auto,
    }
}
