/*
 * Writes markup nodes as XML-style tags and text to the writer returned by GetWriter. Start and
 * end tags follow the same prefix rule: a prefix and a separator are written before the name
 * unless the prefix is null or equals one string-table key. Tags are written without attributes.
 */
#nullable disable
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class XmlMarkupWriter : MarkupWriter
{
  protected override void WriteStartTag(MarkupNode node)
  {
    this.GetWriter().Write('<');
    // The node is cast to PrefixedMarkupNode, so any other node type throws InvalidCastException.
    string prefix = ((PrefixedMarkupNode) node).GetPrefix();
    if (prefix != null && prefix != StringTable.Get(1422079705))
    {
      this.GetWriter().Write(prefix);
      this.GetWriter().Write(StringTable.Get(1422275537));
    }
    this.GetWriter().Write(node.GetName());
    this.GetWriter().Write('>');
  }

  protected override void WriteEndTag(MarkupNode node)
  {
    this.GetWriter().Write('<');
    this.GetWriter().Write('/');
    string prefix = ((PrefixedMarkupNode) node).GetPrefix();
    // The same prefix rule as the start tag keeps the opening and closing names matched.
    if (prefix != null && prefix != StringTable.Get(1422079705))
    {
      this.GetWriter().Write(prefix);
      this.GetWriter().Write(StringTable.Get(1422275537));
    }
    this.GetWriter().Write(node.GetName());
    this.GetWriter().Write('>');
  }

  protected override void WriteText(TextMarkupNode node)
  {
    // Takes a subsequence covering the whole content and resets its position to 0. It then copies
    // the characters one by one into a buffer sized to the length, so a single Write call outputs
    // all the text.
    CharSequence text = node.Content.SubSequence(0, node.Content.GetLength());
    text.SetPosition(0);
    StringBuilder stringBuilder = new StringBuilder(text.GetLength());
    int length = text.GetLength();
    for (int index = 0; index < length; ++index)
      stringBuilder.Append(text.CharAt(index));
    this.GetWriter().Write(stringBuilder.ToString());
  }

  /// <summary>
  /// This string overload passes the text straight to the writer.
  /// </summary>
  protected override void WriteText(string text) => this.GetWriter().Write(text);
}
