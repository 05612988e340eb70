namespace Aspose.CSSOld.Model
{
    /// <summary>
    /// Lists named paper sizes, A5 at 0 through Ledger at 7.
    /// </summary>
    internal enum PageSize
    {
        A5,
        A4,
        A3,
        B5,
        B4,
        Letter,
        Legal,
        Ledger,
    }
}
