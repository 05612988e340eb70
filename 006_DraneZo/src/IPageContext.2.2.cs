/// <summary>
/// Context giving access to a pwi page and its resources.
/// </summary>
internal interface IPageContext : PdfContext
{
    pwi GetPage();
    IWeightedLabel GetResources();
}
