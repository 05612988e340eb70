/*
 * Walks forward and back over a non-empty list of component values using one cursor, _index, which
 * counts the items already consumed. Consume, Advance, Rewind and the ReadUntil methods move the
 * cursor, while Peek, Previous and PeekOffset only look around it. The lookahead checks
 * IsSemicolonAhead and IsImportantAhead read through PeekOffset, so they see the item after the
 * last consumed one. Past the end the reader returns Eof instead of an item, and before the start
 * Previous returns null.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ComponentValueReader
{
    private static readonly ComponentValue Eof;
    private readonly List<ComponentValue> _items;
    /// <summary>
    /// Ranges from 0 to _items.Count. A value equal to Count means every item has been consumed.
    /// </summary>
    private int _index;

    public ComponentValueReader(ValueChain source)
    {
        if (source == null)
        {
            throw new ArgumentNullException(nameof(source));
        }

        // An empty list is refused so that GetSpan can always index the first and last items.
        if (CollectionHelpers.IsEmpty(source.Parts()))
        {
            throw new ArgumentException("Argument cannot be an empty collection.", nameof(source));
        }

        _items = source.Parts();
    }

    public ComponentValueReader(List<ComponentValue> tokens)
    {
        if (CollectionHelpers.IsEmpty(tokens))
        {
            throw new ArgumentException("Argument cannot be an empty collection.", nameof(tokens));
        }

        _items = tokens;
    }

    /// <summary>
    /// The span runs from the start of the first item to the end of the last item, and takes its
    /// source from the first item.
    /// </summary>
    internal TextSpan GetSpan()
    {
        return TextSpan.FromBounds(_items[0].GetRawValue().Source(), _items[0].GetRawValue().Start(),
            _items[_items.Count - 1].GetRawValue().End());
    }

    internal bool IsAtStart()
    {
        return _index == 0;
    }

    internal bool IsAtEnd()
    {
        return _index == _items.Count;
    }

    internal int GetPreviousIndex()
    {
        if (IsAtStart())
        {
            return -1;
        }

        return _index - 1;
    }

    /// <summary>
    /// At the end this returns -1 rather than Count, so callers can tell there is no next item.
    /// </summary>
    internal int GetNextIndex()
    {
        if (IsAtEnd())
        {
            return -1;
        }

        return _index;
    }

    internal int GetPosition()
    {
        return _index;
    }

    internal ComponentValue Consume()
    {
        if (IsAtEnd())
        {
            return Eof;
        }

        ComponentValue items = _items[_index];
        ++_index;
        return items;
    }

    /// <summary>
    /// Moves the cursor but stops at the end. With 5 items and _index 3, Advance(4) gives 7, which
    /// is not below 5, so the cursor lands on 5.
    /// </summary>
    internal bool Advance(int count)
    {
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException(nameof(count));
        }

        if (IsAtEnd())
        {
            return false;
        }

        if (_index + count >= _items.Count)
        {
            _index = _items.Count;
            return false;
        }

        _index += count;
        return false;
    }

    internal ComponentValue Previous()
    {
        if (IsAtStart())
        {
            return null;
        }

        return _items[_index - 1];
    }

    internal ComponentValue Peek()
    {
        if (IsAtEnd())
        {
            return Eof;
        }

        return _items[_index];
    }

    /// <summary>
    /// Offsets count from the last consumed item: 0 is that item and 1 is the next unconsumed one.
    /// With _index 3, offset -2 passes the 3 - 2 &gt;= 1 check and reads _items[0]. At the start,
    /// offset 1 reads _items[0] because GetPreviousIndex gives -1.
    /// </summary>
    internal ComponentValue PeekOffset(int offset)
    {
        if (offset == 0)
        {
            return Previous();
        }

        if (offset < 0)
        {
            if (IsAtStart() || GetPosition() + offset < 1)
            {
                return null;
            }

            return _items[GetPreviousIndex() + offset];
        }

        if (IsAtEnd() || GetPreviousIndex() + offset >= _items.Count)
        {
            return Eof;
        }

        return _items[GetPreviousIndex() + offset];
    }

    /// <summary>
    /// Returns how far the cursor actually moved. With _index 2, Rewind(5) stops at 0 and returns
    /// 2.
    /// </summary>
    internal int Rewind(int count)
    {
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException("Count cannot be negative.");
        }

        if (count == 0 || IsAtStart())
        {
            return 0;
        }

        int originalIndex = _index;
        int newIndex = originalIndex - count;
        if (newIndex <= 0)
        {
            newIndex = 0;
        }

        _index = newIndex;
        return originalIndex - newIndex;
    }

    public bool ReadUntil(CssTokenKind token, bool includeMatch)
    {
        // state.Matches is the predicate handed to FindIndex, and the target kind reaches it
        // through the state object.
        TokenPredicateState state = new TokenPredicateState();
        state.Token = token;
        if (IsAtEnd())
        {
            return false;
        }

        // The search starts at the cursor, so items already consumed are never matched.
        int index = _items.FindIndex(_index, new Predicate<ComponentValue>(state.Matches));
        if (index == -1)
        {
            _index = _items.Count;
            return false;
        }

        // With includeMatch the match is consumed and the cursor sits after it. Otherwise the
        // match becomes the next item.
        if (includeMatch)
        {
            _index = index + 1;
        }
        else
        {
            _index = index;
        }

        return true;
    }

    public CssTokenKind ReadUntilAny(bool includeMatch, CssTokenKind[] tokens)
    {
        TokenSetState state = new TokenSetState();
        state.Tokens = tokens;
        if (CollectionHelpers.IsEmpty(state.Tokens))
        {
            throw new ArgumentException("Argument cannot be an empty collection.", nameof(tokens));
        }

        // EofToken is returned when nothing matches or when the reader is already at the end.
        state.Result = CssTokenKind.EofToken;
        if (IsAtEnd())
        {
            return state.Result;
        }

        int index = _items.FindIndex(_index, new Predicate<ComponentValue>(state.Matches));
        if (index == -1)
        {
            _index = _items.Count;
            return state.Result;
        }

        if (includeMatch)
        {
            _index = index + 1;
        }
        else
        {
            _index = index;
        }

        // The cursor has already moved when this throws, so a failed call still changes the
        // position.
        if (state.Result == CssTokenKind.EofToken)
        {
            throw new InvalidOperationException("Token found was Eof token - no predicate in the array matched it.");
        }

        return state.Result;
    }

    internal byte ConsumeWhitespace()
    {
        byte num = 0;
        while (!IsAtEnd())
        {
            ComponentValue value = Consume();
            if (value == null)
            {
                break;
            }

            // The kind check comes before GetToken, so only items of kind 0 are asked for a token.
            if ((byte) value.GetKind() == 0 &&
                value.GetToken().TokenKind() == CssTokenKind.WhitespaceToken)
            {
                ++num;
            }
            else
            {
                // Steps back over the first non-whitespace item so it stays unconsumed. The count
                // covers whitespace only.
                Rewind(1);
                break;
            }
        }

        return num;
    }

    /// <summary>
    /// Scans from the cursor to the end without moving the cursor.
    /// </summary>
    internal bool IsRestWhitespace()
    {
        if (IsAtEnd())
        {
            return true;
        }

        for (int index = _index; index < _items.Count; ++index)
        {
            ComponentValue items = _items[index];
            if ((byte) items.GetKind() != 0)
            {
                return false;
            }

            if (items.GetToken().TokenKind() != CssTokenKind.WhitespaceToken)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// True when the next item is null or is a semicolon token.
    /// </summary>
    internal bool IsSemicolonAhead()
    {
        ComponentValue relativeToken = PeekOffset(1);
        return relativeToken == null || (byte) relativeToken.GetKind() == 0 &&
            relativeToken.GetToken().TokenKind() == CssTokenKind.SemicolonToken;
    }

    /// <summary>
    /// True at a semicolon or null. Also true when the next items are "!" and then "important",
    /// with at most one whitespace token between them, as in "! important". The name match is
    /// ordinal, so "IMPORTANT" gives false.
    /// </summary>
    internal bool IsImportantAhead()
    {
        ComponentValue relativeToken1 = PeekOffset(1);
        if (relativeToken1 == null)
        {
            return true;
        }

        if ((byte) relativeToken1.GetKind() == 0 && relativeToken1.GetToken().TokenKind() == CssTokenKind.SemicolonToken)
        {
            return true;
        }

        if ((byte) relativeToken1.GetKind() != 0 ||
            relativeToken1.GetToken().TokenKind() != CssTokenKind.DelimToken ||
            ((DelimiterToken) (object) relativeToken1.GetToken()).GetChar() != '!')
        {
            return false;
        }

        ComponentValue relativeToken2 = PeekOffset(2);
        if (relativeToken2 == null)
        {
            return false;
        }

        if ((byte) relativeToken2.GetKind() != 0)
        {
            return false;
        }

        if (relativeToken2.GetToken().TokenKind() == CssTokenKind.WhitespaceToken)
        {
            ComponentValue relativeToken3 = PeekOffset(3);
            if (relativeToken3 == null)
            {
                return false;
            }

            if ((byte) relativeToken3.GetKind() != 0)
            {
                return false;
            }

            // Kind 0 tokens are read as IdentifierValue here and on the path below.
            if ((int) relativeToken3.GetToken().TokenKind() != 0)
            {
                return false;
            }

            string strB = ((IdentifierValue) (object) relativeToken3.GetToken()).GetName();
            return string.Equals("important", strB, StringComparison.Ordinal);
        }

        if ((int) relativeToken2.GetToken().TokenKind() == 0)
        {
            string strB = ((IdentifierValue) (object) relativeToken2.GetToken()).GetName();
            return string.Equals("important", strB, StringComparison.Ordinal);
        }

        return false;
    }

    private sealed partial class TokenPredicateState
    {
        public CssTokenKind Token;
    }

    private sealed partial class TokenSetState
    {
        public CssTokenKind[] Tokens;
        public CssTokenKind Result;
    }
}
