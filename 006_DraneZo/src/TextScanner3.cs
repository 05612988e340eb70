/*
 * Wraps a character reader and answers classification questions about the character at a lookahead
 * offset, where offset 0 is the current character. Only Consume moves the position, by delegating
 * to the reader's Skip. Every test reads through GetChar and leaves the position unchanged. The
 * one-argument forms pass offset 0, and compound tests build on simpler ones: blank is space or
 * tab, delimiter is a looked-up symbol set or NUL, and ignorable is blank or delimiter.
 */
using System;
using System.Diagnostics;

[DebuggerStepThrough]
internal sealed class TextScanner3<T> where T : class, ICharReader2
{
    private T source;

    public TextScanner3(T reader)
    {
        if (reader != null)
        {
            SetSource(reader);
            return;
        }
        throw new ArgumentNullException(StringTable5.Lookup(-843757563));
    }

    internal T GetSource()
    {
        return source;
    }

    private void SetSource(T reader)
    {
        source = reader;
    }

    /// <summary>
    /// Empty means the reader reports no more characters. The tests themselves do not check this,
    /// so reading past the end depends on what GetChar returns there.
    /// </summary>
    internal bool IsEmpty()
    {
        return !GetSource().HasMore();
    }

    public char CharAt(int offset)
    {
        return GetSource().GetChar(offset);
    }

    public void Consume(int count)
    {
        GetSource().Skip(count);
    }

    public bool IsNameChar()
    {
        return IsNameChar(0);
    }

    /// <summary>
    /// Accepts only ASCII letters, digits, underscore and hyphen; letters outside ASCII return
    /// false.
    /// </summary>
    public bool IsNameChar(int offset)
    {
        char c = GetSource().GetChar(offset);
        if (c >= '0' && c <= '9')
        {
            return true;
        }
        if (c >= 'A' && c <= 'Z')
        {
            return true;
        }
        if (c >= 'a' && c <= 'z')
        {
            return true;
        }
        if (c == '_')
        {
            return true;
        }
        return c == '-';
    }

    public bool IsAscii()
    {
        return IsAscii(0);
    }

    public bool IsAscii(int offset)
    {
        return GetSource().GetChar(offset) <= 127;
    }

    public bool IsWhitespace()
    {
        return IsWhitespace(0);
    }

    public bool IsWhitespace(int offset)
    {
        char c = GetSource().GetChar(offset);
        if (c == '\t' || c == '\n' || c == '\r')
        {
            return true;
        }
        if (c >= ' ' && c <= '~')
        {
            return true;
        }
        if (c == 133)
        {
            return true;
        }
        if (c >= 160 && c <= 55295)
        {
            return true;
        }
        return c >= 57344 && c <= 65533;
    }

    public bool IsDigit()
    {
        return IsDigit(0);
    }

    public bool IsDigit(int offset)
    {
        char c = GetSource().GetChar(offset);
        return c >= '0' && c <= '9';
    }

    public int DigitValue()
    {
        return DigitValue(0);
    }

    /// <summary>
    /// Subtracts '0' without checking, so the result is meaningful only after IsDigit holds at the
    /// same offset. For example, '7' yields 7.
    /// </summary>
    public int DigitValue(int offset)
    {
        return GetSource().GetChar(offset) - '0';
    }

    public bool IsHexDigit(int offset)
    {
        char c = GetSource().GetChar(offset);
        if (c >= '0' && c <= '9')
        {
            return true;
        }
        if (c >= 'A' && c <= 'F')
        {
            return true;
        }
        return c >= 'a' && c <= 'f';
    }

    /// <summary>
    /// Assumes IsHexDigit holds at the offset, since the branches test only upper bounds. For
    /// example, '7' gives 7, 'C' gives 12, and 'c' falls through both tests to give 12.
    /// </summary>
    public int HexValue(int offset)
    {
        char c = GetSource().GetChar(offset);
        if (c <= '9')
        {
            return c - '0';
        }
        if (c <= 'F')
        {
            return c - 'A' + 10;
        }
        return c - 'a' + 10;
    }

    public bool IsSpace()
    {
        return IsSpace(0);
    }

    public bool IsSpace(int offset)
    {
        return IsAt(' ', offset);
    }

    public bool IsNull()
    {
        return IsNull(0);
    }

    public bool IsNull(int offset)
    {
        return IsAt('\0', offset);
    }

    public bool IsTab()
    {
        return IsTab(0);
    }

    public bool IsTab(int offset)
    {
        return IsAt('\t', offset);
    }

    public bool IsBlank()
    {
        return IsBlank(0);
    }

    public bool IsBlank(int offset)
    {
        if (IsSpace(offset))
        {
            return true;
        }
        return IsTab(offset);
    }

    public bool IsSymbol()
    {
        return IsSymbol(0);
    }

    public bool IsSymbol(int offset)
    {
        return IsAnyOfAt(StringTable5.Lookup(-843757558), offset);
    }

    public bool IsCrLf()
    {
        return IsCrLf(0);
    }

    /// <summary>
    /// Needs both characters: a lone carriage return, or one followed by anything but a line feed,
    /// returns false.
    /// </summary>
    public bool IsCrLf(int offset)
    {
        if (!IsAt('\r', offset))
        {
            return false;
        }
        return IsAt('\n', offset + 1);
    }

    public bool IsDelimiter()
    {
        return IsDelimiter(0);
    }

    public bool IsDelimiter(int offset)
    {
        if (IsSymbol(offset))
        {
            return true;
        }
        return IsNull(offset);
    }

    public bool IsIgnorable()
    {
        return IsIgnorable(0);
    }

    public bool IsIgnorable(int offset)
    {
        if (IsBlank(offset))
        {
            return true;
        }
        return IsDelimiter(offset);
    }

    public bool Is(char value)
    {
        return IsAt(value, 0);
    }

    public bool IsAt(char value, int offset)
    {
        return GetSource().GetChar(offset) == value;
    }

    public bool IsAnyOf(string characters)
    {
        return IsAnyOfAt(characters, 0);
    }

    /// <summary>
    /// Matches by searching the given string for the character, so the order of characters in it
    /// does not matter.
    /// </summary>
    public bool IsAnyOfAt(string characters, int offset)
    {
        char c = GetSource().GetChar(offset);
        return characters.IndexOf(c) != -1;
    }
}
