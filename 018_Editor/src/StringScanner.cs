#nullable disable
using System;

internal sealed class StringScanner
{
    private readonly string text;
    private readonly int start;
    private int position;

    internal StringScanner(string text, int position)
    {
      // Empty text and out-of-range starts are rejected, so a fresh scanner is never at the end.
      if (string.IsNullOrEmpty(text))
        throw new ArgumentException(StringResolver.bsm(-1069125147), StringResolver.bsm(-1069125231));
      if (position < 0)
        throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069125202), (object) position, StringResolver.bsm(-1069125189));
      if (position >= text.Length)
        throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069125278), (object) position, StringResolver.bsm(-1069125249));
      this.text = text;
      this.start = this.position = position;
    }

    internal StringScanner(string text)
      : this(text, 0)
    {
    }

    internal int StartIndex() => this.start;

    internal string Source() => this.text;

    internal bool AtStart() => this.position == this.start;

    internal bool AtEnd() => this.position == this.text.Length;

    internal int PreviousIndex()
    {
      // Gives the index of the last character read, or -1 if none has been read since start.
      return this.AtStart() ? -1 : this.position - 1;
    }

    internal int CurrentIndex()
    {
      return this.AtEnd() ? -1 : this.position;
    }

    /// <summary>
    /// Counts the characters read since start. For example, start 2 and position 5 gives 3.
    /// </summary>
    internal int ConsumedLength()
    {
      if (this.AtStart())
        return 0;
      return this.AtEnd() ? this.text.Length - this.start : this.position - this.start;
    }

    internal char Read()
    {
      if (this.AtEnd())
        return '\uFFFF';
      char ch = this.text[this.position];
      ++this.position;
      return ch;
    }

    internal bool Skip(int delta)
    {
      if (delta < 0)
        throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069125324));
      if (this.AtEnd())
        return false;
      // Movement is clamped at the end. In "abcdef" at position 4, Skip(5) lands on 6 and returns
      // false.
      this.position = delta >= this.text.Length - this.position ? this.text.Length : this.position + delta;
      return !this.AtEnd();
    }

    internal char Peek()
    {
      return this.AtEnd() ? '\uFFFF' : this.text[this.position];
    }

    /// <summary>
    /// Offsets are relative to the last character read. In "abcd" after two reads, PeekAt(0) is
    /// 'b', PeekAt(1) is 'c' and PeekAt(-1) is 'a'. PeekAt(-2) gives char.MinValue, because it
    /// would reach back past start.
    /// </summary>
    internal char PeekAt(int delta)
    {
      if (delta == 0)
        return this.Current();
      if (delta < 0)
      {
        if (this.AtStart() || this.ConsumedLength() + delta < 1)
          return char.MinValue;
        return this.text[this.PreviousIndex() + delta];
      }
      int num = this.AtStart() ? this.start - 1 : this.PreviousIndex();
      return this.AtEnd() || num + delta >= this.text.Length ? '\uFFFF' : this.text[num + delta];
    }

    internal char Current()
    {
      return this.AtStart() ? char.MinValue : this.text[this.position - 1];
    }

    /// <summary>
    /// Returns the distance actually moved. From start 0 and position 3, Rewind(5) stops at 0 and
    /// returns 3.
    /// </summary>
    internal int Rewind(int delta)
    {
      if (delta < 0)
        throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069125439));
      if (delta == 0 || this.AtStart())
        return 0;
      int previous = this.position;
      int position = previous - delta;
      if (position < this.start)
        position = this.start;
      this.position = position;
      return previous - position;
    }

    public string ReadRest()
    {
      if (this.AtEnd())
        return string.Empty;
      string str = this.text.Substring(this.position);
      this.position = this.text.Length;
      return str;
    }

    /// <summary>
    /// The parameter text shadows the field, so the search uses this.text. A miss moves to the end.
    /// In "a=b;c", SkipTo(";", true) moves from 0 to 4.
    /// </summary>
    public bool SkipTo(string text, bool moveToFound)
    {
      if (string.IsNullOrEmpty(text))
        throw new ArgumentException(StringResolver.bsm(-1069125410), StringResolver.bsm(-1069125496));
      if (this.AtEnd())
        return false;
      int num = this.text.IndexOf(text, this.position, StringComparison.Ordinal);
      if (num == -1)
      {
        this.position = this.text.Length;
        return false;
      }
      this.position = moveToFound ? num + text.Length : num;
      return true;
    }
}
