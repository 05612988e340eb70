/*
 * Trims whitespace from the end of the shared output buffer from a computed position onward, and
 * returns the input text unchanged.
 */
using System;
internal sealed class TrailingTrimmer : TextFilter
{
  private readonly int offset;
  public TrailingTrimmer(int trimOffset)
  {
    offset = trimOffset;
  }
  public override string Apply(string text, ScopeContext2 context)
  {
    // The start is the sum of the context's start and end offsets plus this filter's offset, so 5,
    // 3 and 2 give 10. A start beyond the buffer's length makes ToString throw.
    int start = context.GetStartOffset() + context.GetEndOffset() + offset;
    string tail = context.GetEnvironment().GetOutput().ToString(start, context.GetEnvironment().GetOutput().Length - start);
    tail = tail.Trim();
    // The tail is removed and the trimmed copy is appended, so the text before the start is kept.
    context.GetEnvironment().GetOutput().Remove(start, context.GetEnvironment().GetOutput().Length - start);
    context.GetEnvironment().GetOutput().Append(tail);
    return text;
  }
}
