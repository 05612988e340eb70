/*
 * Scans a text of "key: value;" declarations, either collecting each pair as a CssDeclaration or
 * returning the value for one name. SetSourceText must be called first, because text starts as
 * null. ReadKey and ReadValue move a single shared cursor (position) forward in turns, and
 * ParseAll and FindValue drive that alternation. Entries build up across calls, and GetEntries
 * hands back the live list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class SettingsParser
{
    private string text;
    private int position;
    private List<CssDeclaration> entries = new List<CssDeclaration>();

    public SettingsParser()
    {
    }

    public List<CssDeclaration> GetEntries()
    {
        return this.entries;
    }

    private bool IsWhitespace(char c)
    {
        // A character counts as whitespace when it appears in the StringTable string.
        return StringTable.xjd(-301265018).IndexOf(c) != -1;
    }

    private void SkipWhitespace()
    {
        while (!this.IsAtEnd())
        {
            if (!this.IsWhitespace(this.CurrentChar()))
            {
                return;
            }
            position++;
        }
    }

    private bool IsAtEnd()
    {
        return this.position >= this.text.Length;
    }

    public List<CssDeclaration> ParseAll()
    {
        // Removes every occurrence of a StringTable string before scanning. The cursor is not
        // rewound, so a repeated call resumes where the last one stopped.
        this.text = this.text.Replace(StringTable.xjd(-301353985), string.Empty);
        string key = string.Empty;
        string value = string.Empty;
        Regex pattern = RegexPatterns.RowPattern;
        while (!this.IsAtEnd())
        {
            key = this.ReadKey();
            value = this.ReadValue();
            // The inner loop ends at the first pair with an empty key or value, and the outer loop
            // then reads on. For "a:;b:1", the pair ("a", "") is skipped and ("b", "1") is added.
            while (!key.Equals(string.Empty) && !value.Equals(string.Empty))
            {
                if (pattern.IsMatch(value))
                {
                    // When RowPattern matches, the value is split on it and rejoined with single
                    // spaces.
                    value = CssValueFormatter.JoinTrimmed(pattern.Split(value), ' ');
                }
                this.AddEntry(key, value);
                key = this.ReadKey();
                value = this.ReadValue();
            }
        }
        return this.GetEntries();
    }

    public string FindValue(string name)
    {
        this.text = this.text.Replace(StringTable.xjd(-301353985), string.Empty);
        string key = string.Empty;
        string value = string.Empty;
        Regex pattern = RegexPatterns.RowPattern;
        while (!this.IsAtEnd())
        {
            key = this.ReadKey();
            value = this.ReadValue();
            while (!key.Equals(string.Empty) && !value.Equals(string.Empty))
            {
                if (pattern.IsMatch(value))
                {
                    value = CssValueFormatter.JoinTrimmed(pattern.Split(value), ' ');
                }
                // Returns the first value whose key matches. A null name never matches, so the
                // scan runs to the end and returns null.
                if (name != null && StringHelper.bfha(name, key))
                {
                    return value;
                }
                key = this.ReadKey();
                value = this.ReadValue();
            }
        }
        return null;
    }

    public string ReadKey()
    {
        string result;
        StringBuilder stringBuilder = new StringBuilder();
        this.SkipWhitespace();
        while (!this.IsAtEnd())
        {
            // The key ends at ':' and the colon is consumed. If no colon is found, the rest of the
            // text becomes the key, and the following empty value keeps it from being added.
            if (this.CurrentChar() == ':')
            {
                this.position++;
                break;
            }
            if (this.CurrentChar() == ';')
            {
                // A ';' before any ':' means the segment has no key. The cursor backs up over the
                // trimmed text just read, so ReadValue consumes it and the pair is discarded. For
                // "ab;c:d" at 0, the cursor returns to 0, "ab" is read as a value and dropped, and
                // then ("c", "d") is kept.
                this.position -= stringBuilder.ToString().Trim().Length;
                result = string.Empty;
                return result;
            }
            stringBuilder.Append(this.CurrentChar());
            this.position++;
        }
        this.SkipWhitespace();
        result = stringBuilder.ToString().Trim();
        return result;
    }

    public string ReadValue()
    {
          char current;
        StringBuilder stringBuilder = new StringBuilder();
        this.SkipWhitespace();
        
        bool isInQuote = false;
        bool inDoubleQuote = false;
        int parenDepth = 0;
        
         while (!IsAtEnd())
        {
            // Text inside single quotes, including any ';', is copied without the quotes, and the
            // value ends right after the closing quote. A single quote inside double quotes is
            // kept as a literal.
            if (CurrentChar() == Convert.ToChar("'") && !inDoubleQuote)
            {
                position++;//skip quote

                if(!inDoubleQuote)
                    isInQuote = !isInQuote;

                // 文本包含";"中间部分
                char text_char = CurrentChar();
                while(text_char != Convert.ToChar("'") ){
                    stringBuilder.Append(text_char);

                     position++;
                     text_char = CurrentChar();

                    // PeekChar returns '\0' past the end, so an unclosed quote stops at the end of
                    // the text.
                    if(text_char == (char)0) break;
                }

                position++;//skip quote

                break;
            }

            current = CurrentChar();

               // Double quotes stay in the value. They only switch off the special meaning of ';'
               // and parentheses between them.
               if (current == '\"' && !isInQuote)
            {
                inDoubleQuote = !inDoubleQuote;
            }
            else if (current == '(' && !isInQuote && !inDoubleQuote)
            {
                parenDepth++;
            }
            else if (current == ')' && !isInQuote && !inDoubleQuote)
            {
                // An unmatched ')' does not push the depth below zero.
                if (parenDepth > 0)
                {
                    parenDepth--;
                }
            }
            else if (current == ';' && !isInQuote && !inDoubleQuote && parenDepth == 0)
            {
                position++;
                break;
            }
            stringBuilder.Append(current);
            position++;
        }

        return stringBuilder.ToString().Trim();
    }

    public void AddEntry(string key, string value)
    {
        CssDeclaration entry = new CssDeclaration(key, value);
        this.entries.Add(entry);
    }

    private char CurrentChar()
    {
        return this.PeekChar(0);
    }

    private char PeekChar(int offset)
    {
        char result;
        if (this.position + offset < this.text.Length)
        {
            result = this.text[this.position + offset];
        }
        else
        {
            result = '\0';
        }
        return result;
    }

    public string GetSourceText()
    {
        return this.text;
    }

    public void SetSourceText(string value)
    {
        // When the value starts and ends with the StringTable string, one character is dropped
        // from each end.
        if (value.Length >= 2 && value.StartsWith(StringTable.xjd(-301356183)) && value.EndsWith(StringTable.xjd(-301356183)))
        {
            this.text = value.Substring(1, value.Length - 2);
        }
        else
        {
            this.text = value;
        }
    }
}
