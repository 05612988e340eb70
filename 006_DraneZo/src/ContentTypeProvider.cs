/// <summary>
/// Abstract base on xlw whose subclasses must report a content type string.
/// </summary>
internal abstract class ContentTypeProvider : xlw {
internal abstract string GetContentType();
}
