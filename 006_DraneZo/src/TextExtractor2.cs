/*
 * Lays out characters from an array of ValueWindow lines into a TextBlock3 grid, then renders that
 * grid as text. Each line gets one ItemCursor and an ItemEnumerator that walks its points, runs,
 * segment lists and characters, with the cursor itself holding the position. Layout sweeps
 * columns: a horizontal position grows by a step derived from the most common font size, and a
 * line's current character is written when its x falls behind that position or when a run boundary
 * calls for it. An optional Rectangle filters characters, and options can scale or replace the
 * step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using DraneZo;
using DraneZo.Text;

internal sealed class TextExtractor2
{
  private ValueWindow[] lines;
  private TextExtractionOptions options;
  private Rectangle rectangle;
  /// <summary>
  /// One enumerator per line, in the same order as lines; Layout rebuilds the list each time it
  /// runs.
  /// </summary>
  private List<IEnumerator<TextExtractor2.ItemCursor>> enumerators = new List<IEnumerator<TextExtractor2.ItemCursor>>();

  public TextExtractor2(ValueWindow[] a, Rectangle b)
  {
    this.lines = a;
    this.rectangle = b;
  }

  public TextExtractor2(ValueWindow[] a, Rectangle b, TextExtractionOptions c)
    : this(a, b)
  {
    this.options = c;
  }

  public string ExtractText()
  {
    TextBlock3 block = this.BuildContent();
    using (MemoryStream output = new MemoryStream())
    {
      // Writes and then decodes with the same big-endian UTF-16 encoding and no byte order mark,
      // so the characters come back unchanged.
      block.WriteTo((Stream) output, (Encoding) new UnicodeEncoding(true, false));
      output.Dispose();
      UnicodeEncoding unicodeEncoding = new UnicodeEncoding(true, false);
      // MemoryStream.ToArray still returns the written bytes after the stream is disposed.
      return unicodeEncoding.GetString(output.ToArray());
    }
  }

  /// <summary>
  /// Each call builds a fresh block, and Layout creates new cursors, so no progress carries over
  /// between calls.
  /// </summary>
  public TextBlock3 BuildContent()
  {
    TextBlock3 block = new TextBlock3();
    this.Layout(block);
    return block;
  }

  private void Layout(TextBlock3 block)
  {
    double position = 0.0;
    // The block's line spacing becomes the dominant rounded font size minus 2, with a minimum of
    // 2. With no text at all, FindLineSpacing falls back to the block's current spacing.
    block.SetLineSpacing(this.FindLineSpacing((int) block.GetLineSpacing()));
    // Example: a block width of 500 and a spacing of 10 give a step of 5.0 per sweep column.
    double step = (double) block.GetWidth() * (double) block.GetLineSpacing() / 1000.0;
    if (this.options != null)
    {
      // A scale factor between 0.1 and 10 multiplies the step. A magnitude under 0.1, including 0,
      // replaces the step with an estimated character width. Any other value, such as 20 or -5,
      // leaves the step unchanged.
      if (this.options.ScaleFactor >= 0.1 && this.options.ScaleFactor <= 10.0)
        step *= this.options.ScaleFactor;
      else if (Math.Abs(this.options.ScaleFactor) < 0.1)
        step = this.EstimateCharWidth((int) ((double) block.GetLineSpacing() + 2.0));
    }
    // With a rectangle, the block is indented to the first line that has points and whose high
    // value is at or below the rectangle's upper edge.
    if (!this.rectangle.IsEmpty)
    {
      for (int index = 0; index < this.lines.Length; ++index)
      {
        if (this.lines[index].GetPoints().Count > 0 && this.lines[index].GetHigh() <= this.rectangle.URY)
        {
          block.SetIndent(index);
          break;
        }
      }
    }
    this.enumerators.Clear();
    // The cursor and its enumerator share state, so the cursor fields are the enumerator's
    // position. Index ties the cursor to its grid row.
    for (int index = 0; index < this.lines.Length; ++index)
    {
      ValueWindow line = this.lines[index];
      TextExtractor2.ItemCursor cursor = new TextExtractor2.ItemCursor(line);
      cursor.Index = index;
      TextExtractor2.ItemSequence sequence = new TextExtractor2.ItemSequence(line, cursor);
      this.enumerators.Add(sequence.GetEnumerator());
    }
    int length = this.lines.Length;
    // The sweep stops after at most 5000 columns, or earlier once every enumerator reports
    // finished. The counter is passed as the column to WriteChar.
    for (int row = 0; row < 5000; ++row)
    {
      bool allDone = true;
      for (int index = 0; index < length; ++index)
      {
        IEnumerator<TextExtractor2.ItemCursor> enumerator = this.enumerators[index];
        // Current is null before the first MoveNext. A dirty cursor has already been written. Both
        // cases advance to the next character.
        TextExtractor2.ItemCursor cursor = enumerator.Current;
        if (cursor == null || cursor.IsDirty)
          cursor = TextExtractor2.Advance(enumerator);
        // The check runs after advancing, so a line that finishes on this pass no longer holds the
        // sweep open.
        if (allDone && !((TextExtractor2.ItemEnumerator) enumerator).IsDone())
          allDone = false;
        if (cursor == null)
          continue;
        bool check = true;
        bool write = false;
        TextMeasurer6 previous = cursor.PreviousLine;
        // Runs once, right after the cursor enters a new run. It decides whether the joining
        // character is written at once, whether a space goes into this column, or whether the
        // ordinary position test applies.
        if (previous != null && cursor.IsLineChanged && cursor.IsPendingCheck)
        {
          TextSegment3 firstSegment = previous.GetFont().GetFirstSegment();
          TextSegment3 previousLast = previous.GetFont().GetLastSegment();
          TextSegment3 currentLast = cursor.Line.GetFont().GetLastSegment();
          // With a single segment list, measuring starts at the previous run's GetFontSize value,
          // the same value MoveNext uses as a run's first Offset; otherwise it starts at 0.
          int start = previous.GetFont().Count == 1 ? previous.GetFontSize() : 0;
          // end is the x where the previous run's text stops: the start x plus the width measured
          // up to that run's GetOffset.
          double end = firstSegment.GetOffsetX(start) + firstSegment.MeasureWidth(start, previous.GetOffset(), true);
          double width = cursor.Line.GetWidth();
          if (!((object) previous is ColorSpaceInstance))
          {
            double currentDescent = currentLast.GetDescent();
            double previousDescent = previousLast.GetDescent();
            // Example: end 100, the current run's width 101.5 and descents -2 and -3 give a gap of
            // 1.5, which is below 2, so the character is written directly with no space.
            if (width - end < Math.Min(Math.Abs(previousDescent), Math.Abs(currentDescent)))
            {
              check = false;
              write = true;
            }
            else if (this.IsInsideRectangle(cursor))
            {
              // A space is written in this column while the character stays undirty, so it is
              // considered again on the next column.
              block.WriteChar(cursor.Index, row, ' ');
              check = false;
              write = false;
            }
          }
          else
          {
            double currentAscent = currentLast.GetAscent();
            double firstAscent = firstSegment.GetAscent();
            // If the first segment can split at the previous offset, the distance from its last
            // character's x to end is compared with two space widths.
            if (firstSegment.CanSplitAt(previous.GetOffset()))
            {
              double lastX = firstSegment.GetOffsetX(previous.GetOffset() - 1);
              double gap = Math.Abs(end - lastX);
              double x = 0.0;
              double fontSize;
              // Maps the font size through the text matrix and then the CTM, keeping only the
              // magnitude of the y component.
              firstSegment.GetGraphicsState().GetTextMatrix().Transform(x, firstSegment.GetGraphicsState().GetFontSize(), out x, out fontSize);
              firstSegment.GetGraphicsState().GetCtm().Transform(x, fontSize, out x, out fontSize);
              fontSize = Math.Abs(fontSize);
              double spaceWidth = (double) block.GetWidth() * fontSize / 1000.0;
              if (this.options != null && this.options.ScaleFactor >= 0.1 && this.options.ScaleFactor <= 10.0)
                spaceWidth *= this.options.ScaleFactor;
              // Example: a block width of 250 and a transformed size of 12 give a space width of
              // 3, so a gap under 6 is written directly.
              if (gap < spaceWidth * 2.0)
              {
                check = false;
                write = true;
              }
            }
            else if (width - end < Math.Min(firstAscent, currentAscent))
            {
              check = false;
              write = true;
            }
          }
          // Cleared so the run-change decision is made only once per change.
          cursor.IsPendingCheck = false;
        }
        // Ordinary rule: write once the cursor has moved past the run's starting offset, or once
        // the character's x lies behind the sweep position.
        if (check && (cursor.Offset > cursor.Line.GetFontSize() || this.GetX(cursor) < position))
        {
          // When the last segment can split at the run's offset, one character is skipped first.
          // If that ends the line, nothing is written.
          if (cursor.Line.GetFont().GetLastSegment().CanSplitAt(cursor.Line.GetOffset()))
            cursor = TextExtractor2.Advance(enumerator);
          if (cursor != null)
            write = true;
        }
        if (write)
          this.WriteCurrent(block, row, cursor);
      }
      position += step;
      if (allDone)
        break;
    }
  }

  /// <summary>
  /// Returns null when the enumerator is exhausted instead of its last Current.
  /// </summary>
  private static TextExtractor2.ItemCursor Advance(IEnumerator<TextExtractor2.ItemCursor> a)
  {
    TextExtractor2.ItemCursor cursor = (TextExtractor2.ItemCursor) null;
    if (a.MoveNext())
      cursor = a.Current;
    return cursor;
  }

  /// <summary>
  /// Builds a histogram of effective font sizes in buckets 0 to 72, weighted by character count.
  /// Each size is mapped through the CTM times the text matrix; the larger magnitude of x and y is
  /// rounded up and capped at 72. A segment repeated back to back is counted once.
  /// </summary>
  private double FindLineSpacing(double a)
  {
    int[] counts = new int[73];
    foreach (ValueWindow line in this.lines)
    {
      TextSegment3 previous = (TextSegment3) null;
      for (int index1 = 0; index1 < line.GetPoints().Count; ++index1)
      {
        NodeList runs = line.GetPoints().GetLine(index1);
        for (int index2 = 0; index2 < runs.Count; ++index2)
        {
          TextMeasurer6 run = runs[index2];
          for (int index3 = 0; index3 < run.GetFont().Count; ++index3)
          {
            foreach (TextSegment3 segment in run.GetFont().GetSegments(index3))
            {
              if ((object) segment != (object) previous)
              {
                double x = 0.0;
                double y;
                segment.GetGraphicsState().GetCtm().Multiply(segment.GetGraphicsState().GetTextMatrix()).Transform(x, segment.GetGraphicsState().GetFontSize(), out x, out y);
                y = Math.Max(Math.Abs(y), Math.Abs(x));
                int size = (int) Math.Min(Math.Ceiling(y), 72.0);
                counts[size] += segment.GetCharacters().GetString().Length;
              }
              previous = segment;
            }
          }
        }
      }
    }
    int maxCount = 0;
    int best = (int) Math.Ceiling(a);
    // The fullest bucket below 72 wins, with the earliest one winning ties, so sizes above 71 are
    // counted but never chosen. Example: 300 characters at size 10 and 200 at size 12 pick 10,
    // giving a spacing of 8.
    for (int index = 0; index < 72; ++index)
    {
      if (counts[index] > maxCount)
      {
        maxCount = counts[index];
        best = index;
      }
    }
    return Math.Max((double) best - 2.0, 2.0);
  }

  /// <summary>
  /// Starts from 0.6 times a. It averages width per character over segments whose rounded size,
  /// clamped to 2..72, equals a, capping each segment at 0.6 em per character. It returns the
  /// smaller of the two values. Example: a = 12 starts at 7.2; one such segment 50 wide with 10
  /// characters averages 5.0.
  /// </summary>
  private double EstimateCharWidth(int a)
  {
    double result = (double) a * 0.6;
    double totalWidth = 0.0;
    int totalChars = 0;
    foreach (ValueWindow line in this.lines)
    {
      TextSegment3 previous = (TextSegment3) null;
      for (int index1 = 0; index1 < line.GetPoints().Count; ++index1)
      {
        NodeList runs = line.GetPoints().GetLine(index1);
        for (int index2 = 0; index2 < runs.Count; ++index2)
        {
          TextMeasurer6 run = runs[index2];
          for (int index3 = 0; index3 < run.GetFont().Count; ++index3)
          {
            foreach (TextSegment3 segment in run.GetFont().GetSegments(index3))
            {
              if ((object) segment != (object) previous)
              {
                double x = 0.0;
                double y;
                segment.GetGraphicsState().GetTextMatrix().Transform(x, segment.GetGraphicsState().GetFontSize(), out x, out y);
                segment.GetGraphicsState().GetCtm().Transform(x, y, out x, out y);
                double fontSize = Math.Abs(y);
                if (Math.Max((int) Math.Min(Math.Ceiling(fontSize), 72.0), 2) == a)
                {
                  double width = (double) segment.GetWidth(false);
                  int length = segment.GetCharacters().GetString().Length;
                  double limit = fontSize * 0.6 * (double) length;
                  totalChars += length;
                  if (width > limit)
                    width = limit;
                  totalWidth += width;
                }
              }
              previous = segment;
            }
          }
        }
      }
    }
    // With no matching characters, 0/0 gives NaN, the comparison is false, and the 0.6·a default
    // is kept.
    if (result > totalWidth / (double) totalChars)
      result = totalWidth / (double) totalChars;
    return result;
  }

  /// <summary>
  /// The cursor is marked dirty and its cached x is cleared even when the character lies outside
  /// the rectangle, so it still advances on the next column.
  /// </summary>
  private void WriteCurrent(TextBlock3 a, int b, TextExtractor2.ItemCursor c)
  {
    if (this.IsInsideRectangle(c))
      a.WriteChar(c.Index, b, c.Segment.GetCharacters().GetString()[c.Offset]);
    c.IsDirty = true;
    c.CachedX = double.MinValue;
  }

  private bool IsInsideRectangle(TextExtractor2.ItemCursor a)
  {
    if (this.rectangle.IsEmpty)
      return true;
    // The vertical test uses the baseline of the run's last segment: it must be at least LLY, and
    // the baseline plus half the line height must be at most URY.
    double y = a.Line.GetFont().GetLastSegment().GetOffsetY(0, CoordinateOrigin.BaseLine);
    if (y >= this.rectangle.LLY && y + a.Line.GetFont().GetLastSegment().GetLineHeight() / 2.0 <= this.rectangle.URY)
    {
      double x = this.GetX(a);
      if (x >= this.rectangle.LLX)
        return x + a.Segment.MeasureWidth(a.Offset, a.Offset, false) <= this.rectangle.URX;
    }
    return false;
  }

  private void MarkWritten(TextExtractor2.ItemCursor a)
  {
    a.IsDirty = true;
    a.CachedX = double.MinValue;
  }

  private double GetX(TextExtractor2.ItemCursor a)
  {
    // double.MinValue marks an uncached x; Restart and WriteCurrent reset it to that value.
    if (a.CachedX == double.MinValue)
      a.CachedX = a.Segment.GetOffsetX(a.Offset);
    return a.CachedX;
  }

  /// <summary>
  /// Keeps all its state in the shared ItemCursor, so Current is always that one object. Reset,
  /// which the constructor also calls, rewinds the cursor.
  /// </summary>
  internal sealed class ItemEnumerator : IEnumerator<TextExtractor2.ItemCursor>, IEnumerator, IDisposable
  {
    private ValueWindow source;
    private TextExtractor2.ItemCursor cursor;

    public ItemEnumerator(ValueWindow a, TextExtractor2.ItemCursor b)
    {
      this.source = a;
      this.cursor = b;
      this.Reset();
    }

    public bool IsDone() => this.cursor.IsFinished;

    /// <summary>
    /// Each call moves Offset forward by one. When the last item of the last segment list passes
    /// the run's GetOffset, the cursor moves on to the next run or line and restarts Offset at that
    /// run's GetFontSize. After the last run of the last line, it sets IsFinished and returns
    /// false.
    /// </summary>
    public bool MoveNext()
    {
      if (this.cursor.IsFinished)
        return false;
      this.cursor.IsLineChanged = false;
      if (this.cursor.LineIndex < this.cursor.Source.GetPoints().Count)
      {
        NodeList runs = this.cursor.Source.GetPoints().GetLine(this.cursor.LineIndex);
        bool isLastLine = this.cursor.LineIndex == this.cursor.Source.GetPoints().Count - 1;
        if (this.cursor.RunIndex < runs.Count)
        {
          TextMeasurer6 run = runs[this.cursor.RunIndex];
          bool isLastRun = this.cursor.RunIndex == runs.Count - 1;
          if (this.cursor.SegmentIndex < run.GetFont().Count)
          {
            ItemList2 segments = run.GetFont().GetSegments(this.cursor.SegmentIndex);
            bool isLastSegment = this.cursor.SegmentIndex == run.GetFont().Count - 1;
            if (this.cursor.CharIndex < segments.Count)
            {
              this.cursor.Segment = segments[this.cursor.CharIndex];
              bool isLastChar = this.cursor.CharIndex == segments.Count - 1;
              ++this.cursor.Offset;
              if (isLastSegment && isLastChar && this.cursor.Offset > run.GetOffset())
              {
                if (isLastRun)
                {
                  this.cursor.RunIndex = 0;
                  if (isLastLine)
                  {
                    this.cursor.IsFinished = true;
                    return false;
                  }
                  ++this.cursor.LineIndex;
                }
                else
                  ++this.cursor.RunIndex;
                runs = this.cursor.Source.GetPoints().GetLine(this.cursor.LineIndex);
                run = runs[this.cursor.RunIndex];
                this.cursor.SegmentIndex = 0;
                this.cursor.CharIndex = 0;
                this.cursor.Offset = run.GetFontSize();
              }
              // When Offset runs past the segment's text, the cursor moves to item 0 of the next
              // segment list, or to the next item in the last list. Offset itself is not reset
              // here.
              if (this.cursor.Offset > this.cursor.Segment.GetCharacters().GetString().Length - 1)
              {
                if (!isLastSegment)
                {
                  ++this.cursor.SegmentIndex;
                  this.cursor.CharIndex = 0;
                }
                else if (!isLastChar)
                  ++this.cursor.CharIndex;
              }
              segments = run.GetFont().GetSegments(this.cursor.SegmentIndex);
              this.cursor.Segment = segments[this.cursor.CharIndex];
              this.cursor.IsDirty = false;
              // A run change records the old run and raises both flags that Layout's join check
              // reads.
              if ((object) run != (object) this.cursor.Line)
              {
                this.cursor.PreviousLine = this.cursor.Line;
                this.cursor.IsLineChanged = true;
                this.cursor.IsPendingCheck = true;
              }
              this.cursor.Line = run;
              return true;
            }
          }
        }
      }
      return false;
    }

    public void Reset()
    {
      this.cursor.Restart();
    }

    object IEnumerator.Current => ((IEnumerator<TextExtractor2.ItemCursor>) this).Current;

    /// <summary>
    /// An Offset of -1, set by Restart, means before the first MoveNext and is reported as null.
    /// </summary>
    public TextExtractor2.ItemCursor Current => this.cursor.Offset == -1 ? (TextExtractor2.ItemCursor) null : this.cursor;

    public void Dispose()
    {
    }
  }

  /// <summary>
  /// Every enumerator from this sequence resets and shares the same cursor, so they are not
  /// independent of each other.
  /// </summary>
  internal sealed class ItemSequence : IEnumerable<TextExtractor2.ItemCursor>, IEnumerable
  {
    private ValueWindow source;
    private TextExtractor2.ItemCursor cursor;

    public ItemSequence(ValueWindow a, TextExtractor2.ItemCursor b)
    {
      this.source = a;
      this.cursor = b;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return (IEnumerator) this.GetEnumerator();
    }

    public IEnumerator<TextExtractor2.ItemCursor> GetEnumerator()
    {
      return new TextExtractor2.ItemEnumerator(this.source, this.cursor);
    }
  }

  /// <summary>
  /// Index is the grid row; LineIndex, RunIndex, SegmentIndex and CharIndex locate the position;
  /// Offset indexes the segment's text.
  /// </summary>
  internal sealed class ItemCursor
  {
    internal ValueWindow Source;
    internal int Index;
    internal int LineIndex;
    internal int RunIndex;
    internal int SegmentIndex;
    internal int CharIndex;
    internal int Offset;
    internal TextSegment3 Segment;
    internal bool IsDirty;
    internal bool IsFinished;
    internal bool IsLineChanged;
    internal bool IsPendingCheck;
    internal TextMeasurer6 Line;
    internal TextMeasurer6 PreviousLine;
    internal double CachedX;

    public ItemCursor(ValueWindow a)
    {
      this.Source = a;
      this.Index = 0;
      this.Restart();
    }

    /// <summary>
    /// Index, Segment, Line and PreviousLine keep their values across a restart.
    /// </summary>
    internal void Restart()
    {
      this.LineIndex = 0;
      this.RunIndex = 0;
      this.SegmentIndex = 0;
      this.CharIndex = 0;
      this.Offset = -1;
      this.IsFinished = false;
      this.IsDirty = false;
      this.IsPendingCheck = false;
      this.IsLineChanged = false;
      this.CachedX = double.MinValue;
    }
  }
}
