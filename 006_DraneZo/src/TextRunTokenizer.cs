/*
 * Handles two control words, matched against decoded strings, that render the following token's
 * text with a horizontal line added. BuildItems lays out the token through the owner's ParseText.
 * It then appends a polyline from the cursor's starting x to the right edge of the laid-out items.
 * Finally it advances the index and the cursor past the consumed text.
 */
using System;
using System.Text;
using System.Collections.Generic;
internal sealed class TextRunTokenizer : ContentProcessor4
{
  /// <summary>
  /// The element factory is taken from the shared instance when the tokenizer is created.
  /// </summary>
  private readonly ElementFactory elementFactory = SharedState.GetInstance().GetProvider();

  public TextRunTokenizer(TextLayoutEngine context)
    : base(context)
  {
  }

  public override bool IsSupported() => true;

  /// <summary>
  /// Matches only on exact, case-sensitive equality with one of the two strings.
  /// </summary>
  public override bool IsMatch(string str)
  {
    string s1 = StringDecoder2.GetString(1579458849);
    string strB1 = str;
    if (s1.Equals(strB1))
      return true;
    string s2 = StringDecoder2.GetString(1579458865);
    string strB2 = str;
    return s2.Equals(strB2);
  }

  public override List<ParseResult> BuildItems(
    string text,
    FontDescriptor font,
    TextLayoutEngine.LayoutCursor pos,
    int index)
  {
    string controlWord = RtfParser.ReadControlWord(text.Substring(index));
    // Any other control word throws ArgumentException.
    if (!StringDecoder2.GetString(1579458849).Equals(controlWord) &&
    !StringDecoder2.GetString(1579458865).Equals(controlWord))
      throw new ArgumentException(StringDecoder2.GetString(1579459008));
    index += controlWord.Length;
    float startX = pos.offsetX;
    StringBuilder buffer =
    new StringBuilder();
    buffer.Remove(0, buffer.Length);
    // ReadToken fills the buffer with the token text and returns how many characters it consumed.
    int tokenLength = RtfParser.ReadToken(text.Substring(index), buffer, false);
    List<ParseResult> items = owner.ParseText(buffer.ToString(), font, pos, true);
    buffer.Remove(0, buffer.Length);
    float endX = LayoutUtils.GetBoundary((IList<ParseResult>)items, LayoutUtils.BoundaryKind.Right);
    float lineY = 0.0f;
    if (StringDecoder2.GetString(1579458849).Equals(controlWord))
    {
      // For the first word, the line is placed at the cursor's y minus the items' vertical gap and
      // 2 more units.
      lineY = pos.offsetY - LayoutUtils.GetVerticalGap((IList<ParseResult>)items, false) - 2f;
    }
    else if (StringDecoder2.GetString(1579458865).Equals(controlWord))
    {
      // For the second word, the line is placed 1 unit past the items' boundary, excluding
      // descent.
      lineY = LayoutUtils.GetBoundary((IList<ParseResult>)items, LayoutUtils.BoundaryKind.DownWithOutDescent) + 1f;
    }
    // Both endpoints share lineY, so the line is horizontal and spans startX to endX.
    PolylineShape line =
    this.elementFactory.CreatePolylineFromValues(owner.GetCurrentTemplate(), new float[4]
    {
      startX,
      lineY,
      endX,
      lineY
    });
    items.Add(ShapeOps.CombineWithOperator(line.GetOwner(), new ParseResult[] { line }));
    // Subtracting 1 leaves the index on the last consumed character; with index 10 and a token
    // length of 5, it becomes 14.
    index += tokenLength - 1;
    currentDepth = index;
    // Moving the cursor to the text's right edge makes following content start after it.
    pos.offsetX = endX;
    return items;
  }
}
