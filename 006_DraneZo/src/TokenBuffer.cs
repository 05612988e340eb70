/*
 * Holds a character array buffer alongside a single delimiter character.
 */
using System;

internal struct TokenBuffer
{
    public char Delimiter;
    public char[] Buffer;
}
