/*
 * Visitor that walks a document tree and tallies blocks, sections, lines, words, characters and
 * spaces. Containers and resource lists pass the visitor on to their children, and text nodes are
 * scanned character by character. The counters keep growing across visits until Reset sets them
 * back to zero.
 */
#nullable enable
internal sealed class MetricsVisitor : IElementVisitor3
{
  private int blockCount;
  private int sectionCount;
  private int lineCount;
  private int wordCount;
  private int charCount;
  private int spaceCount;

  internal void Reset()
  {
    this.blockCount = 0;
    this.sectionCount = 0;
    this.lineCount = 0;
    this.wordCount = 0;
    this.charCount = 0;
    this.spaceCount = 0;
  }

  internal int GetBlockCount() => this.blockCount;

  internal int GetSectionCount() => this.sectionCount;

  internal int GetLineCount() => this.lineCount;

  internal int GetWordCount() => this.wordCount;

  internal int GetCharCount() => this.charCount;

  internal int GetSpaceCount() => this.spaceCount;

  public void Visit(TextFormat text) => this.CountText(text);

  private void CountText(TextFormat text)
  {
    if (string.IsNullOrEmpty(text.GetName()))
      return;
    // flag marks that the next ordinary character starts a word. It is reset on each call, so a
    // word split across two text nodes counts as two words.
    bool flag = true;
    string str = text.GetName();
    for (int index = 0; index < str.Length; ++index)
    {
      switch (str[index])
      {
        case '\t':
          flag = true;
          break;
        case '\r':
          flag = true;
          ++this.lineCount;
          break;
        case ' ':
          flag = true;
          ++this.spaceCount;
          break;
        // Every character except tab, carriage return and space counts as a character, and that
        // includes line feed. Example: "ab cd" gives 2 words, 4 characters and 1 space.
        default:
          if (flag)
          {
            ++this.wordCount;
            flag = false;
          }
          ++this.charCount;
          break;
      }
    }
  }

  public void Visit(ResourceList resources)
  {
    foreach (ItemCollection13 collection in resources.faqq())
    {
      foreach (Channel channel in collection.GetItems())
      {
        foreach (IVisitorSink sink in channel.GetItems())
          sink.__n8434553e4cedd6c23429b2a2(this);
      }
    }
  }

  public void Visit(RenderItem item)
  {
  }

  public void Visit(FlowContainer container)
  {
    ++this.blockCount;
    foreach (IVisitorSink sink in container.GetChildren())
      sink.__n8434553e4cedd6c23429b2a2(this);
  }

  public void DrainQueue(DisposableQueue queue)
  {
    foreach (FlowContainer container in queue.GetQueue())
      container.__n8434553e4cedd6c23429b2a2(this);
  }

  public void Visit(Polyline polyline)
  {
    ++this.sectionCount;
    foreach (TextFormat segment in polyline.GetSegments())
      ((IVisitorSink) segment).__n8434553e4cedd6c23429b2a2(this);
  }

  public void Visit(ShapeCollection shapes)
  {
    foreach (Polyline polyline in shapes.GetShapes())
    {
      polyline.__n8434553e4cedd6c23429b2a2(this);
      // A line is counted for each polyline here, as well as for each carriage return found in its
      // text.
      ++this.lineCount;
    }
  }

  public void Visit(VersionSpec version)
  {
  }

  public void Visit(NodeAcceptor acceptor) => this.CountText(acceptor);
}
