internal interface IContentSource3
{
/// <summary>
/// A single accessor that returns the content source.
/// </summary>
ContentSource GetContent();
} // END interface
