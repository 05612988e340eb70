/// <summary>
/// COM-visible disposable entry that reports its kind as a FillKind.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[jcd(oad.ItemsItem)]
internal interface IDocumentEntry
    :System.IDisposable
{
    FillKind Type { get; }
}
