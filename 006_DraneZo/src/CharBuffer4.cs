/// <summary>
/// Growable character buffer. Append writes at the current position and doubles the array when it
/// is full, keeping the characters already written. Reset only rewinds the position, so later
/// appends overwrite the old characters. ToText and ToCharArray copy just the characters before the
/// position. Append(int) keeps only the low 16 bits of the value.
/// </summary>
sealed class CharBuffer4
{
    private char[] charBuffer;
    private int charBufferPosition;

    public CharBuffer4(int capacity)
    {
        charBuffer = new char[capacity];
        Reset();
    }

    public void Reset() { charBufferPosition = 0; }

    public void Append(int value)
    {
        Append((char)value);
    }

    public void Append(char value)
    {
        if (charBufferPosition >= charBuffer.Length)
        {
            char[] ensureCharBufferSize = new char[charBuffer.Length * 2];

            System.Array.Copy(charBuffer, 0, ensureCharBufferSize, 0, charBufferPosition);

            charBuffer = ensureCharBufferSize;
        }

        charBuffer[charBufferPosition] = value;
        charBufferPosition++;
    }

    public string ToText()
    {
        string toString = new string(charBuffer, 0, charBufferPosition);

        return toString;
    }

    public char[] ToCharArray()
    {
        char[] cleanedChars = new char[charBufferPosition];

        System.Array.Copy(charBuffer, 0, cleanedChars, 0, charBufferPosition);

        char[] cleanChars = cleanedChars;

        return cleanChars;
    }
}
