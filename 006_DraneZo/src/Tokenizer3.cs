/*
 * Splits a string into tokens on demand. Each NextToken call skips whitespace and returns a code,
 * leaving any identifier or bracket text in buffer. The codes are 3 for identifiers, 4 for
 * [bracketed] text, 1 and 2 for the two parentheses, 5 for %, 6 for :, and 7 for a dot. It returns
 * -1 at the end of input or on an unknown character, which also sets hasError.
 */
using System.Text;

#nullable enable
internal sealed class Tokenizer3
{
  protected string source;
  /// <summary>
  /// Starts at -1 so that the constructor's Advance loads the first character. current becomes -1
  /// once position passes the end.
  /// </summary>
  protected int position = -1;
  protected int current;
  protected int length;
  public StringBuilder buffer = new StringBuilder();
  public bool hasError;

  public Tokenizer3(string source)
  {
    this.source = source;
    this.length = source.Length;
    this.Advance();
  }

  public int NextToken()
  {
    this.buffer.Length = 0;
    while (this.current != -1)
    {
      if (this.current == 32 || this.current == 10 || this.current == 13 || this.current == 9)
      {
        this.Advance();
        continue;
      }
      if (this.current >= 97 && this.current <= 122 || this.current >= 65 && this.current <= 90 || this.current == 95)
      {
        this.buffer.Append((char) this.current);
        this.Advance();
        while (this.current >= 97 && this.current <= 122 || this.current >= 65 && this.current <= 90 || this.current >= 48 && this.current <= 57 || this.current == 95)
        {
          this.buffer.Append((char) this.current);
          this.Advance();
        }
        return 3;
      }
      if (this.current == 40)
      {
        this.Advance();
        return 1;
      }
      if (this.current == 41)
      {
        this.Advance();
        return 2;
      }
      if (this.current == 37)
      {
        this.Advance();
        return 5;
      }
      if (this.current == 58)
      {
        this.Advance();
        return 6;
      }
      if (this.current == 46)
      {
        this.Advance();
        return 7;
      }
      if (this.current == 91)
      {
        this.Advance();
        while (this.current != 93 && this.current != -1)
        {
          // A backslash before ] adds just the ], so [a\]b] yields a]b. Before any other
          // character, both the backslash and the character are kept. An unclosed bracket ends at
          // the end of the input.
          if (this.current == 92)
          {
            this.Advance();
            if (this.current != 93)
              this.buffer.Append('\\');
            if (this.current == -1)
              break;
            this.buffer.Append((char) this.current);
          }
          else
            this.buffer.Append((char) this.current);
          this.Advance();
        }
        this.Advance();
        return 4;
      }
      this.Advance();
      this.hasError = true;
      break;
    }
    return -1;
  }

  protected void Advance()
  {
    ++this.position;
    if (this.position >= this.length)
      this.current = -1;
    else
      this.current = (int) this.source[this.position];
  }
}
