namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists word breaking rules: Normal 0, BreakAll 1, KeepAll 2.
    /// </summary>
    internal enum WordBreak
    {
        Normal,
        BreakAll,
        KeepAll,
    }
}
