using Newtonsoft.Json;
using System;

/// <summary>
/// Lightweight tokenizer that splits a string into non-empty tokens and iterates through them.
/// </summary>
internal sealed class Tokenizer
{
    private string[] tokens;
    private int position;

    /// <summary>
    /// Splits the input string using the provided delimiters, skipping empty tokens.
    /// </summary>
    /// <param name="a">Source string.</param>
    /// <param name="b">Delimiter characters.</param>
    public Tokenizer(string a, string b) : base()
    {
        // Each character of b is a separate delimiter, and adjacent delimiters produce empty
        // pieces that are filtered out below.
        string[] array = a.Split(b.ToCharArray());
        // First pass counts non-empty pieces so the token array is sized exactly; for "a,,b" with
        // "," the count is 2.
        int num = 0;
        string[] array2 = array;
        foreach (string text in array2)
        {
            if (text.Length != 0)
            {
                num++;
            }
        }

        tokens = new string[num];
        int num2 = 0;
        // Second pass copies the non-empty pieces in their original order.
        for (int j = 0; j < array.Length; j++)
        {
            if (array[j].Length != 0)
            {
                tokens[num2++] = array[j];
            }
        }

        position = 0;
    }

    /// <summary>
    /// Returns true while there are remaining tokens.
    /// </summary>
    /// <returns>True when at least one token remains.</returns>
    public bool HasNext()
    {
        // Callers should check this before NextToken, which does not guard against running past
        // the end.
        return (tokens != null) && (position < tokens.Length);
    }

    /// <summary>
    /// Returns the next token and advances the cursor.
    /// </summary>
    /// <returns>The next token.</returns>
    public string NextToken()
    {
        string[] array = tokens;
        int num = position;
        // The cursor advances before the read, so a read past the end still leaves the cursor
        // moved.
        position = num + 1;
        string text = array[num];
        return text;
    }

    /// <summary>
    /// Gets the remaining token count (zero if the token array is null).
    /// </summary>
    /// <returns>Remaining token count.</returns>
    public int RemainingCount()
    {
        // For 3 tokens after one NextToken call this returns 2.
        return ((tokens == null)
            ? 0
            : (tokens.Length - position));
    }
}
