/// <summary>
/// Builds document metadata from five string options, including preview, quality and maximum page
/// size.
/// </summary>
internal interface IUrlBuilder
{
    IDocumentMetadata BuildUrl(string previewOpt, string maxPageSize, string qualityOpt, string previewOpt3, string qualityOpt4);
}
