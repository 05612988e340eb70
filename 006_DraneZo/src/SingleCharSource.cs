/*
 * Character source that yields its single character exactly once.
 */
using System;

internal sealed class SingleCharSource : CharacterBase
{
    private char character;
    private bool hasValue = true;


    public SingleCharSource(char c)
    {
        character = c;
    }

    public override bool HasValue() => hasValue;

    /// <summary>
    /// The first call returns the character and clears hasValue. Any later call throws
    /// InvalidOperationException.
    /// </summary>
    public override char Next()
    {
        if (hasValue)
        {
            hasValue = false;
            return character;
        }
        else
        {
            throw new InvalidOperationException();
        }
    }

    /// <summary>
    /// The clone copies hasValue, so a clone taken after Next is already empty.
    /// </summary>
    public override object Clone() => MemberwiseClone();
}
