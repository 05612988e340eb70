/*
 * Exposes a char array as a character sequence and holds the array by reference. Slice copies the
 * inclusive range from start to end into a new segment, so Slice(2, 4) yields three characters.
 */
using System;

internal sealed class CharSegment : ICharSequence
{
    private char[] chars;

    public CharSegment(char[] source)
    {
        chars = source;
    }

    public int GetLength()
    {
        return chars.Length;
    }

    public char CharAt(int index)
    {
        return chars[index];
    }

    public ICharSequence Slice(int start, int end)
    {
        char[] array = new char[end - start + 1];
        Array.Copy(chars, start, array, 0, array.Length);
        return new CharSegment(array);
    }

    public override string ToString()
    {
        return new string(chars);
    }
}
