using System.IO;

internal sealed class StreamSource4
{
    /// <summary>
    /// Lies above every char value, so it cannot clash with real input. CharClasses maps it to -1,
    /// which yields token kind 0.
    /// </summary>
    private const int EndOfStream = 65536;

    /// <summary>
    /// MoveToNextToken skips every token whose kind is greater than this value. This kind itself is
    /// still returned.
    /// </summary>
    private const int NoSymbol = 49;

    public BufferedStreamReader Reader;

    private Token token;

    private int current;

    private int currentPosition;

    private int offset;

    private int column;

    private int line;

    private int pendingNewlines;

    private static readonly System.Collections.Generic.Dictionary<int, int> CharClasses;

    private Token head;

    private Token cursor;

    private int bufferLength;

    static StreamSource4()
    {
        CharClasses = new System.Collections.Generic.Dictionary<int, int>(128);
        for (int c = 65;
             c <= 84;
             c++)
        {
            CharClasses[c] = 1;
        }

        for (int c = 86;
             c <= 90;
             c++)
        {
            CharClasses[c] = 1;
        }

        for (int c = 95;
             c <= 95;
             c++)
        {
            CharClasses[c] = 1;
        }

        for (int c = 97;
             c <= 122;
             c++)
        {
            CharClasses[c] = 1;
        }

        for (int c = 10;
             c <= 10;
             c++)
        {
            CharClasses[c] = 2;
        }

        for (int c = 13;
             c <= 13;
             c++)
        {
            CharClasses[c] = 2;
        }

        for (int c = 48;
             c <= 57;
             c++)
        {
            CharClasses[c] = 3;
        }

        for (int c = 9;
             c <= 9;
             c++)
        {
            CharClasses[c] = 4;
        }

        for (int c = 11;
             c <= 12;
             c++)
        {
            CharClasses[c] = 4;
        }

        for (int c = 32;
             c <= 32;
             c++)
        {
            CharClasses[c] = 4;
        }

        CharClasses[60] = 5;
        CharClasses[45] = 40;
        CharClasses[39] = 11;
        CharClasses[34] = 12;
        CharClasses[40] = 13;
        CharClasses[41] = 14;
        CharClasses[64] = 15;
        CharClasses[44] = 16;
        CharClasses[123] = 17;
        CharClasses[59] = 18;
        CharClasses[125] = 19;
        CharClasses[43] = 20;
        CharClasses[62] = 21;
        CharClasses[126] = 41;
        CharClasses[42] = 42;
        CharClasses[35] = 22;
        CharClasses[46] = 23;
        CharClasses[91] = 24;
        CharClasses[61] = 25;
        CharClasses[124] = 27;
        CharClasses[36] = 29;
        CharClasses[94] = 31;
        CharClasses[93] = 34;
        CharClasses[58] = 35;
        CharClasses[33] = 36;
        CharClasses[47] = 37;
        // 85 is left out of the letter ranges above so it can get its own class. In ReadToken, a
        // backslash after it gives kind 47; otherwise it continues as an identifier.
        CharClasses[85] = 43;
        CharClasses[37] = 39;
        CharClasses[EndOfStream] = -1;
    }

    private char[] buffer = new char[128];

    public StreamSource4(string path)
    {
        try
        {
            FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            try
            {
                Reader = new BufferedStreamReader(stream, false);
                Initialize();
            }
            catch
            {
                stream.Dispose();
                throw;
            }
        }
        catch (IOException)
        {
            // Open failures surface as LexerException carrying the path. Exceptions that are not
            // IOException pass through unchanged.
            throw new LexerException(StringDecoder2.GetString(1580841722) + path);
        }
    }

    public StreamSource4(Stream stream)
    {
        Reader = new BufferedStreamReader(stream, true);
        Initialize();
    }

    private void Initialize()
    {
        // Set so the first Advance gives line 1, column 1 and offset 0.
        currentPosition = -1;
        line = 1;
        column = 0;
        offset = -1;
        pendingNewlines = 0;
        Advance();
        // A leading 239 must be followed by 187 and 191, or the input is rejected. A valid mark
        // switches decoding to UTF-8 and is not counted in column or offset.
        if (current == 239)
        {
            Advance();
            int second = current;
            Advance();
            int third = current;
            if (second != 187 || third != 191)
            {
                throw new LexerException(string.Format(StringDecoder2.GetString(1580841602), (object) second, (object) third));
            }

            Reader = new Utf8CharReader(Reader);
            // Reset so the first character after the mark gets column 1 and offset 0, as for input
            // without a mark.
            column = 0;
            offset = -1;
            Advance();
        }

        cursor = head = new Token();
    }

    private void Advance()
    {
        // Replayed newlines leave currentPosition, line, column and offset unchanged.
        if (pendingNewlines > 0)
        {
            current = 10;
            pendingNewlines--;
            return;
        }

        currentPosition = Reader.GetPosition();
        current = Reader.ReadByte();
        column++;
        offset++;
        // A CR followed by LF stays 13, so only the LF counts a line. A lone CR is turned into 10
        // so it still ends a line.
        if (current == 13)
        {
            if (Reader.Peek() != 10)
            {
                current = 10;
            }
        }

        if (current == 10)
        {
            line++;
            column = 0;
        }
    }

    private void Append()
    {
        // Capacity doubles before each write, so the buffer never overflows for any token length.
        if (bufferLength >= buffer.Length)
        {
            char[] larger = new char[2 * buffer.Length];
            System.Array.Copy(buffer, 0, larger, 0, buffer.Length);
            buffer = larger;
        }

        // At end of stream nothing is appended and current stays at EndOfStream, so every later
        // ReadToken yields another end token.
        if (current != EndOfStream)
        {
            buffer[bufferLength++] = (char) current;
            Advance();
        }
    }

    private bool Accept(int expected)
    {
        if (current != expected)
        {
            return false;
        }

        Append();
        return true;
    }

    private static bool IsIdentifierChar(int c)
    {
        return c == 45 || (c >= 48 && c <= 57) || (c >= 65 && c <= 90) || c == 95 || (c >= 97 && c <= 122);
    }

    private bool TrySkipComment()
    {
        int depth = 1;
        int startPosition = currentPosition;
        int startLine = line;
        int startColumn = column;
        int startOffset = offset;
        Advance();
        if (current == 42)
        {
            Advance();
            while (true)
            {
                if (current == 42)
                {
                    Advance();
                    if (current == 47)
                    {
                        depth--;
                        if (depth == 0)
                        {
                            // The comment's line breaks are already counted in line, so they are
                            // replayed as bare newline characters that do not advance line, column
                            // or position again. The newline loop in ReadToken then swallows them.
                            pendingNewlines = line - startLine;
                            Advance();
                            return true;
                        }

                        Advance();
                    }
                }
                else
                {
                    if (current == EndOfStream)
                    {
                        return false;
                    }

                    Advance();
                }
            }
        }

        // Not a block comment: seek back to the slash and restore the saved counters so the slash
        // is lexed as an ordinary token.
        Reader.Seek(startPosition);
        Advance();
        line = startLine;
        column = startColumn;
        offset = startOffset;
        return false;
    }

    private void CheckKeyword()
    {
        string value = token.cfhw;
        if (value == null)
        {
            return;
        }

        if (value == StringDecoder2.GetString(1580438103))
        {
            token.cfhr = 9;
        }
        else if (value == StringDecoder2.GetString(1580467970))
        {
            token.cfhr = 12;
        }
        else if (value == StringDecoder2.GetString(1580827980))
        {
            token.cfhr = 13;
        }
        else if (value == StringDecoder2.GetString(1580451784))
        {
            token.cfhr = 14;
        }
        else if (value == StringDecoder2.GetString(1580451806))
        {
            token.cfhr = 15;
        }
        else if (value == StringDecoder2.GetString(1580451823))
        {
            token.cfhr = 16;
        }
        else if (value == StringDecoder2.GetString(1580720069))
        {
            token.cfhr = 17;
        }
        else if (value == StringDecoder2.GetString(1580451836))
        {
            token.cfhr = 18;
        }
        else if (value == StringDecoder2.GetString(1580451727))
        {
            token.cfhr = 19;
        }
        else if (value == StringDecoder2.GetString(1580451729))
        {
            token.cfhr = 20;
        }
        else if (value == StringDecoder2.GetString(1580451755))
        {
            token.cfhr = 21;
        }
        else if (value == StringDecoder2.GetString(1580711603))
        {
            token.cfhr = 22;
        }
        else if (value == StringDecoder2.GetString(1580377350))
        {
            token.cfhr = 45;
        }
    }

    private Token FinishIdentifier()
    {
        while (IsIdentifierChar(current))
        {
            Append();
        }

        token.cfhr = 1;
        // The text is kept for every identifier. CheckKeyword replaces kind 1 only on an exact
        // match.
        token.cfhw = new string(buffer, 0, bufferLength);
        CheckKeyword();
        return token;
    }

    private Token ReadToken()
    {
        while (current == 10 || current == 13)
        {
            Advance();
        }

        // Only a complete block comment is skipped. An unterminated one returns false at end of
        // stream, and lexing carries on from there.
        if (current == 47 && TrySkipComment())
        {
            // Recurses once for each comment in a run of adjacent comments.
            return ReadToken();
        }

        // The start position, column, line and offset recorded here are what Rewind returns to.
        token = new Token();
        token.cfhs = currentPosition;
        token.cfhu = column;
        token.cfhv = line;
        token.cfht = offset;
        int state;
        if (CharClasses.ContainsKey(current))
        {
            state = CharClasses[current];
        }
        else
        {
            state = 0;
        }

        bufferLength = 0;
        Append();
        switch (state)
        {
            case -1:
                token.cfhr = 0;
                break;
            case 0:
                token.cfhr = NoSymbol;
                break;
            case 1:
                return FinishIdentifier();
            case 2:
                token.cfhr = 2;
                break;
            case 3:
                token.cfhr = 3;
                break;
            case 4:
                token.cfhr = 4;
                break;
            case 5:
                // All three characters must follow, or the token becomes NoSymbol. Characters
                // already accepted stay in its text.
                token.cfhr = Accept(33) && Accept(45) && Accept(45) ? 5 : NoSymbol;
                break;
            case 11:
                token.cfhr = 7;
                break;
            case 12:
                token.cfhr = 8;
                break;
            case 13:
                token.cfhr = 10;
                break;
            case 14:
                token.cfhr = 11;
                break;
            case 15:
                token.cfhr = 23;
                break;
            case 16:
                token.cfhr = 25;
                break;
            case 17:
                token.cfhr = 26;
                break;
            case 18:
                token.cfhr = 27;
                break;
            case 19:
                token.cfhr = 28;
                break;
            case 20:
                token.cfhr = 29;
                break;
            case 21:
                token.cfhr = 30;
                break;
            case 22:
                token.cfhr = 33;
                break;
            case 23:
                token.cfhr = 34;
                break;
            case 24:
                token.cfhr = 35;
                break;
            case 25:
                token.cfhr = 36;
                break;
            case 27:
                // Here '=' must follow, or the token becomes NoSymbol.
                token.cfhr = Accept(61) ? 38 : NoSymbol;
                break;
            case 29:
                token.cfhr = Accept(61) ? 39 : NoSymbol;
                break;
            case 31:
                token.cfhr = Accept(61) ? 40 : NoSymbol;
                break;
            case 34:
                token.cfhr = 42;
                break;
            case 35:
                token.cfhr = 43;
                break;
            case 36:
                token.cfhr = 44;
                break;
            case 37:
                token.cfhr = 46;
                break;
            case 39:
                token.cfhr = 48;
                break;
            case 40:
            {
                // Position of the second character. Subtracting the token start gives the length
                // of the first character alone, normally 1.
                int acceptedEnd = currentPosition;
                if (!Accept(45))
                {
                    token.cfhr = 24;
                    break;
                }

                if (Accept(62))
                {
                    token.cfhr = 6;
                    break;
                }

                // A dash followed by a dash but not '>' yields only the first dash. The buffer is
                // cut back and the reader rewound so the second dash starts the next token.
                bufferLength = acceptedEnd - token.cfhs;
                Rewind();
                token.cfhr = 24;
                break;
            }
            case 41:
                // A following '=' forms a two-character operator. Otherwise the single character
                // stands alone with its own kind.
                token.cfhr = Accept(61) ? 37 : 31;
                break;
            case 42:
                token.cfhr = Accept(61) ? 41 : 32;
                break;
            case 43:
                if (current == 92)
                {
                    Append();
                    token.cfhr = 47;
                    break;
                }

                return FinishIdentifier();
        }

        token.cfhw = new string(buffer, 0, bufferLength);
        return token;
    }

    /// <summary>
    /// Re-reads from the token start and then steps past bufferLength characters, leaving current
    /// on the first character that was not kept. Line, column and offset are restored before those
    /// steps, so the steps move them forward again.
    /// </summary>
    private void Rewind()
    {
        Reader.Seek(token.cfhs);
        Advance();
        line = token.cfhv;
        column = token.cfhu;
        offset = token.cfht;
        for (int i = 0;
             i < bufferLength;
             i++)
        {
            Advance();
        }
    }

    /// <summary>
    /// Takes the next token off the front of the lookahead chain and moves the cursor to it. With
    /// no lookahead pending, it reads a fresh token without linking it into the chain.
    /// </summary>
    public Token DetachNext()
    {
        if (head.cfhx == null)
        {
            return ReadToken();
        }

        head = head.cfhx;
        cursor = head;
        return head;
    }

    /// <summary>
    /// Extends the chain only as needed, so tokens read while peeking are handed out again by
    /// DetachNext. ResetCursor restarts the peek from head.
    /// </summary>
    public Token MoveToNextToken()
    {
        do
        {
            if (cursor.cfhx == null)
            {
                cursor.cfhx = ReadToken();
            }

            cursor = cursor.cfhx;
        }
        while (cursor.cfhr > NoSymbol);

        return cursor;
    }

    public void ResetCursor()
    {
        cursor = head;
    }
}
