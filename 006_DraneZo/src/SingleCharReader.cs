using System;

/// <summary>
/// Gives a single character once; IsEmpty returns true only while it is still unread.
/// </summary>
internal sealed class SingleCharReader : CharCursor
{
    private char value;

    private bool available = true;

    public SingleCharReader(char character)
    {
        value = character;
    }

    public override bool IsEmpty()
    {
        bool result = available;
        return result;
    }

    public override char PeekChar()
    {
        // PeekChar uses up the character, so a second call throws.
        if (available)
        {
            available = false;
            return value;
        }
        
        throw new System.InvalidOperationException();
    }

    public override object Clone()
    {
        object result = MemberwiseClone();
        return result;
    }
}
