/*
 * Gathers character data into a buffer and turns each buffered run into a TextLayouter child,
 * styled with this context's Style, whenever a child is added or Flush2 runs, so text and child
 * elements keep their order. EmitBegin then emits children starting at SelectedChild.
 */
using System.Text;

internal abstract class TextContext : ReportElement
{
    private System.Text.StringBuilder buffer;

    public ReadFlags Style;

    public TextContext(ReportElement parent, StringTable10 table, string name) : base(parent, table, name)
    {
        Style = BuildStyle(parent);
    }

    public void AppendChars(char[] chars, int start, int length)
    {
        if (buffer == null)
        {
            buffer = new StringBuilder();
        }
        buffer.Append(chars, start, length);
    }

    public override void AddChild(LayoutNode10 child)
    {
        FlushText();
        base.AddChild(child);
    }

    public override void Flush2()
    {
        FlushText();
        buffer = null;
    }

    private void FlushText()
    {
        if (buffer != null && buffer.Length > 0)
        {
            TextLayouter layouter = new TextLayouter(buffer, this);
            layouter.SetStyle(Style);
            base.AddChild(layouter);
            // The builder is emptied but kept for the next run; only Flush2 discards it.
            buffer.Remove(0, buffer.Length);
        }
    }

    public virtual ReadFlags GetContext3()
    {
        return Style;
    }

    public override void EmitBegin(LayoutNode6 node)
    {
        // A positive value under this property key selects the first child when none is selected
        // yet, so emission starts at index 0.
        if (Properties != null && System.Convert.ToInt32(Properties[(object)StringDecoder2.GetString(1580718051)]) > 0 && SelectedChild == -1)
        {
            SelectedChild = 0;
        }
        // Children before SelectedChild are skipped; if SelectedChild is still -1, no child is
        // emitted.
        for (int total = Children.Count, index = SelectedChild; index >= 0 && index < total; index++)
        {
            ((LayoutNode10)Children[index]).EmitBegin(node);
        }
    }

}
