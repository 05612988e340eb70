/// <summary>
/// Base describing a file format through its description text, file extension, MIME type and a
/// supported check.
/// </summary>
internal abstract class FormatDescriptor
{
    public abstract string GetDescription();
    public abstract string GetExtension();
    public abstract string GetMimeType();
    public abstract bool IsSupported();
}
