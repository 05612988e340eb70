/// <summary>
/// Holds a file's name, description, MIME type, extension, source node and flags; visible by
/// default.
/// </summary>
internal class FileDescriptor
{
  internal string FileName;
  internal string Description;
  internal string MimeType;
  internal string Extension;
  internal bool IsVisible = true;
  internal Node Source;
  internal bool IsSealed;

  internal FileDescriptor(bool isSealed) => this.IsSealed = isSealed;
}
