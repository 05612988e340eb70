/*
 * Abstract path builder: output path from a string and element, relative path between two Urls.
 */
#nullable disable
internal abstract class IStringTransform2
{
  public abstract string BuildOutputPath(string p0, TaggedElementBase p1);

  public abstract string BuildRelativePath(Url p0, Url p1, bool p2);
}
