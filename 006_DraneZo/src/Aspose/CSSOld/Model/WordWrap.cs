namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Chooses whether long words may break: Normal at 0 or BreakWord at 1.
    /// </summary>
    internal enum WordWrap
    {
        Normal,
        BreakWord,
    }
}
