/// <summary>
/// Script-visible owner exposing a read-only IStyleSheet through Sheet.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[pmt((kar)3)]
internal interface ISheetOwner
{
    IStyleSheet Sheet { get; }
}
