/*
 * Provides a forward cursor over a token list for a parser to step through. position is the index
 * of the next token to read, so Current is the token just read, at position - 1. Read, Skip,
 * FindNext and Rewind move the cursor, while Peek looks around Current without moving it. Past the
 * end, Read and a forward Peek return the shared eof token; before the start, Current and a
 * backward Peek return null.
 */
using System;
using System.Collections.Generic;

internal sealed class TokenReader {
    private static readonly EofInput eof;
    private readonly List<Token> tokens;
    private int position;

    public TokenReader(List<Token> tokens) {
        if (CollectionHelpers.IsEmpty(tokens)) {
            throw new ArgumentException("Value cannot be null or empty.", "tokens");
        }

        this.position = 0;
        // Stored by reference, so later changes to the list are visible to the reader.
        this.tokens = tokens;
    }

    public List<Token> Tokens() {
        return this.tokens;
    }

    internal bool AtStart() {
        return this.position == 0;
    }

    internal bool AtEnd() {
        return this.position == this.tokens.Count;
    }

    internal int PreviousIndex() {
        if (this.AtStart()) {
            return -1;
        }
        return this.position - 1;
    }

    internal int NextIndex() {
        if (this.AtEnd()) {
            return -1;
        }
        return this.position;
    }

    internal int Position() {
        return this.position;
    }

    internal Token Read() {
        if (this.AtEnd()) {
            return TokenReader.eof;
        }

        Token token = this.tokens[this.position];
        this.position++;
        return token;
    }

    internal bool Skip(int howMany) {
        if (howMany < 0) {
            throw new ArgumentOutOfRangeException("howMany");
        }

        if (this.AtEnd()) {
            return false;
        }

        // Landing exactly on the end also returns false. With 5 tokens at position 2, Skip(3)
        // moves to 5 and reports false.
        if (this.position + howMany >= this.tokens.Count) {
            this.position = this.tokens.Count;
            return false;
        }

        this.position += howMany;
        return true;
    }

    internal Token Current() {
        if (this.AtStart()) {
            return null;
        }
        return this.tokens[this.position - 1];
    }

    /// <summary>
    /// Offsets count from Current. At position 3, Peek(-1) is index 1 and Peek(1) is index 3, the
    /// next unread token, while Peek(-3) returns null because 3 - 3 &lt; 1. At position 0,
    /// PreviousIndex is -1, so Peek(1) reads index 0.
    /// </summary>
    internal Token Peek(int offset) {
        if (offset == 0) {
            return this.Current();
        }

        if (offset < 0) {
            if (this.AtStart() || this.Position() + offset < 1) {
                return null;
            }

            return this.tokens[this.PreviousIndex() + offset];
        }

        if (this.AtEnd() || this.PreviousIndex() + offset >= this.tokens.Count) {
            return TokenReader.eof;
        }

        return this.tokens[this.PreviousIndex() + offset];
    }

    internal int Rewind(int howMany) {
        if (howMany < 0) {
            throw new ArgumentOutOfRangeException("howMany");
        }

        if (howMany == 0 || this.AtStart()) {
            return 0;
        }

        int previous = this.position;
        // Clamped at 0: at position 2, Rewind(5) moves to 0 and returns 2, the distance actually
        // moved.
        int target = previous - howMany;
        if (target <= 0) {
            target = 0;
        }

        this.position = target;
        return previous - target;
    }

    public bool FindNext(CssTokenKind kind, bool skipPast)
    {
        if (this.AtEnd())
        {
            return false;
        }

        // The search includes the token at position, which has not been read yet.
        int index = this.tokens.FindIndex(this.position, delegate(Token item)
        {
            return (item.Span() == kind);
        });

        if (index == -1)
        {
            // A failed search leaves the reader at the end.
            this.position = this.tokens.Count;
            return false;
        }

        if (skipPast)
        {
            this.position = index + 1;
        }
        else
        {
            this.position = index;
        }
        return true;
    }

    public bool TryConsumeWhitespace() {
        if (this.AtEnd()) {
            return false;
        }

        // Tests the token kind here, whereas CountSpaces tests for a WhitespaceNode instance.
        if (this.Read().Span() == CssTokenKind.WhitespaceToken) {
            return true;
        }

        this.Rewind(1);
        return false;
    }

    public byte CountSpaces() {
        if (this.AtEnd()) {
            return 0;
        }

        byte count = 0;
        while (!this.AtEnd()) {
            Token token = this.Read();
            if (token is EofInput) {
                break;
            }

            if (token is WhitespaceNode) {
                // The count is a byte, so it holds at most 255 before overflowing.
                count += 1;
            }
            else {
                this.Rewind(1);
                break;
            }
        }

        return count;
    }
}
