/*
 * Writes a token stream as text to a TextWriter, inserting separators between tokens and line
 * breaks around comment-like output. Each write method first emits any pending newline, then calls
 * a virtual OnBefore hook, writes the text, calls an OnAfter hook and records the token type,
 * flags and state that the next call reads. Separators depend on the previous token: after
 * word-like tokens such as identifiers, keywords and number literals a separator string is written
 * so the next word does not run into it. Subclasses change layout by overriding the hooks and the
 * many Visit methods, which the base leaves empty.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal partial class TokenWriter
{
    private readonly TextWriter writer;

    private TokenType2 currentToken;
    private TokenFlags flags;
    private WriterState state;
    private bool atLineStart;
    private bool pendingNewline;

    /// <summary>
    /// options is checked for null but not kept. The writer starts as if after end of input at a
    /// line start, so the first token gets no leading separator or newline.
    /// </summary>
    public TokenWriter(TextWriter writer, ParserOptions options)
    {
        this.writer = writer;

        if (this.writer == null)
        {
            throw new ArgumentNullException(StringTable2.GetString2(2121155871));
        }

        if (options == null)
        {
            throw new ArgumentNullException(StringTable2.GetString2(2121155850));
        }

        SetCurrentToken(TokenType2.EOF);
        SetState(WriterState.LineStart);
        SetAtLineStart(true);
    }

    protected TokenType2 GetCurrentToken()
    {
        return currentToken;
    }

    private void SetCurrentToken(TokenType2 token)
    {
        currentToken = token;
    }

    protected TokenFlags GetFlags()
    {
        return flags;
    }

    private void SetFlags(TokenFlags value)
    {
        flags = value;
    }

    protected WriterState GetState()
    {
        return state;
    }

    private void SetState(WriterState value)
    {
        state = value;
    }

    protected bool IsAtLineStart()
    {
        return atLineStart;
    }

    private void SetAtLineStart(bool value)
    {
        atLineStart = value;
    }

    protected bool HasPendingNewline()
    {
        return pendingNewline;
    }

    private void SetPendingNewline(bool value)
    {
        pendingNewline = value;
    }

    /// <summary>
    /// Every state change passes through this hook, so an override that does not call the base
    /// keeps the writer's state from moving.
    /// </summary>
    protected virtual void OnStateChanged(WriterState newState, WriteContext context)
    {
        SetState(newState);
    }

    protected void WriteSeparator()
    {
        WriteRaw(StringTable2.GetString2(2122307402));
    }

    /// <summary>
    /// Sets state to Separator, so the next OnBefore hook sees a state other than Token and adds no
    /// second separator.
    /// </summary>
    protected void WriteRaw(string text)
    {
        writer.Write(text);
        OnStateChanged(WriterState.Separator, WriteContext.None);
    }

    /// <summary>
    /// Clearing the pending flag makes the break forced by WriteToken happen once only.
    /// </summary>
    protected void WriteNewLine()
    {
        writer.WriteLine();

        OnStateChanged(WriterState.LineStart, WriteContext.None);
        SetAtLineStart(true);
        SetPendingNewline(false);
    }

    protected virtual void OnNewLine()
    {
        WriteNewLine();
    }

    protected virtual void WriteTokenPrefix(TextWriter target, string text, WriteContext context)
    {
        target.Write(StringTable2.GetString2(2121961119));
        target.Write(text);
    }

    /// <summary>
    /// A break comes first when one is pending, or when FlagHelper.fefw holds for context and
    /// LeadingNewLine while the line already has text. Afterwards pendingNewline is always true, so
    /// whatever is written next starts on a fresh line.
    /// </summary>
    public void WriteToken(string text, WriteContext context)
    {
        if (HasPendingNewline() || (!IsAtLineStart() && FlagHelper.fefw(context, WriteContext.LeadingNewLine)))
        {
            OnNewLine();
        }

        WriteTokenPrefix(writer, text, context);
        OnStateChanged(WriterState.Comment, context);
        SetAtLineStart(false);
        SetPendingNewline(true);
    }

    protected virtual void WriteItem(TextWriter target, string text, bool isFirst)
    {
        target.Write(text);
    }

    /// <summary>
    /// Writes an opening string, the items with a line break between each pair but none before the
    /// first or after the last, then a closing string; an empty sequence gives just the two
    /// strings. Example: items a, b, c give opener, a, break, b, break, c, closer.
    /// </summary>
    protected virtual void WriteDelimitedItems(TextWriter target, IEnumerable<string> items, WriteContext context)
    {
        target.Write(StringTable2.GetString2(2121603258));

        using (IEnumerator<string> enumerator = items.GetEnumerator())
        {
            if (enumerator.MoveNext())
            {
                WriteItem(target, enumerator.Current, true);

                while (enumerator.MoveNext())
                {
                    target.WriteLine();
                    WriteItem(target, enumerator.Current, false);
                }
            }
        }

        target.Write(StringTable2.GetString2(2121447390));
    }

    /// <summary>
    /// Unlike WriteToken, the next write starts a new line only when FlagHelper.fefw holds for
    /// context and TrailingNewLine.
    /// </summary>
    public void WriteStrings(IEnumerable<string> items, WriteContext context)
    {
        if (HasPendingNewline() || (!IsAtLineStart() && FlagHelper.fefw(context, WriteContext.LeadingNewLine)))
        {
            OnNewLine();
        }

        WriteDelimitedItems(writer, items, context);
        OnStateChanged(WriterState.CommentBlock, context);
        SetAtLineStart(false);
        SetPendingNewline(FlagHelper.fefw(context, WriteContext.TrailingNewLine));
    }

    /// <summary>
    /// Records what was just written; the separator tables read currentToken on the next call, and
    /// state Token is what lets the OnBefore hooks act at all.
    /// </summary>
    protected virtual void UpdateState(TokenType2 token, TokenFlags tokenFlags)
    {
        SetCurrentToken(token);
        SetFlags(tokenFlags);
        SetState(WriterState.Token);
    }

    /// <summary>
    /// Adds Skip to the last token's flags; the next UpdateState replaces all flags.
    /// </summary>
    public void SetSkipFlag()
    {
        SetFlags(GetFlags() | TokenFlags.Skip);
    }

    /// <summary>
    /// A separator goes only after word-like tokens so two of them do not merge, e.g. keyword then
    /// identifier; after punctuators, strings, templates or EOF none is needed. Any other
    /// TokenType2 value throws InvalidOperationException.
    /// </summary>
    protected void WriteValueSeparator()
    {
        switch (GetCurrentToken())
        {
            case TokenType2.BooleanLiteral:
            case TokenType2.Identifier:
            case TokenType2.Keyword:
            case TokenType2.NullLiteral:
            case TokenType2.NumericLiteral:
            case TokenType2.RegularExpression:
            case TokenType2.BigIntLiteral:
                WriteSeparator();
                break;
            case TokenType2.EOF:
            case TokenType2.Punctuator:
            case TokenType2.StringLiteral:
            case TokenType2.Template:
                break;

            default:
                throw new InvalidOperationException();
        }
    }

    /// <summary>
    /// Acts only in state Token: after a newline, raw write or comment the state differs and no
    /// separator is added.
    /// </summary>
    protected virtual void OnBeforeIdentifier(string text, TokenFlags tokenFlags, ref TokenInfo info)
    {
        if (GetState() == WriterState.Token)
        {
            WriteValueSeparator();
        }
    }

    /// <summary>
    /// Order matters: pending newline, hook, text, hook, then state update, so the after-hook still
    /// sees the previous token's type and state.
    /// </summary>
    public void WriteIdentifier(string text, TokenFlags tokenFlags, TokenInfo info)
    {
        if (HasPendingNewline())
        {
            OnNewLine();
        }

        OnBeforeIdentifier(text, tokenFlags, ref info);
        writer.Write(text);
        OnAfterIdentifier(text, tokenFlags, ref info);
        UpdateState(TokenType2.Identifier, tokenFlags);
        SetAtLineStart(false);
    }

    public void WriteIdentifier(string text, TokenInfo info) => WriteIdentifier(text, TokenFlags.None, info);

    protected virtual void OnAfterIdentifier(string text, TokenFlags tokenFlags, ref TokenInfo info)
    {
    }

    /// <summary>
    /// Same table as WriteValueSeparator; each is used by its own hook.
    /// </summary>
    protected void WriteKeywordSeparator()
    {
        switch (GetCurrentToken())
        {
            case TokenType2.BooleanLiteral:
            case TokenType2.Identifier:
            case TokenType2.Keyword:
            case TokenType2.NullLiteral:
            case TokenType2.NumericLiteral:
            case TokenType2.RegularExpression:
            case TokenType2.BigIntLiteral:
                WriteSeparator();
                break;
            
            case TokenType2.EOF:
            case TokenType2.Punctuator:
            case TokenType2.StringLiteral:
            case TokenType2.Template:
                break;

            default:
                throw new InvalidOperationException();
        }
    }

    protected virtual void OnBeforeKeyword(string text, TokenFlags tokenFlags, ref TokenInfo info)
    {
        if (GetState() == WriterState.Token)
        {
            WriteKeywordSeparator();
        }
    }

    public void WriteKeyword(string text, TokenFlags tokenFlags, TokenInfo info)
    {
        if (HasPendingNewline())
        {
            OnNewLine();
        }

        OnBeforeKeyword(text, tokenFlags, ref info);
        writer.Write(text);
        OnAfterKeyword(text, tokenFlags, ref info);
        UpdateState(TokenType2.Keyword, tokenFlags);
        SetAtLineStart(false);
    }

    public void WriteKeyword(string text, TokenInfo info) => WriteKeyword(text, TokenFlags.None, info);

    protected virtual void OnAfterKeyword(string text, TokenFlags tokenFlags, ref TokenInfo info)
    {
    }

    /// <summary>
    /// Like the other separator tables, but after a word-like token nothing is written when the
    /// next token is a string literal or regular expression. Example: a keyword followed by a
    /// string literal is written with no separator between them.
    /// </summary>
    protected void WriteSeparatorBefore(TokenType2 nextToken)
    {
        switch (GetCurrentToken())
        {
            case TokenType2.BooleanLiteral:
            case TokenType2.Identifier:
            case TokenType2.Keyword:
            case TokenType2.NullLiteral:
            case TokenType2.NumericLiteral:
            case TokenType2.RegularExpression:
            case TokenType2.BigIntLiteral:
                if ((nextToken != TokenType2.StringLiteral) && (nextToken != TokenType2.RegularExpression))
                {
                    WriteSeparator();
                }
                
                break;

            case TokenType2.EOF:
            case TokenType2.Punctuator:
            case TokenType2.StringLiteral:
            case TokenType2.Template:
                break;

            default:
                throw new InvalidOperationException();
        }
    }

    protected virtual void OnBeforeLiteral(string text, TokenType2 token, TokenFlags tokenFlags, ref TokenInfo info)
    {
        if (GetState() == WriterState.Token)
        {
            WriteSeparatorBefore(token);
        }
    }

    /// <summary>
    /// info is passed by reference to the hooks, so an override may replace the caller's TokenInfo;
    /// the overload without ref passes its own parameter, so such a replacement does not reach its
    /// caller.
    /// </summary>
    public void WriteLiteral(string text, TokenType2 token, TokenFlags tokenFlags, ref TokenInfo info)
    {
        if (HasPendingNewline())
        {
            OnNewLine();
        }

        OnBeforeLiteral(text, token, tokenFlags, ref info);
        writer.Write(text);
        OnAfterLiteral(text, token, tokenFlags, ref info);
        UpdateState(token, tokenFlags);
        SetAtLineStart(false);
    }

    public void WriteLiteral(string text, TokenType2 token, TokenInfo info) => WriteLiteral(text, token, TokenFlags.None, ref info);

    protected virtual void OnAfterLiteral(string text, TokenType2 token, TokenFlags tokenFlags, ref TokenInfo info)
    {
    }

    /// <summary>
    /// The base adds no separator before punctuators, whatever the previous token.
    /// </summary>
    protected virtual void OnBeforePunctuator(string text, TokenFlags tokenFlags, ref TokenInfo info)
    {
    }

    public void WritePunctuator(string text, TokenFlags tokenFlags, TokenInfo info)
    {
        if (HasPendingNewline())
        {
            OnNewLine();
        }

        OnBeforePunctuator(text, tokenFlags, ref info);
        writer.Write(text);
        OnAfterPunctuator(text, tokenFlags, ref info);
        UpdateState(TokenType2.Punctuator, tokenFlags);
        SetAtLineStart(false);
    }

    public void WritePunctuator(string text, TokenInfo info) => WritePunctuator(text, TokenFlags.None, info);

    protected virtual void OnAfterPunctuator(string text, TokenFlags tokenFlags, ref TokenInfo info)
    {
    }

    /// <summary>
    /// index is unused by the base; each operator writer differs only in the table string and the
    /// flags stored for the token.
    /// </summary>
    public virtual void WriteOpeningOperator(int index, ref TokenInfo info)
    {
        WritePunctuator(StringTable2.GetString2(2122302539), TokenFlags.Leading, info);
    }

    public virtual void WriteClosingOperator(int index, ref TokenInfo info)
    {
        WritePunctuator(StringTable2.GetString2(2122303913), TokenFlags.Trailing, info);
    }

    public virtual void WriteAssignmentOperator(int index, ref TokenInfo info)
    {
        WritePunctuator(StringTable2.GetString2(2122302431), TokenFlags.Skip | TokenFlags.Leading, info);
    }

    public virtual void WriteQuestionOperator(int index, ref TokenInfo info)
    {
        WritePunctuator(StringTable2.GetString2(2122301679), TokenFlags.Optional | TokenFlags.Trailing, info);
    }

    public virtual void WriteCompoundOperator(int index, ref TokenInfo info)
    {
        WritePunctuator(StringTable2.GetString2(2122302431), TokenFlags.Skip | TokenFlags.Optional | TokenFlags.Leading, info);
    }

    public virtual void WriteRestOperator(int index, ref TokenInfo info)
    {
        WritePunctuator(StringTable2.GetString2(2122301679), TokenFlags.Optional | TokenFlags.Trailing, info);
    }

    public virtual void VisitFlags(ModifierFlags modifiers, ref TokenInfo info)
    {
    }

    /// <summary>
    /// A punctuator is written only when FlagHelper.fefw holds for modifiers and Spread but not for
    /// the combined Leading and Closing flags.
    /// </summary>
    public virtual void WriteFlagsSuffix(ModifierFlags modifiers, ref TokenInfo info)
    {
        if (FlagHelper.fefw(modifiers, ModifierFlags.Spread) && !FlagHelper.fefw(modifiers, ModifierFlags.Leading | ModifierFlags.Closing))
        {
            WritePunctuator(StringTable2.GetString2(2122316243), TokenFlags.Skip | TokenFlags.Trailing, info);
        }
    }

    public virtual void VisitIndex(int index, ref TokenInfo info)
    {
    }

    public virtual void VisitRange(int index, int count, ModifierFlags modifiers, ref TokenInfo info)
    {
    }

    /// <summary>
    /// Same condition and output as WriteFlagsSuffix; index and count are unused.
    /// </summary>
    public virtual void WriteRangeFlag(int index, int count, ModifierFlags modifiers, ref TokenInfo info)
    {
        if (FlagHelper.fefw(modifiers, ModifierFlags.Spread) && !FlagHelper.fefw(modifiers, ModifierFlags.Leading | ModifierFlags.Closing))
        {
            WritePunctuator(StringTable2.GetString2(2122316243), TokenFlags.Skip | TokenFlags.Trailing, info);
        }
    }

    public virtual void VisitPosition(int index, ref TokenInfo info)
    {
    }

    public virtual void VisitOffset(int index, ref TokenInfo info)
    {
    }

    public virtual void WriteOptionalSuffix(int index, int count, TrailingKind kind, ref TokenInfo info)
    {
        if (FlagHelper.fefw(kind, TrailingKind.Optional))
        {
            WritePunctuator(StringTable2.GetString2(2122308145), TokenFlags.Leading, info);
        }
    }

    /// <summary>
    /// The list separator goes after every item but the last: with count 3, indices 0 and 1 get one
    /// and index 2 does not; with count 0 or 1 no non-negative index gets one.
    /// </summary>
    public virtual void WriteSeparatedSuffix(int index, int count, TrailingKind kind, ref TokenInfo info)
    {
        if (FlagHelper.fefw(kind, TrailingKind.Optional))
        {
            WritePunctuator(StringTable2.GetString2(2122308153), TokenFlags.Trailing, info);
        }

        if (index < count - 1)
        {
            WritePunctuator(StringTable2.GetString2(2122303845), TokenFlags.Skip | TokenFlags.Separator, info);
        }
    }

    public virtual void VisitCount(int index, ref TokenInfo info)
    {
    }

    public virtual void VisitObject(object value, ref TokenInfo info)
    {
    }

    public virtual void VisitNode(object value, ref TokenInfo info)
    {
    }

    public virtual void VisitTyped<T>(int index, ref TokenInfo info) where T: Node3
    {
    }

    public virtual void VisitTypedRange<T>(int index, int count, string separator, object value, ref TokenInfo info) where T: Node3
    {
    }

    /// <summary>
    /// An empty separator writes nothing; a null one throws NullReferenceException from the Length
    /// check.
    /// </summary>
    public virtual void WriteTypedSeparator<T>(int index, int count, string separator, object value, ref TokenInfo info) where T: Node3
    {
        if ((separator.Length > 0) && (index < (count - 1)))
        {
            WritePunctuator(separator, TokenFlags.Skip | TokenFlags.Separator, info);
        }
    }

    public virtual void VisitTypedIndex<T>(int index, ref TokenInfo info) where T : Node3
    {
    }

    /// <summary>
    /// After MarkEnd the current token is EOF in state Token, so the next word-like write adds no
    /// separator.
    /// </summary>
    public virtual void MarkEnd()
    {
        UpdateState(TokenType2.EOF, TokenFlags.None);
    }

    /// <summary>
    /// Stored per token by UpdateState; only SetSkipFlag changes them outside a write call, by
    /// adding Skip.
    /// </summary>
    [Flags]
    internal enum TokenFlags
    {
        None = 0,
        Leading = 0x1,
        Separator = 0x2,
        Trailing = 0x4,
        Optional = 0x4000,
        Skip = 0x8000
    }

    [Flags]
    internal enum WriteContext
    {
        None = 0,
        LeadingNewLine = 1,
        TrailingNewLine = 2
    }

    [Flags]
    internal enum TrailingKind
    {
        None = 0,
        Optional = 1
    }

    /// <summary>
    /// Token is the only state in which the OnBefore hooks add separators.
    /// </summary>
    internal enum WriterState
    {
        Token = 0,
        Separator = 2,
        LineStart = 3,
        Comment = 4,
        CommentBlock = 5
    }

    [Flags]
    internal enum ModifierFlags
    {
        None = 0,
        Spread = 1,
        Leading = 2,
        Closing = 4
    }

    internal sealed partial class TokenInfo
    {
        /// <summary>
        /// GetValue and SetValue use slot 1 of this bag.
        /// </summary>
        internal ValueBag values;
        private Node3 primaryType;
        private Node3 secondaryType;
        private string name;
        private Delegate handler;

        /// <summary>
        /// The two types are fixed here; only name, handler and values change later.
        /// </summary>
        internal TokenInfo(Node3 primary, Node3 secondary)
        {
            SetPrimaryType(primary);
            SetSecondaryType(secondary);

            name = null;
            handler = null;

            values = new ValueBag();
        }

        /// <summary>
        /// One shared instance: a value or handler stored in it is seen by every user of Empty.
        /// </summary>
        public static readonly TokenInfo Empty = new TokenInfo(null, null);

        public Node3 GetPrimaryType()
        {
            return primaryType;
        }

        private void SetPrimaryType(Node3 value)
        {
            primaryType = value;
        }

        public Node3 GetSecondaryType()
        {
            return secondaryType;
        }

        private void SetSecondaryType(Node3 value)
        {
            secondaryType = value;
        }

        public string GetName()
        {
            return name;
        }

        public bool HasGenericHandler()
        {
            return gkap().GetType().IsGenericType;
        }

        /// <summary>
        /// Casts gkap() to ResultProvider and calls it with the secondary type; a mismatched
        /// delegate or result type throws InvalidCastException.
        /// </summary>
        public T GetResult<T>()
        {
            ResultProvider provider = (ResultProvider)gkap();
            return (T)provider.Invoke(GetSecondaryType());
        }

        /// <summary>
        /// Same pattern with NodeFactory&lt;T&gt;, returning the handle without a further cast.
        /// </summary>
        public Handle<T> GetTypedResult<T>()
            where T: Node3
        {
            NodeFactory<T> factory = (NodeFactory<T>)gkap();
            return factory.Invoke(GetSecondaryType());
        }

        /// <summary>
        /// Clears only name and handler; the types and stored values stay.
        /// </summary>
        public void Reset()
        {
            name = null;
            handler = null;
        }

        internal void SetHandler(string handlerName, ResultProvider provider)
        {
            name = handlerName;
            handler = provider;
        }

        internal void SetHandler<T>(string handlerName, NodeFactory<T> factory)
            where T: Node3
        {
            name = handlerName;
            handler = factory;
        }

        public object GetValue()
        {
            return values[1];
        }

        public void SetValue(object value)
        {
            values[1] = value;
        }
    }
}
