/*
 * Read-only list of text segments built from index ranges over one TextBuffer. It maps a character
 * offset to the segment that contains it. The last hit is cached in lastIndex, so repeated lookups
 * in the same segment skip the linear scan.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;

#nullable disable

[ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class SegmentCollection : ReadOnlyCollection<ScopeEntry2>
{
  private readonly TextBuffer text;
  private int lastIndex;

  private SegmentCollection(TextBuffer text, IList<ScopeEntry2> segments)
    : base(segments)
  {
    this.text = text;
  }

  internal static SegmentCollection Create(TextBuffer text, IEnumerable<IndexRange> ranges)
  {
    return new SegmentCollection(text, (IList<ScopeEntry2>) Enumerable.ToArray<ScopeEntry2>(Enumerable.Select<IndexRange, ScopeEntry2>(ranges, range => ScopeEntry2.bwmg(text, range))));
  }

  public int FindSegmentIndex(int offset)
  {
    if (offset < 0 || offset > this.text.Length())
      throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580254685));
    // Offset 0 always maps to the first segment and offset Length to the last. The end offset is
    // accepted even though no half-open range contains it.
    if (offset == 0)
      return 0;
    if (offset == this.text.Length())
      return this.Count - 1;
    // Segments are half-open [bwmj, bwmk). With segments [0,5) and [5,9), offset 5 belongs to
    // index 1.
    ScopeEntry2 segment = this[this.lastIndex];
    if (offset >= segment.bwmj() && offset < segment.bwmk())
      return this.lastIndex;
    int num = 0;
    for (int index = 0; index < this.Count; ++index)
    {
      segment = this[index];
      if (offset >= segment.bwmj() && offset < segment.bwmk())
      {
        num = index;
        break;
      }
    }
    // If no segment contains the offset, num stays 0, so index 0 is returned and cached.
    this.lastIndex = num;
    return this.lastIndex;
  }
}
