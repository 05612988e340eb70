/// <summary>
/// Looks up an IRequestValidator for a text value.
/// </summary>
internal interface IResourceLocator
{
	IRequestValidator FindResource(string text);
}
