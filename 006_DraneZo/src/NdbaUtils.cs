using System;
using System.Text;

/// <summary>
/// Defines the <see cref="Tokenizer4" />
/// </summary>
internal sealed class Tokenizer4
{
    /// <summary>
    /// Defines the source
    /// </summary>
    protected string source;

    /// <summary>
    /// Defines the position
    /// </summary>
    protected int position = -1;

    /// <summary>
    /// Defines the TokenText
    /// </summary>
    public StringBuilder TokenText = new StringBuilder();

    /// <summary>
    /// Defines the current
    /// </summary>
    protected int current;

    /// <summary>
    /// Defines the length
    /// </summary>
    protected int length;

    /// <summary>
    /// Defines the HasError
    /// </summary>
    public bool HasError;

    /// <summary>
    /// Initializes a new instance of the <see cref="Tokenizer4"/> class.
    /// </summary>
    /// <param name="text">The text<see cref="string"/></param>
    public Tokenizer4(string text)
    {
        this.source = text;
        this.length = text.Length;
        // Loads the first character so current is valid before the first NextToken; empty text
        // gives -1 at once.
        this.Advance();
    }

    /// <summary>
    /// Reads the next token.
    /// </summary>
    /// <returns>The token code; -1 at the end or on error.</returns>
    public int NextToken()
    {
        // Clears the previous token text; only identifier and bracketed tokens fill it.
        this.TokenText.Length = 0;

        while (this.current != -1)
        {
            if (this.current == ' ' ||
                this.current == '\n' ||
                this.current == '\r' ||
                this.current == '\t')
            {
                this.Advance();
                continue;
            }

            // An identifier starts with a letter or underscore and may go on with digits; only
            // ASCII letters count.
            if (this.current >= 'a' && this.current <= 'z' ||
                this.current >= 'A' && this.current <= 'Z' ||
                this.current == '_')
            {
                this.TokenText.Append((char)this.current);
                this.Advance();

                while (this.current >= 'a' && this.current <= 'z' ||
                       this.current >= 'A' && this.current <= 'Z' ||
                       this.current >= '0' && this.current <= '9' ||
                       this.current == '_')
                {
                    this.TokenText.Append((char)this.current);
                    this.Advance();
                }

                return 3;
            }

            if (this.current == '(')
            {
                this.Advance();
                return 1;
            }

            if (this.current == ')')
            {
                this.Advance();
                return 2;
            }

            if (this.current == '%')
            {
                this.Advance();
                return 5;
            }

            if (this.current == ':')
            {
                this.Advance();
                return 6;
            }

            if (this.current == '.')
            {
                this.Advance();
                return 7;
            }

            if (this.current == '[')
            {
                this.Advance();

                // Runs to the closing bracket or the end of input; an unclosed bracket still
                // returns 4 with the text read so far.
                while (this.current != ']' && this.current != -1)
                {
                    if (this.current == '\\')
                    {
                        this.Advance();
                        // A backslash before ']' is dropped so "\]" yields "]"; any other escape
                        // keeps the backslash, "\a" stays "\a".
                        if (this.current != ']')
                        {
                            this.TokenText.Append('\\');
                        }

                        // A backslash at the end of input ends the token.
                        if (this.current == -1)
                        {
                            break;
                        }

                        this.TokenText.Append((char)this.current);
                    }
                    else
                    {
                        this.TokenText.Append((char)this.current);
                    }

                    this.Advance();
                }

                // Steps past the closing bracket; at end of input this only moves position
                // further.
                this.Advance();
                return 4;
            }

            // Any other character is consumed and flagged, so the next call resumes after it.
            this.Advance();
            this.HasError = true;
            return -1;
        }

        return -1;
    }

    /// <summary>
    /// Moves to the next character.
    /// </summary>
    protected void Advance()
    {
        this.position++;
        // Once past the end, current stays -1 on every later call.
        if (this.position >= this.length)
        {
            this.current = -1;
            return;
        }

        this.current = this.source[this.position];
    }
}

/// <summary>
/// Defines the <see cref="ValueHolder19" />
/// </summary>
internal class ValueHolder19
{
    /// <summary>
    /// Defines the value
    /// </summary>
    protected object value;

    /// <summary>
    /// Initializes a new instance of the <see cref="ValueHolder19"/> class.
    /// </summary>
    /// <param name="value">The value<see cref="object"/></param>
    public ValueHolder19(object value)
    {
        if (value == null)
        {
            // Null is rejected here so GetValue and ToString can rely on a non-null value.
            throw new ArgumentException(StringDecoder2.GetString(1579528673));
        }

        this.value = value;
    }

    /// <summary>
    /// Gets the value
    /// </summary>
    /// <returns>The <see cref="object"/></returns>
    public object GetValue()
    {
        return this.value;
    }

    /// <summary>
    /// For ToString()
    /// </summary>
    /// <returns>The string of the value.</returns>
    public override string ToString()
    {
        return this.value.ToString();
    }
}
