/// <summary>
/// Abstract media type description that supplies an extension, a MIME type, a description and a
/// category, and keeps one private static instance slot.
/// </summary>
internal abstract class MediaTypeInfo
{
    private static MediaTypeInfo instance;

    public abstract string GetExtension();

    public abstract string GetMimeType();

    public abstract string GetDescription();

    public abstract string GetCategory();
}
