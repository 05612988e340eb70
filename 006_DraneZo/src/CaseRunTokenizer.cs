/*
 * Enumerates a string as consecutive runs of characters, each returned as a TextAccumulator2.
 * MoveNext starts a run at the next unread character and builds the accumulator from whether that
 * character is lowercase. It then keeps appending characters while TryPeek finds more and the
 * lowercase test agrees with the accumulator. position holds the index of the last consumed
 * character, so it starts at -1 and Reset puts it back there.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class CaseRunTokenizer : IEnumerator<TextAccumulator2>
{
    #region Fields
    private string text;
    private int position;
    private int length;
    private TextAccumulator2 current;

    #endregion

    #region Constructors
    public CaseRunTokenizer(string str)
    {
        this.position = -1;
        this.text = str;
        this.length = str.Length;
    }
    #endregion

    #region Methods

    public void Dispose()
    {
        this.text = null;
    }

    public bool MoveNext()
    {
        // Stops once the last character has been consumed. For an empty string, length - 1 is -1,
        // which equals the starting position, so nothing is yielded.
        if (this.position == this.length - 1) return false;

        this.position++;
        char first = text[this.position];
        this.current = new TextAccumulator2(char.IsLower(first));
        this.current.Append(first);
        char ch;

        while (this.TryPeek(out ch))
        {
            bool b = char.IsLower(ch);
            // Breaks exactly when one flag is true and the other false. A run therefore continues
            // only while ShouldPreserveWhitespace() and IsLower agree.
            if (!(this.current.ShouldPreserveWhitespace() & b) && (this.current.ShouldPreserveWhitespace() || b)) break;

            this.position++;
            this.current.Append(ch);
        }

        return true;
    }

    private bool TryPeek(out char ch)
    {
        int next = this.position + 1;
        if (next < this.length)
        {
            ch = this.text[next];
            return true;
        }

        ch = '\0';
        return false;
    }

    public void Reset()
    {
        this.position = -1;
        this.current = null;
    }
    #endregion

    #region Properties
    public TextAccumulator2 Current
    {
        get
        {
            return this.current;
        }
    }

    object IEnumerator.Current
    {
        get
        {
            return this.Current;
        }
    }
    #endregion
}
