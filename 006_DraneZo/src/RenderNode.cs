/*
 * COM-visible abstract base that tests for and scans a line break in a ParseContext2, the scan
 * returning a StatusKey.
 */
using System.Runtime.InteropServices;

#nullable disable
[ComVisible(true)]
[Scope(ElementKind.Level1)]
internal abstract class RenderNode
{
  public abstract bool IsNewLine(ParseContext2 p0);

  public abstract StatusKey ScanNewLine(ParseContext2 p0);
}
