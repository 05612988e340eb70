/*
 * Provides shared machinery for a token-driven parser: matching expected tokens, reporting errors,
 * recovering from them, tracking follow sets and caching where earlier rule attempts stopped. All
 * mutable state lives in the ParserState held by _Context, so parsers that are given one context
 * share their error counts, follow stack and cache. Match is the entry point for each expected
 * token. On a mismatch it either marks failure quietly or goes through ThrowMismatch and
 * HandleFailure. Those two use IsNextToken and IsInFollowSet to decide between dropping a token,
 * supplying a missing one and throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

internal abstract class ParserBase
{
    public static readonly String EntryMethodName = StringTable5.Lookup(-844756276);

	protected internal ParserState _Context;
	
	public abstract IBufferCursor CreateReader();

	public abstract string GetGrammarName();
	
	public ParserBase()		
	{
		_Context = new ParserState ();
	}
	
    /// <summary>
    /// A null context is replaced by a fresh ParserState instead of being rejected.
    /// </summary>
    public ParserBase(ParserState context)
	{
		if (context == null)
			context = new ParserState();
		_Context = context;
	}

    public virtual void OnEnterToken(int offset)
    {
    }

    public virtual void OnExitToken(int offset, bool b)
    {
    }

    public int GetSuppressDepth()
    {
        return _Context.SuppressDepth;
    }

    /// <summary>
    /// A FollowTop of -1 marks an empty follow stack. Cached rule entries are set to null rather
    /// than removed, so CachedStates keeps its length and later ruleIndex lookups stay in range.
    /// </summary>
    public virtual void ResetState ()
    {
        if (_Context == null) return;
        _Context.FollowTop = -1;
        _Context.ErrorRecovery = false;
        _Context.LastErrorIndex = -1;
        _Context.Failed = false;
        _Context.ErrorCount = 0;
        _Context.SuppressDepth = 0;
        for (int i = 0; _Context.CachedStates != null && i < _Context.CachedStates.Count; i++)
        {
            _Context.CachedStates[i] = null;
        }
    }

    /// <summary>
    /// The value is built before the test, so a matched value reflects the lookahead as it was
    /// before Clear. A match also ends error recovery, which lets the next error be reported.
    /// </summary>
    public virtual object Match(IBufferCursor input, int tokenType, TokenKind5 follow)
    {
        object matched = CreateValue(input);
        if (input.ReadInt(1) == tokenType)
        {
            input.Clear();
            _Context.ErrorRecovery = false;
            _Context.Failed = false;
            return matched;
        }

        // While SuppressDepth is positive, a mismatch only sets Failed and returns, with no
        // exception and no report.
        if (_Context.SuppressDepth > 0)
        {
            _Context.Failed = true;
            return matched;
        }

        // The base ThrowMismatch throws in every branch, so the next line runs only when an
        // override returns normally.
        ThrowMismatch(input, tokenType, follow);
        matched = HandleFailure(input, tokenType, follow);
        return matched;
    }

    public virtual void Recover(IBufferCursor input)
    {
        _Context.ErrorRecovery = false;
        _Context.Failed = false;
        input.Clear();
    }

    /// <summary>
    /// Looks two tokens ahead, which is how an unwanted token in front of the expected one is
    /// detected.
    /// </summary>
    public static bool IsNextToken(IBufferCursor input, int tokenType)
    {
        return input.ReadInt(2) == tokenType;
    }

    /// <summary>
    /// Token type 1 acts as a marker. When it is present, the set is widened with GetRecoverySet,
    /// and the marker is dropped while the follow stack is non-empty. The result is true if the
    /// lookahead is in the set, or if the marker survived, which needs an empty stack. A null set
    /// gives false.
    /// </summary>
    public bool IsInFollowSet(IBufferCursor input, TokenKind5 follow)
    {
        if (follow == null)
        {
            return false;
        }
        if (follow.Contains(1))
        {
            TokenKind5 viable = GetRecoverySet();
            follow = follow.Union(viable);
            if (_Context.FollowTop >= 0)
            {
                follow.Remove(1);
            }
        }
        if (follow.Contains(input.ReadInt(1)) || follow.Contains(1))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reports at most one error per recovery episode. While ErrorRecovery is set, further reports
    /// are dropped and not counted, until a successful Match or a call to Recover clears the flag.
    /// </summary>
    public virtual void Report(ParseException e)
    {
        if (_Context.ErrorRecovery)
        {
            return;
        }
        _Context.ErrorCount++;
        _Context.ErrorRecovery = true;
        DisplayError(GetKindNames(), e);
    }

    public virtual void DisplayError(string[] tokenNames, ParseException e)
    {
        string header = FormatHeader(e);
        string message = BuildMessage(e, tokenNames);
        Emit(header + StringTable5.Lookup(-844756260) + message);
    }

    /// <summary>
    /// Picks the message by exception type in the order shown, and an exception that matches
    /// several listed types gets the earliest branch. Any other ParseException keeps its own
    /// Message.
    /// </summary>
    public virtual string BuildMessage(ParseException e, string[] tokenNames)
    {
        string message = e.Message;
        if (e is TaggedValue2)
        {
            TaggedValue2 unwanted = (TaggedValue2)e;
            // Expected types index into tokenNames, so the array must cover every type that can be
            // expected. End of stream uses a fixed name instead.
            string expected = unwanted.GetIndex() == CodecKinds.EndOfStream
                ? Placeholders.EndOfStreamName
                : tokenNames[unwanted.GetIndex()];
            message = StringTable5.Lookup(-844756230) + QuoteTokenName(unwanted.GetPayload()) + StringTable5.Lookup(-844756334) + expected;
        }
        else if (e is UnmatchedTokenException)
        {
            UnmatchedTokenException missing = (UnmatchedTokenException)e;
            string expected = missing.GetIndex() == CodecKinds.EndOfStream
                ? Placeholders.EndOfStreamName
                : tokenNames[missing.GetIndex()];
            message = StringTable5.Lookup(-844756320) + expected + StringTable5.Lookup(-844756303) + QuoteTokenName(e.GetToken());
        }
        else if (e is IndexedItem)
        {
            IndexedItem mismatched = (IndexedItem)e;
            string expected = mismatched.GetIndex() == CodecKinds.EndOfStream
                ? Placeholders.EndOfStreamName
                : tokenNames[mismatched.GetIndex()];
            message = StringTable5.Lookup(-844756154) + QuoteTokenName(e.GetToken()) + StringTable5.Lookup(-844756334) + expected;
        }
        else if (e is TypedTokenException)
        {
            TypedTokenException typed = (TypedTokenException)e;
            string expected = typed.Expected == CodecKinds.EndOfStream
                ? Placeholders.EndOfStreamName
                : tokenNames[typed.Expected];
            string node = typed.GetNode() != null && typed.GetNode().ToString() != null ? typed.GetNode().ToString() : string.Empty;
            message = StringTable5.Lookup(-844756130) + node + StringTable5.Lookup(-844756334) + expected;
        }
        else if (e is DiagnosticMessage)
        {
            message = StringTable5.Lookup(-844756111) + QuoteTokenName(e.GetToken());
        }
        else if (e is InvalidStateException)
        {
            message = StringTable5.Lookup(-844756197) + QuoteTokenName(e.GetToken());
        }
        else if (e is ExpressionWrapper)
        {
            ExpressionWrapper wrapper = (ExpressionWrapper)e;
            message = string.Concat(StringTable5.Lookup(-844756154), QuoteTokenName(e.GetToken()), StringTable5.Lookup(-844756001), wrapper.Inner);
        }
        else if (e is OverflowErrorException)
        {
            OverflowErrorException overflow = (OverflowErrorException)e;
            message = string.Concat(StringTable5.Lookup(-844756154), QuoteTokenName(e.GetToken()), StringTable5.Lookup(-844756001), overflow.Inner);
        }
        else if (e is NamedPair)
        {
            NamedPair pair = (NamedPair)e;
            message = string.Concat(StringTable5.Lookup(-844755991), pair.Label, StringTable5.Lookup(-844755971), pair.Text, StringTable5.Lookup(-844756078));
        }
        return message;
    }

    public int GetErrorCount()
    {
        return _Context.ErrorCount;
    }

    public virtual string FormatHeader(ParseException e)
    {
        return StringTable5.Lookup(-844756071) + e.GetLine() + StringTable5.Lookup(-844756051) + e.GetColumn();
    }

    /// <summary>
    /// Uses the family name. If that is null, it uses a fixed end-of-stream text or a text built
    /// around the token index. Three replacements follow, and the result is wrapped in the same
    /// delimiter on both sides.
    /// </summary>
    public virtual string QuoteTokenName(ILayoutSettings token)
    {
        string text = token.GetFamilyName();
        if (text == null)
        {
            if (token.GetIndex() == CodecKinds.EndOfStream)
            {
                text = Placeholders.EndOfStreamText;
            }
            else
            {
                text = StringTable5.Lookup(-844756039) + token.GetIndex() + StringTable5.Lookup(-844753855);
            }
        }
        text = text.Replace(StringTable5.Lookup(-844753847), StringTable5.Lookup(-844753839));
        text = text.Replace(StringTable5.Lookup(-844753817), StringTable5.Lookup(-844753809));
        text = text.Replace(StringTable5.Lookup(-844753803), StringTable5.Lookup(-844753795));
        return StringTable5.Lookup(-844757569) + text + StringTable5.Lookup(-844757569);
    }

    public virtual void Emit(string message)
    {
    }

    /// <summary>
    /// When a second error arrives with an unchanged GetSize value, Clear is called once first, so
    /// recovery does not restart from the same spot. It then skips, between the hooks, until the
    /// lookahead is in the follow set.
    /// </summary>
    public virtual void Synchronize(IBufferCursor input, ParseException e)
    {
        if (_Context.LastErrorIndex == input.GetSize())
        {
            input.Clear();
        }
        _Context.LastErrorIndex = input.GetSize();
        TokenKind5 follow = GetFollowSet();
        OnBeforeRecover();
        SkipUntil(input, follow);
        OnAfterRecover();
    }

    public virtual void OnBeforeRecover()
    {
    }

    public virtual void OnAfterRecover()
    {
    }

    /// <summary>
    /// Handles the cases in order. If the next-but-one token is expected, the lookahead is cleared,
    /// reported as unwanted, and the expected token is then taken. If the lookahead can follow, a
    /// missing-token value is created and reported without moving the input. Otherwise a mismatch
    /// is thrown.
    /// </summary>
    protected virtual object HandleFailure(IBufferCursor input, int tokenType, TokenKind5 follow)
    {
        ParseException error = null;
        if (IsNextToken(input, tokenType))
        {
            error = new TaggedValue2(tokenType, input);
            OnBeforeRecover();
            input.Clear();
            OnAfterRecover();
            Report(error);
            object matched = CreateValue(input);
            input.Clear();
            return matched;
        }
        if (IsInFollowSet(input, follow))
        {
            // error is still null at this point, so CreateMissingValue receives no exception on
            // this path.
            object inserted = CreateMissingValue(input, error, tokenType, follow);
            error = new UnmatchedTokenException(tokenType, input, inserted);
            Report(error);
            return inserted;
        }
        error = new IndexedItem(tokenType, input);
        throw error;
    }

    /// <summary>
    /// Passes token type 0 to CreateMissingValue. If the lookahead cannot follow, e is thrown
    /// again.
    /// </summary>
    public virtual object ThrowOrRecover(IBufferCursor input, ParseException e, TokenKind5 follow)
    {
        if (IsInFollowSet(input, follow))
        {
            Report(e);
            return CreateMissingValue(input, e, 0, follow);
        }
        throw e;
    }

    /// <summary>
    /// Calls Clear until the lookahead is the given type or end of stream, and leaves the stopping
    /// token itself in place.
    /// </summary>
    public virtual void SkipUntil(IBufferCursor input, int tokenType)
    {
        for (int current = input.ReadInt(1); current != CodecKinds.EndOfStream && current != tokenType; current = input.ReadInt(1))
        {
            input.Clear();
        }
    }

    public virtual void SkipUntil(IBufferCursor input, TokenKind5 set)
    {
        for (int current = input.ReadInt(1); current != CodecKinds.EndOfStream && !set.Contains(current); current = input.ReadInt(1))
        {
            input.Clear();
        }
    }

    public virtual IList<string> GetStackFrames()
    {
        string className = GetType().FullName;
        return GetStackFrames(new Exception(), className);
    }

    /// <summary>
    /// An exception that was never thrown has a null StackTrace, so the current stack is captured
    /// instead, which is what the parameterless overload relies on. Frames run from outermost to
    /// innermost, and the method names kept are those declared exactly on className, minus the
    /// prefix and entry-method exclusions.
    /// </summary>
    public static IList<string> GetStackFrames(Exception exception, string className)
    {
        IList<string> names = new List<string>();
        StackTrace trace = exception.StackTrace == null ? new StackTrace() : new StackTrace(exception);
        for (int i = trace.FrameCount - 1; i >= 0; i--)
        {
            StackFrame frame = trace.GetFrame(i);
            if (!frame.GetMethod().DeclaringType.FullName.StartsWith(StringTable5.Lookup(-844753917))
                && !frame.GetMethod().Name.Equals(EntryMethodName)
                && frame.GetMethod().DeclaringType.FullName.Equals(className))
            {
                names.Add(frame.GetMethod().Name);
            }
        }
        return names;
    }

    public virtual string GetHelpText()
    {
        return null;
    }

    /// <summary>
    /// Null input gives null. Otherwise the names keep token order, and null family names stay as
    /// null entries.
    /// </summary>
    public virtual IList<string> GetTokenNames(IList<ILayoutSettings> tokens)
    {
        if (tokens == null)
        {
            return null;
        }
        IList<string> names = new List<string>(tokens.Count);
        for (int i = 0; i < tokens.Count; i++)
        {
            names.Add(tokens[i].GetFamilyName());
        }
        return names;
    }

    /// <summary>
    /// Creates the rule's dictionary on first use, and CacheState stores nothing while it is null.
    /// A result of -1 means no entry, -2 means an earlier attempt failed, and any other value is a
    /// stop position.
    /// </summary>
    public virtual int GetCachedState(int ruleIndex, int start)
    {
        if (_Context.CachedStates[ruleIndex] == null)
        {
            _Context.CachedStates[ruleIndex] = new Dictionary<int, int>();
        }
        int state;
        if (!_Context.CachedStates[ruleIndex].TryGetValue(start, out state))
        {
            state = -1;
        }
        return state;
    }

    /// <summary>
    /// A cached stop of 8 calls Skip(9). A cached -2 only sets Failed and leaves the input alone.
    /// Either way, true means the rule need not be parsed again.
    /// </summary>
    public virtual bool TryReuseState(IBufferCursor input, int ruleIndex)
    {
        int stop = GetCachedState(ruleIndex, input.GetSize());
        if (stop == -1)
        {
            return false;
        }
        if (stop == -2)
        {
            _Context.Failed = true;
        }
        else
        {
            input.Skip(stop + 1);
        }
        return true;
    }

    public virtual void CacheState(IBufferCursor input, int ruleIndex, int start)
    {
        // Stores -2 on failure, otherwise GetSize minus one, which TryReuseState turns back into
        // Skip(stop + 1).
        int stop = _Context.Failed ? -2 : input.GetSize() - 1;
        if (_Context.CachedStates[ruleIndex] != null)
        {
            _Context.CachedStates[ruleIndex][start] = stop;
        }
    }

    public int CountCachedStates()
    {
        int count = 0;
        for (int i = 0; _Context.CachedStates != null && i < _Context.CachedStates.Count; i++)
        {
            IDictionary<int, int> states = _Context.CachedStates[i];
            if (states != null)
            {
                count += states.Count;
            }
        }
        return count;
    }

    public virtual void OnNodeOpened(string name, int index, object value)
    {
    }

    public virtual void OnNodeClosed(string name, int index, object value)
    {
    }

    public virtual string[] GetKindNames()
    {
        return null;
    }

    /// <summary>
    /// Throws an unwanted-token error if the next-but-one token is expected, a missing-token error
    /// if the lookahead can follow, and otherwise a plain mismatch.
    /// </summary>
    protected internal virtual void ThrowMismatch(IBufferCursor input, int tokenType, TokenKind5 follow)
    {
        if (IsNextToken(input, tokenType))
        {
            throw new TaggedValue2(tokenType, input);
        }
        if (IsInFollowSet(input, follow))
        {
            throw new UnmatchedTokenException(tokenType, input, null);
        }
        throw new IndexedItem(tokenType, input);
    }

    protected internal virtual TokenKind5 GetFollowSet()
    {
        return BuildFollowSet(false);
    }

    protected internal virtual TokenKind5 GetRecoverySet()
    {
        return BuildFollowSet(true);
    }

    /// <summary>
    /// Unions the stack from the top down. In exact mode the walk stops after the first set that
    /// lacks marker 1, and the marker is removed at every level above the bottom. With A, B{1},
    /// C{1} and top 2, the walk adds C and B, removing 1 each time, then adds A, so 1 survives only
    /// if A holds it.
    /// </summary>
    protected internal virtual TokenKind5 BuildFollowSet(bool exact)
    {
        int top = _Context.FollowTop;
        TokenKind5 follow = new TokenKind5();
        for (int i = top; i >= 0; i--)
        {
            TokenKind5 local = _Context.FollowStack[i];
            follow.AddAll(local);
            if (exact)
            {
                if (!local.Contains(1))
                {
                    break;
                }
                if (i > 0)
                {
                    follow.Remove(1);
                }
            }
        }
        return follow;
    }

    protected virtual object CreateValue(IBufferCursor input)
    {
        return null;
    }

    protected virtual object CreateMissingValue(IBufferCursor input, ParseException e, int tokenType, TokenKind5 follow)
    {
        return null;
    }

    /// <summary>
    /// Doubles a full array before pushing. For example, a length of 4 with FollowTop 3 grows to 8,
    /// and the set lands at index 4.
    /// </summary>
    protected void PushFollowSet(TokenKind5 set)
    {
        if (_Context.FollowTop + 1 >= _Context.FollowStack.Length)
        {
            TokenKind5[] grown = new TokenKind5[_Context.FollowStack.Length * 2];
            Array.Copy(_Context.FollowStack, 0, grown, 0, _Context.FollowStack.Length);
            _Context.FollowStack = grown;
        }
        _Context.FollowTop++;
        _Context.FollowStack[_Context.FollowTop] = set;
    }
}
