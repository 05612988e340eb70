/*
 * Start and end markers, each held both as an int and as a long position.
 */
#nullable disable
internal class SpanInfo
{
  public int Start;
  public long StartPosition;
  public int End;
  public long EndPosition;
}
