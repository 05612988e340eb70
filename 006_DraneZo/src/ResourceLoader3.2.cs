/*
 * Base class for loaders that receive an archive, a text output and a stream through Initialize,
 * and that open named archive entries as text readers. Subclasses supply the resource name and
 * handle arguments.
 */
using System.IO;

abstract class ResourceLoader3
{
  private ArchiveBase archive;
  private ITextOutput output;
  private Stream stream;
  public abstract string GetResourceName();
  public abstract void ApplyArguments(string[] p0);

  protected ITextOutput GetContext()
  {
    return output;
  }

  protected Stream GetStream()
  {
    return stream;
  }

  protected StreamReader OpenReader(string a)
  {
    ArchiveEntry entry = archive.__n6a6fc07f2824decb60dccba8(a, false);
    // Throws a ToolException naming the entry when the entry yields null, before any reader is
    // built.
    if (entry.gugq() == null)
      throw new ToolException(string.Format(StringTable5.Lookup(-843655581), (object) entry.gugp()));
    return new StreamReader(entry.gugq());
  }

  internal ResourceLoader3 Initialize(ArchiveBase a, ITextOutput b, Stream c)
  {
    this.archive = a;
    this.output = b;
    this.stream = c;
    return this;
  }
}
