/// <summary>
/// COM-visible host whose read-only Sheet property is an IMediaElement.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ElementKind((ApiLevel)3)]
internal interface IStyleSheetHost
{
    IMediaElement Sheet { get; }
}
