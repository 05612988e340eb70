/*
 * Forward-only cursor over a string. Skip advances by a non-negative count, and CharAt reads
 * relative to the position, returning '\0' at or past the end.
 */
using System;

internal sealed class StringCursor : ICharSource2
{
    private readonly string text;
    private int position;

    public StringCursor(string text)
    {
        this.text = text;
    }

    internal int GetPosition()
    {
        return position;
    }

    private void SetPosition(int value)
    {
        position = value;
    }

    internal int GetLength()
    {
        return text.Length;
    }

    public bool IsAtEnd()
    {
        return IsPastEnd(GetPosition());
    }

    public char CharAt(int offset)
    {
        int index = GetPosition() + offset;
        // Only the upper bound is checked here.
        if (!IsPastEnd(index))
        {
            return text[index];
        }
        return '\0';
    }

    private bool IsPastEnd(int index)
    {
        return index >= text.Length;
    }

    public void Skip(int count)
    {
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579431911), StringDecoder2.GetString(1579431928));
        }
        // The position may move beyond the text length, and IsAtEnd and CharAt treat any such
        // position as the end.
        SetPosition(GetPosition() + count);
    }
}
