/// <summary>
/// Supplies a single content object of type jnu on request.
/// </summary>
internal interface IContentSource4
{
    jnu GetContent();
}
