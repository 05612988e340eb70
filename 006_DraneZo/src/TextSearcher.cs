/*
 * Builds one searchable string from the text segments of a page region and records, for each
 * character position, which segment and index it came from. Inside a block, characters are ordered
 * by x; a space is inserted wherever a gap appears, and a separator goes between blocks.
 * SearchText runs a regex or a literal search on that string and maps each match back through the
 * position table to segments and contiguous spans. An empty pattern returns the text and either
 * all segments or the ones visible in the bounds. The position table is filled once, in the
 * constructor.
 */
using DraneZo;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

#nullable disable

internal sealed class TextSearcher : PageRegion
{
  /// <summary>
  /// Widens the rectangle checks in BuildText and CollectVisibleSegments by 0.1 on each side.
  /// </summary>
  private double tolerance = 0.1;
  private int currentBlockIndex;
  private TextEditState content = new TextEditState();
  /// <summary>
  /// Keyed by position in the built string; inserted spaces have no entry, and block separators get
  /// entries with block index -1.
  /// </summary>
  private SortedList<int, TextSearcher.CharacterInfo> characters = new SortedList<int, TextSearcher.CharacterInfo>();

  public TextSearcher(List<TextSegment3> textLines, Rectangle rectangle)
    : base(textLines, rectangle)
  {
    // Runs after the base constructor so Items() is available, and fills characters as it goes.
    string lString = this.BuildText(textLines, rectangle);
    this.content.SetPrimaryText(lString);
  }

  public override string GetKey() => this.content.GetOriginalText();

  /// <summary>
  /// When matches are found it returns null and puts them in results; with no match the search text
  /// is empty and an empty array comes back.
  /// </summary>
  internal TextSegment3[] SearchText(
    string searchPattern,
    bool useRegex,
    Regex regex,
    out TextEditState searchStr,
    out QueryState[] results)
  {
    if (!string.IsNullOrEmpty(searchPattern))
    {
      TextEditState pattern = new TextEditState();
      pattern.SetText(searchPattern);
      if (useRegex)
      {
        searchStr = (TextEditState) null;
        MatchCollection matches;
        if (regex == null)
          matches = DraneZo.Text.RegexManager.CreateRegex(searchPattern, RegexOptions.Multiline).Matches(this.content.GetPrimaryText());
        else
          matches = regex.Matches(this.content.GetPrimaryText());
        results = this.FindMatches(matches);
        // When the regex finds nothing, control falls through to a literal search for the same
        // pattern.
        if (results != null)
          return (TextSegment3[]) null;
      }
      searchStr = (TextEditState) null;
      results = this.FindOccurrences(searchPattern);
      if (results != null)
        return (TextSegment3[]) null;
    }
    else
    {
      // Empty bounds mean no clipping, so every segment is returned.
      if (this.Bounds().IsEmpty)
      {
        searchStr = new TextEditState();
        searchStr.SetText(this.GetKey());
        results = (QueryState[]) null;
        return this.Items().ToArray();
      }
      List<TextSegment3> visibleSegments = this.CollectVisibleSegments();
      searchStr = new TextEditState();
      searchStr.SetText(this.GetKey());
      results = (QueryState[]) null;
      return visibleSegments.ToArray();
    }
    // Reached only when neither search matched.
    searchStr = new TextEditState();
    searchStr.SetText(string.Empty);
    results = (QueryState[]) null;
    return new TextSegment3[0];
  }

  private QueryState[] FindOccurrences(string text)
  {
    List<int> positions = this.FindPositions(text);
    if (positions.Count == 0)
      return (QueryState[]) null;
    QueryState[] results = new QueryState[positions.Count];
    for (int index = 0; index < results.Length; ++index)
    {
      TextEditState state = new TextEditState();
      state.SetPrimaryText(text);
      // A match starting on an inserted space takes the character after it, which always has an
      // entry.
      TextSearcher.CharacterInfo first = this.characters.ContainsKey(positions[index]) ? this.characters[positions[index]] : this.characters[positions[index] + 1];
      TextSegment3[] segments;
      ContentSpan[] spans = this.GetSpans(positions[index], positions[index] + text.Length, out segments);
      results[index] = new QueryState();
      results[index].Text = state;
      // Holds the first character's index within its segment.
      results[index].Count = first.GetIndexInBlock();
      results[index].Items = segments;
      results[index].Children = spans;
    }
    return results;
  }

  /// <summary>
  /// Finds ordinal, non-overlapping occurrences: "aa" in "aaaa" gives 0 and 2. The text must not be
  /// empty, or the search would never move forward; SearchText checks this.
  /// </summary>
  private List<int> FindPositions(string text)
  {
    List<int> positions = new List<int>();
    int startIndex = this.content.GetPrimaryText().IndexOf(text, StringComparison.Ordinal);
    while (startIndex != -1)
    {
      positions.Add(startIndex);
      startIndex = this.content.GetPrimaryText().IndexOf(text, startIndex + text.Length, StringComparison.Ordinal);
    }
    return positions;
  }

  private QueryState[] FindMatches(MatchCollection matches)
  {
    // Null rather than an empty array, which lets SearchText fall back to a literal search.
    if (matches.Count == 0)
      return (QueryState[]) null;
    QueryState[] results = new QueryState[matches.Count];
    for (int i = 0; i < matches.Count; ++i)
    {
      Match match = matches[i];
      TextEditState state = new TextEditState();
      state.SetPrimaryText(match.Value);
      // A match starting at an inserted space, which has no entry, takes the character after it.
      TextSearcher.CharacterInfo first = this.characters.ContainsKey(match.Index) ? this.characters[match.Index] : this.characters[match.Index + 1];
      TextSegment3[] segments;
      ContentSpan[] spans = this.GetSpans(match.Index, match.Index + match.Length, out segments);
      results[i] = new QueryState();
      results[i].Text = state;
      results[i].Count = first.GetIndexInBlock();
      results[i].Items = segments;
      results[i].Children = spans;
    }
    return results;
  }

  /// <summary>
  /// Walks positions from 'from' up to but not including 'to'. Positions with no entry and
  /// separators end the current span. Consecutive indexes in one segment extend a span whose Length
  /// ends as the last index, not a count: indexes 3, 4, 5 give Start 3, Length 5. Each segment is
  /// output once, in the order it is first met.
  /// </summary>
  private ContentSpan[] GetSpans(int from, int to, out TextSegment3[] segments)
  {
    List<ContentSpan> spans = new List<ContentSpan>();
    List<TextSegment3> segmentList = new List<TextSegment3>();
    HashSet<int> seenBlocks = new HashSet<int>();
    ContentSpan current = (ContentSpan) null;
    for (int position = from; position < to; ++position)
    {
      TextSearcher.CharacterInfo info;
      if (!this.characters.TryGetValue(position, out info))
      {
        current = (ContentSpan) null;
      }
      else
      {
        if (info.IsLineBreak() || info.GetBlockIndex() < 0)
        {
          current = (ContentSpan) null;
          continue;
        }
        TextSegment3 segment = this.Items()[info.GetBlockIndex()];
        if (seenBlocks.Add(info.GetBlockIndex()))
          segmentList.Add(segment);
        // Owners are compared by reference, so equal but distinct segments start separate spans.
        if (current != null && (object) current.Owner == (object) segment && current.Length + 1 == info.GetIndexInBlock())
          current.Length = info.GetIndexInBlock();
        else
          spans.Add(current = new ContentSpan()
          {
            Owner = segment,
            Start = info.GetIndexInBlock(),
            Length = info.GetIndexInBlock()
          });
      }
    }
    segments = segmentList.ToArray();
    return spans.ToArray();
  }

  /// <summary>
  /// A segment is kept when the region covers at least half the height of its padded box.
  /// </summary>
  private List<TextSegment3> CollectVisibleSegments()
  {
    List<TextSegment3> visibleSegments = new List<TextSegment3>();
    foreach (TextSegment3 segment in this.Items())
    {
      string trimmed = segment.GetCharacters().GetPrimaryText().TrimEnd();
      // Trailing whitespace is left out of the measured bounds; an all-blank segment measures its
      // first character.
      Rectangle bounds = segment.GetBounds(0, trimmed.Length > 0 ? trimmed.Length - 1 : 0, false);
      double height = bounds.URY - bounds.LLY;
      // With no font, the bottom is raised by 30% of the height: a height of 10 gives an offset of
      // 3, so the target runs from LLY-0.1+3 to URY+0.1.
      double offset = Math.Abs(segment.GetGraphicsState().GetFont() == null ? height * 0.3 : segment.GetGraphicsState().GetFont().ToUnits(height));
      Rectangle target = new Rectangle(bounds.LLX - this.tolerance, bounds.LLY - this.tolerance + offset, bounds.URX + this.tolerance, bounds.URY + this.tolerance, true);
      Rectangle overlap = this.Bounds().Intersect(target);
      if (overlap != (Rectangle) null && overlap.Height >= target.Height / 2.0)
        visibleSegments.Add(segment);
    }
    return visibleSegments;
  }

  private string BuildText(List<TextSegment3> textLines, Rectangle rectangle)
  {
    StringBuilder stringBuilder = new StringBuilder();
    int position = 0;
    TextBlockBuilder blockBuilder = new TextBlockBuilder();
    blockBuilder.Layout(textLines);
    int blockCount = blockBuilder.Blocks().Length;
    for (int blockIndex = 0; blockIndex < blockCount; ++blockIndex)
    {
      ValueWindow block = blockBuilder.Blocks()[blockIndex];
      // Blocks without points add no text and no separator.
      if (block.GetPoints().Count == 0)
        continue;
      SortedList<double, List<TextSearcher.CharacterInfo>> sortedList = this.GroupByPosition(block.CollectItems());
      // Reset for each block, so a block's first character never gets a leading space.
      double previousEnd = double.MinValue;
      foreach (KeyValuePair<double, List<TextSearcher.CharacterInfo>> keyValuePair in sortedList)
      {
        double x = keyValuePair.Key;
        foreach (TextSearcher.CharacterInfo info in keyValuePair.Value)
        {
          if (rectangle.IsEmpty)
          {
            // Example: the previous character at x 10, width 5, spacing 1.5 ends at 16.5, so a
            // character at 17 gets a space and one at 16 does not.
            if (previousEnd != double.MinValue && (int) info.GetCharacter() != 32 && !PdfUtility.IsNbspCode(info.GetCharacter()) && x > previousEnd)
            {
              stringBuilder.Append(' ');
              stringBuilder.Append(info.GetCharacter());
              // The inserted space takes this position and gets no entry; the character lands on
              // the next position.
              ++position;
            }
            else
              stringBuilder.Append(info.GetCharacter());
          }
          else
          {
            // Both edges must fall inside the rectangle give or take the tolerance: with LLX 50, x
            // 49.95 passes and 49.85 is dropped.
            if (!(x >= rectangle.LLX - this.tolerance) || !(x + info.GetWidth() <= rectangle.URX + this.tolerance))
              continue;
            if (previousEnd != double.MinValue && (int) info.GetCharacter() != 32 && !PdfUtility.IsNbspCode(info.GetCharacter()) && x > previousEnd)
            {
              stringBuilder.Append(' ');
              stringBuilder.Append(info.GetCharacter());
              ++position;
            }
            else
              stringBuilder.Append(info.GetCharacter());
          }
          previousEnd = x + info.GetWidth() + info.GetSpacing();
          info.SetGlobalIndex(position);
          // Stores the character at its string position, which matches its GlobalIndex.
          this.characters.Add(position, info);
          ++position;
        }
      }
      // No separator follows the last block; the separator text gets two entries, '\r' then '\n',
      // at successive positions.
      if (blockIndex != blockCount - 1)
      {
        stringBuilder.Append(StringDecoder2.GetString(1580694430));
        TextSearcher.CharacterInfo carriageReturn = new TextSearcher.CharacterInfo();
        carriageReturn.SetCharacter('\r');
        carriageReturn.SetBlockIndex(-1);
        carriageReturn.SetLineBreak(true);
        this.characters.Add(position, carriageReturn);
        ++position;
        TextSearcher.CharacterInfo lineFeed = new TextSearcher.CharacterInfo();
        lineFeed.SetCharacter('\n');
        lineFeed.SetBlockIndex(-1);
        lineFeed.SetLineBreak(true);
        this.characters.Add(position, lineFeed);
        ++position;
      }
    }
    return stringBuilder.ToString();
  }

  /// <summary>
  /// Groups the characters of a block by x rounded to two decimals, so characters from different
  /// segments interleave by position. Characters with the same rounded x stay in insertion order.
  /// </summary>
  private SortedList<double, List<TextSearcher.CharacterInfo>> GroupByPosition(List<TextSegment3> segments)
  {
    SortedList<double, List<TextSearcher.CharacterInfo>> sortedList = new SortedList<double, List<TextSearcher.CharacterInfo>>();
    foreach (TextSegment3 segment in segments)
    {
      // Counts from 0 within each segment; this value is what IndexInBlock stores.
      int index = 0;
      // A segment not found in Items() gets -1, so GetSpans skips its characters.
      this.currentBlockIndex = this.IndexOfSegment(segment);
      for (int charIndex = 0; charIndex < segment.GetCharacters().GetOriginalText().Length; ++charIndex)
      {
        double x = Math.Round(segment.GetOffsetX(charIndex), 2);
        double width = segment.MeasureWidth(charIndex, charIndex, false);
        // Gap threshold of 150/1000 of the font size before scaling: font size 12 gives 1.8.
        double spacing = segment.ComputeScaledWidth(150.0 * segment.GetGraphicsState().GetFontSize() / 1000.0);
        TextSearcher.CharacterInfo info = new TextSearcher.CharacterInfo();
        info.SetCharacter(segment.GetCharacters().GetOriginalText()[charIndex]);
        info.SetWidth(width);
        info.SetBlockIndex(this.currentBlockIndex);
        info.SetIndexInBlock(index);
        info.SetSpacing(spacing);
        if (!sortedList.ContainsKey(x))
          sortedList.Add(x, new List<TextSearcher.CharacterInfo>() { info });
        else
          sortedList[x].Add(info);
        ++index;
      }
    }
    return sortedList;
  }

  /// <summary>
  /// Linear search by reference; -1 when absent.
  /// </summary>
  private int IndexOfSegment(TextSegment3 segment)
  {
    for (int index = 0; index < this.Items().Count; ++index)
    {
      if ((object) this.Items()[index] == (object) segment)
        return index;
    }
    return -1;
  }

  /// <summary>
  /// Per-character record used to map search hits back to segments; separator records have block
  /// index -1 and the line-break flag set.
  /// </summary>
  private sealed class CharacterInfo
  {
    private char character;
    private double width;
    private int globalIndex;
    private int blockIndex;
    private int indexInBlock;
    private double spacing;
    private bool lineBreak;

    public char GetCharacter() => this.character;

    public void SetCharacter(char value) => this.character = value;

    public double GetWidth() => this.width;

    public void SetWidth(double value) => this.width = value;

    public int GetGlobalIndex() => this.globalIndex;

    public void SetGlobalIndex(int value) => this.globalIndex = value;

    public int GetBlockIndex() => this.blockIndex;

    public void SetBlockIndex(int value) => this.blockIndex = value;

    public int GetIndexInBlock() => this.indexInBlock;

    public void SetIndexInBlock(int value) => this.indexInBlock = value;

    public double GetSpacing() => this.spacing;

    public void SetSpacing(double value) => this.spacing = value;

    public bool IsLineBreak() => this.lineBreak;

    public void SetLineBreak(bool value) => this.lineBreak = value;
  }
}
