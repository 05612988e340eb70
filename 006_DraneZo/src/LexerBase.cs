/*
 * Abstract base for character-mapping lexers. Subclasses supply name, character checks, code
 * conversions and a transition table. The base keeps an open-scope counter, a small set of
 * distinct recent characters whose arrivals are reported to an optional observer, and a
 * brace-wrapped text form.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal abstract class LexerBase : IFontTable
{
    /// <summary>
    /// A public static, mutable field, so one assignment changes the value for every lexer.
    /// </summary>
    public static char Separator = '#';

    /// <summary>
    /// Only ever incremented, so once any increment has happened HasOpenScope stays true for this
    /// instance.
    /// </summary>
    private long openCount;

    protected ILogWriter observer;

    private List<char> recentChars;

    public abstract string GetName();

    public abstract char TransformChar(char c);

    public abstract bool IsValidChar(char c);

    public abstract string GetCurrentValue();

    public abstract string GetDisplayText();

    public abstract List<string> GetWords();

    public abstract string GetSource();

    public abstract Tier CreateCursor();

    public abstract int MapCodeCore(int code);

    public abstract int ToCode(int code);

    public abstract int ConvertCode(int code);

    public abstract int Shift(int value);

    public abstract int Negate(int value);

    public abstract int Scale(int value);

    public abstract int Combine(int first, int second);

    public abstract int[] GetCodes();

    public abstract bool IsEmpty();

    public abstract Dictionary<int, Dictionary<int, int>> GetTransitionTable();

    protected void IncrementOpenCount()
    {
        openCount++;
    }

    public bool HasOpenScope()
    {
        return openCount > 0L;
    }

    public bool CanRecover()
    {
        return false;
    }

    /// <summary>
    /// Public entry point that forwards to the subclass's MapCodeCore with nothing added.
    /// </summary>
    public int MapCode(int code)
    {
        return this.MapCodeCore(code);
    }

    public void SetObserver(ILogWriter value)
    {
        observer = value;
    }

    /// <summary>
    /// Keeps at most 8 distinct characters, in the order first seen, creating the list on first
    /// use. Repeats, and anything after the eighth new character, are ignored without any
    /// notification.
    /// </summary>
    protected void AddRecentChar(char c)
    {
        if (recentChars == null)
        {
            recentChars = new List<char>();
        }

        if (recentChars.Count < 8 && !recentChars.Contains(c))
        {
            recentChars.Add(c);
            if (observer != null)
            {
                // The observer is told about a character only when it is actually added, along
                // with the subclass's current value at that moment.
                observer.CharacterAdded(this, c, GetCurrentValue());
            }
        }
    }

    /// <summary>
    /// Example: a display text of "ab" gives "{ab}".
    /// </summary>
    public override string ToString()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append('{');
        builder.Append(GetDisplayText());
        builder.Append('}');
        return builder.ToString();
    }
}
