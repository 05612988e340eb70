/*
 * Never resolves a paragraph style: TryResolveStyle sets level and fontSize to zero and fontStyle
 * to Regular, then returns false.
 */
using DraneZo.Text;

internal sealed class ParagraphStyleResolver : ParagraphStyleBase
{
    public override bool TryResolveStyle(
      MarkupParagraph paragraph,
      out int level,
      out double fontSize,
      out FontStyles fontStyle)
    {
        level = 0;
        fontSize = 0.0;
        fontStyle = FontStyles.Regular;
        return false;
    }
}
