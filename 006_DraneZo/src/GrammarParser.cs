/// <summary>
/// Parses a token stream by recursive descent into a tree whose node values are created and
/// combined by an IObjectStore. Parse starts at the program rule. Each rule method records its
/// first token and picks an alternative by peeking one to four token types. It calls subrules
/// between PushFollow and a decrement of ParseState.top, and hands every child key or matched token
/// value to builder.Assign on one value made by CreateNode. On success it resolves that value into
/// its node's key and reports the span to Replace; on a ScriptException2 it reports, recovers and
/// stores builder.Transform's result instead.
/// </summary>
internal sealed class GrammarParser : OperatorWrapper
{
	/// <summary>
	/// Receives every node value this parser builds. It starts as a new DefaultBuilder and can be
	/// swapped through SetBuilder. Swap it before calling Parse: every rule calls it from start to
	/// end, so a change midway would leave one tree made by two builders.
	/// </summary>
	protected IObjectStore builder = new DefaultBuilder();

	/// <summary>
	/// Hands the token source and shared parse state to the base class, then runs Initialize; no
	/// parsing happens until Parse is called.
	/// </summary>
	public GrammarParser(IMatrixView input, ParserState3 state)
		: base(input, state)
	{
		Initialize();
	}

	/// <summary>
	/// Names indexed by token type, returned by GetTokenNames. It holds 43 entries, indices 0
	/// through 42, which reaches 42, the largest token type tested in the rules below.
	/// GetTokenNames hands out this same array, so a caller that writes into it changes the names
	/// seen through every instance.
	/// </summary>
	public static readonly string[] TokenNames = new string[]
	{
		StringDecoder2.GetString(1580396414),
		StringDecoder2.GetString(1580396302),
		StringDecoder2.GetString(1580396290),
		StringDecoder2.GetString(1580396305),
		StringDecoder2.GetString(1580384815),
		StringDecoder2.GetString(1580384829),
		StringDecoder2.GetString(1580384822),
		StringDecoder2.GetString(1580384969),
		StringDecoder2.GetString(1580470684),
		StringDecoder2.GetString(1580384990),
		StringDecoder2.GetString(1580396493),
		StringDecoder2.GetString(1580384978),
		StringDecoder2.GetString(1580396535),
		StringDecoder2.GetString(1580384993),
		StringDecoder2.GetString(1580385012),
		StringDecoder2.GetString(1580384911),
		StringDecoder2.GetString(1580384899),
		StringDecoder2.GetString(1580384922),
		StringDecoder2.GetString(1580384943),
		StringDecoder2.GetString(1580384957),
		StringDecoder2.GetString(1580394823),
		StringDecoder2.GetString(1580384950),
		StringDecoder2.GetString(1580387659),
		StringDecoder2.GetString(1580387677),
		StringDecoder2.GetString(1580387664),
		StringDecoder2.GetString(1580387683),
		StringDecoder2.GetString(1580387593),
		StringDecoder2.GetString(1580387614),
		StringDecoder2.GetString(1580387629),
		StringDecoder2.GetString(1580387619),
		StringDecoder2.GetString(1580394811),
		StringDecoder2.GetString(1580387636),
		StringDecoder2.GetString(1580387785),
		StringDecoder2.GetString(1580387805),
		StringDecoder2.GetString(1580387798),
		StringDecoder2.GetString(1580387809),
		StringDecoder2.GetString(1580387834),
		StringDecoder2.GetString(1580387724),
		StringDecoder2.GetString(1580387718),
		StringDecoder2.GetString(1580387738),
		StringDecoder2.GetString(1580387758),
		StringDecoder2.GetString(1580387746),
		StringDecoder2.GetString(1580387767)
	};

	/// <summary>
	/// Follow sets, one field per call site. Each wraps a single 64-bit word and is passed either
	/// to PushFollow before a subrule call or to Match together with the token type it expects.
	/// Many fields share a value, but each call site keeps its own field, so editing one site's set
	/// leaves the others unchanged.
	/// </summary>
	public static readonly GrammarRule LookaheadSet01 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet02 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet03 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet04 = new GrammarRule(new ulong[] { 4398126215360uL });

	public static readonly GrammarRule LookaheadSet05 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet06 = new GrammarRule(new ulong[] { 4398126215360uL });

	public static readonly GrammarRule LookaheadSet07 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet08 = new GrammarRule(new ulong[] { 268435474uL });

	public static readonly GrammarRule LookaheadSet09 = new GrammarRule(new ulong[] { 4398126215360uL });

	public static readonly GrammarRule LookaheadSet10 = new GrammarRule(new ulong[] { 268435474uL });

	public static readonly GrammarRule LookaheadSet11 = new GrammarRule(new ulong[] { 4398126203072uL });

	public static readonly GrammarRule LookaheadSet12 = new GrammarRule(new ulong[] { 32770uL });

	public static readonly GrammarRule LookaheadSet13 = new GrammarRule(new ulong[] { 32770uL });

	public static readonly GrammarRule LookaheadSet14 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet15 = new GrammarRule(new ulong[] { 256uL });

	public static readonly GrammarRule LookaheadSet16 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet17 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet18 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet19 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet20 = new GrammarRule(new ulong[] { 524288uL });

	public static readonly GrammarRule LookaheadSet21 = new GrammarRule(new ulong[] { 262144uL });

	public static readonly GrammarRule LookaheadSet22 = new GrammarRule(new ulong[] { 8589934592uL });

	public static readonly GrammarRule LookaheadSet23 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet24 = new GrammarRule(new ulong[] { 4467250180304uL });

	public static readonly GrammarRule LookaheadSet25 = new GrammarRule(new ulong[] { 4294967296uL });

	public static readonly GrammarRule LookaheadSet26 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet27 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet28 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet29 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet30 = new GrammarRule(new ulong[] { 4467250180304uL });

	public static readonly GrammarRule LookaheadSet31 = new GrammarRule(new ulong[] { 8589934592uL });

	public static readonly GrammarRule LookaheadSet32 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet33 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet34 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet35 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet36 = new GrammarRule(new ulong[] { 524288uL });

	public static readonly GrammarRule LookaheadSet37 = new GrammarRule(new ulong[] { 4475840114896uL });

	public static readonly GrammarRule LookaheadSet38 = new GrammarRule(new ulong[] { 8589935616uL });

	public static readonly GrammarRule LookaheadSet39 = new GrammarRule(new ulong[] { 4467250180304uL });

	public static readonly GrammarRule LookaheadSet40 = new GrammarRule(new ulong[] { 8589935616uL });

	public static readonly GrammarRule LookaheadSet41 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet42 = new GrammarRule(new ulong[] { 536870914uL });

	public static readonly GrammarRule LookaheadSet43 = new GrammarRule(new ulong[] { 4467250180304uL });

	public static readonly GrammarRule LookaheadSet44 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet45 = new GrammarRule(new ulong[] { 536870912uL });

	public static readonly GrammarRule LookaheadSet46 = new GrammarRule(new ulong[] { 4467250180304uL });

	public static readonly GrammarRule LookaheadSet47 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet48 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet49 = new GrammarRule(new ulong[] { 268435474uL });

	public static readonly GrammarRule LookaheadSet50 = new GrammarRule(new ulong[] { 4398126215360uL });

	public static readonly GrammarRule LookaheadSet51 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet52 = new GrammarRule(new ulong[] { 32770uL });

	public static readonly GrammarRule LookaheadSet53 = new GrammarRule(new ulong[] { 32770uL });

	public static readonly GrammarRule LookaheadSet54 = new GrammarRule(new ulong[] { 2199023255554uL });

	public static readonly GrammarRule LookaheadSet55 = new GrammarRule(new ulong[] { 4467250180304uL });

	public static readonly GrammarRule LookaheadSet56 = new GrammarRule(new ulong[] { 2199023255554uL });

	public static readonly GrammarRule LookaheadSet57 = new GrammarRule(new ulong[] { 274877906946uL });

	public static readonly GrammarRule LookaheadSet58 = new GrammarRule(new ulong[] { 4467250180304uL });

	public static readonly GrammarRule LookaheadSet59 = new GrammarRule(new ulong[] { 274877906946uL });

	public static readonly GrammarRule LookaheadSet60 = new GrammarRule(new ulong[] { 171798691842uL });

	public static readonly GrammarRule LookaheadSet61 = new GrammarRule(new ulong[] { 4467250180304uL });

	public static readonly GrammarRule LookaheadSet62 = new GrammarRule(new ulong[] { 171798691842uL });

	public static readonly GrammarRule LookaheadSet63 = new GrammarRule(new ulong[] { 2310146uL });

	public static readonly GrammarRule LookaheadSet64 = new GrammarRule(new ulong[] { 4467250180304uL });

	public static readonly GrammarRule LookaheadSet65 = new GrammarRule(new ulong[] { 2310146uL });

	public static readonly GrammarRule LookaheadSet66 = new GrammarRule(new ulong[] { 1074790402uL });

	public static readonly GrammarRule LookaheadSet67 = new GrammarRule(new ulong[] { 4467250180304uL });

	public static readonly GrammarRule LookaheadSet68 = new GrammarRule(new ulong[] { 1074790402uL });

	public static readonly GrammarRule LookaheadSet69 = new GrammarRule(new ulong[] { 1649271635970uL });

	public static readonly GrammarRule LookaheadSet70 = new GrammarRule(new ulong[] { 4467250180304uL });

	public static readonly GrammarRule LookaheadSet71 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet72 = new GrammarRule(new ulong[] { 1649267441666uL });

	public static readonly GrammarRule LookaheadSet73 = new GrammarRule(new ulong[] { 4467250180304uL });

	public static readonly GrammarRule LookaheadSet74 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet75 = new GrammarRule(new ulong[] { 4467250180304uL });

	public static readonly GrammarRule LookaheadSet76 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet77 = new GrammarRule(new ulong[] { 514uL });

	public static readonly GrammarRule LookaheadSet78 = new GrammarRule(new ulong[] { 8388736uL });

	public static readonly GrammarRule LookaheadSet79 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet80 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet81 = new GrammarRule(new ulong[] { 12583040uL });

	public static readonly GrammarRule LookaheadSet82 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet83 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet84 = new GrammarRule(new ulong[] { 512uL });

	public static readonly GrammarRule LookaheadSet85 = new GrammarRule(new ulong[] { 4194304uL });

	public static readonly GrammarRule LookaheadSet86 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet87 = new GrammarRule(new ulong[] { 2uL });

	public static readonly GrammarRule LookaheadSet88 = new GrammarRule(new ulong[] { 2uL });

	internal IObjectStore GetBuilder()
	{
		return builder;
	}

	/// <summary>
	/// Replaces the builder for all later rule calls. A null value is stored as given, and the next
	/// rule to run would then fail on its first builder call.
	/// </summary>
	internal void SetBuilder(IObjectStore value)
	{
		builder = value;
	}

	/// <summary>
	/// Returns the shared TokenNames array itself, not a copy.
	/// </summary>
	public override string[] GetTokenNames()
	{
		return TokenNames;
	}

	/// <summary>
	/// Returns a fixed name read from StringDecoder2 on each call.
	/// </summary>
	public override string GetGrammarName()
	{
		return StringDecoder2.GetString(1580385026);
	}

	/// <summary>
	/// Runs the program rule and returns its node's key as a WrapperNode2. Both Resolve and
	/// Transform results can arrive here, so the builder must return WrapperNode2 values, or null,
	/// from both, or the cast throws InvalidCastException. ScriptException2 errors inside the rules
	/// are reported and recovered there and do not leave this method.
	/// </summary>
	public WrapperNode2 Parse()
	{
		return (WrapperNode2)ParseProgram().GetKey();
	}

	/// <summary>
	/// Top rule: a single Unit wrapped in its own node. It consumes only what Unit takes; the
	/// tokens left after that Unit are not examined here.
	/// </summary>
	private ProgramNode ParseProgram()
	{
		ProgramNode programNode = new ProgramNode();
		// Every rule first records Inner.GetToken(1), the first token it will cover. On success
		// SetOwner records GetToken(-1), the last token consumed, and both tokens go to Replace as
		// the node's span.
		programNode.SetState(Inner.GetToken(1));
		object value = null;
		UnitNode unitNode = null;
		try
		{
			value = builder.CreateNode();
			// PushFollow and the ParseState.top decrement after the call bracket every subrule
			// call in this class. Keep them paired: each call site here decrements top exactly
			// once, after its subrule returns.
			PushFollow(LookaheadSet01);
			unitNode = ParseUnit();
			ParseState.top--;
			// Assign adds the child's key to this rule's value. Resolve later turns the
			// accumulated value into the node key, and Replace receives that key with the span.
			builder.Assign(value, unitNode.GetKey());
			programNode.SetOwner(Inner.GetToken(-1));
			programNode.SetKey(builder.Resolve(value));
			builder.Replace(programNode.GetKey(), (Token2)programNode.GetState(), (Token2)programNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			// Error path shared by every rule: report the exception, let the base recover on
			// Inner, then store the node that builder.Transform makes from the first token, the
			// last consumed token and the exception. SetOwner is not called on this path. The
			// method still returns the node, so the parent assigns the Transform result like any
			// other child and carries on.
			ReportError(ex);
			Recover(Inner, ex);
			programNode.SetKey(builder.Transform(Inner, (Token2)programNode.GetState(), Inner.GetToken(-1), ex));
		}
		return programNode;
	}

	/// <summary>
	/// Chooses between an Argument and a Call by the first token alone.
	/// </summary>
	private ExpressionNode ParseExpression()
	{
		ExpressionNode expressionNode = new ExpressionNode();
		expressionNode.SetState(Inner.GetToken(1));
		object value = null;
		try
		{
			// The default of 2 is never used as is: every lookahead either sets an alternative or
			// throws.
			int alternative = 2;
			int lookahead = Inner.LookAhead(1);
			// Tokens 6, 7, 12, 13, 22, 23, 26 and 42 start an Argument; 4 and 28 start a Call. For
			// example, a lookahead of 13 picks alternative 1 and a lookahead of 28 picks 2. Any
			// other type throws LocatedError with this rule's own codes.
			if ((lookahead >= 6 && lookahead <= 7) || (lookahead >= 12 && lookahead <= 13) || (lookahead >= 22 && lookahead <= 23) || lookahead == 26 || lookahead == 42)
			{
				alternative = 1;
			}
			else if (lookahead == 4 || lookahead == 28)
			{
				alternative = 2;
			}
			else
			{
				throw new LocatedError(string.Empty, 1, 0, Inner);
			}
			switch (alternative)
			{
			case 1:
			{
				value = builder.CreateNode();
				PushFollow(LookaheadSet02);
				ArgumentNode argumentNode = ParseArgument();
				ParseState.top--;
				builder.Assign(value, argumentNode.GetKey());
				break;
			}
			case 2:
			{
				value = builder.CreateNode();
				PushFollow(LookaheadSet03);
				CallNode callNode = ParseCall();
				ParseState.top--;
				builder.Assign(value, callNode.GetKey());
				break;
			}
			}
			expressionNode.SetOwner(Inner.GetToken(-1));
			expressionNode.SetKey(builder.Resolve(value));
			builder.Replace(expressionNode.GetKey(), (Token2)expressionNode.GetState(), (Token2)expressionNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			expressionNode.SetKey(builder.Transform(Inner, (Token2)expressionNode.GetState(), Inner.GetToken(-1), ex));
		}
		return expressionNode;
	}

	/// <summary>
	/// A Call is a leading 28 or 4 followed by an Argument.
	/// </summary>
	private CallNode ParseCall()
	{
		CallNode callNode = new CallNode();
		callNode.SetState(Inner.GetToken(1));
		object value = null;
		try
		{
			int alternative = 2;
			int lookahead = Inner.LookAhead(1);
			// The two branches differ only in the token type matched and the follow sets given;
			// both end in the same Argument rule.
			if (lookahead == 28)
			{
				alternative = 1;
			}
			else if (lookahead == 4)
			{
				alternative = 2;
			}
			else
			{
				throw new LocatedError(string.Empty, 2, 0, Inner);
			}
			switch (alternative)
			{
			case 1:
			{
				value = builder.CreateNode();
				// Match is given the expected type and the follow set for what comes after. Its
				// result is cast to Token2, and the value the builder makes from it is what gets
				// assigned, not the token itself.
				Token2 token = (Token2)Match(Inner, 28, LookaheadSet04);
				object item = builder.GetValue(token);
				builder.Assign(value, item);
				PushFollow(LookaheadSet05);
				ArgumentNode argumentNode = ParseArgument();
				ParseState.top--;
				builder.Assign(value, argumentNode.GetKey());
				break;
			}
			case 2:
			{
				value = builder.CreateNode();
				Token2 token = (Token2)Match(Inner, 4, LookaheadSet06);
				object item = builder.GetValue(token);
				builder.Assign(value, item);
				PushFollow(LookaheadSet07);
				ArgumentNode argumentNode = ParseArgument();
				ParseState.top--;
				builder.Assign(value, argumentNode.GetKey());
				break;
			}
			}
			callNode.SetOwner(Inner.GetToken(-1));
			callNode.SetKey(builder.Resolve(value));
			builder.Replace(callNode.GetKey(), (Token2)callNode.GetState(), (Token2)callNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			callNode.SetKey(builder.Transform(Inner, (Token2)callNode.GetState(), Inner.GetToken(-1), ex));
		}
		return callNode;
	}

	/// <summary>
	/// An Argument is one Sequence followed by any number of (4 or 28, Sequence) pairs, all
	/// collected on one value.
	/// </summary>
	private ArgumentNode ParseArgument()
	{
		ArgumentNode argumentNode = new ArgumentNode();
		argumentNode.SetState(Inner.GetToken(1));
		object value = null;
		Token2 token = null;
		SequenceNode sequenceNode = null;
		SequenceNode nextSequence = null;
		try
		{
			value = builder.CreateNode();
			// Trace for tokens 13 4 12: the first Sequence takes 13 through Suffix, the loop sees
			// 4 and takes it, and the next Sequence takes 12. A token other than 4 or 28 then ends
			// the Argument and is left for the caller.
			PushFollow(LookaheadSet08);
			sequenceNode = ParseSequence();
			ParseState.top--;
			builder.Assign(value, sequenceNode.GetKey());
			while (true)
			{
				int alternative = 2;
				int lookahead = Inner.LookAhead(1);
				if (lookahead == 4 || lookahead == 28)
				{
					alternative = 1;
				}
				if (alternative != 1)
				{
					break;
				}
				// Set match: the current token is captured first, its type is checked against the
				// allowed set, then Inner.Reset() is called, isDone is cleared and the captured
				// token's value is assigned. The outer test already admits only 4 or 28, so this
				// check passes whenever the loop body runs.
				token = Inner.GetToken(1);
				if (Inner.LookAhead(1) == 4 || Inner.LookAhead(1) == 28)
				{
					Inner.Reset();
					builder.Assign(value, builder.GetValue(token));
					ParseState.isDone = false;
				}
				else
				{
					throw new DiagnosticRecord((GrammarRule)null, Inner);
				}
				// The next Sequence starts right after the separator. A separator followed by a
				// token that cannot start a Sequence makes that Sequence fail into its own error
				// node.
				PushFollow(LookaheadSet10);
				nextSequence = ParseSequence();
				ParseState.top--;
				builder.Assign(value, nextSequence.GetKey());
			}
			argumentNode.SetOwner(Inner.GetToken(-1));
			argumentNode.SetKey(builder.Resolve(value));
			builder.Replace(argumentNode.GetKey(), (Token2)argumentNode.GetState(), (Token2)argumentNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			argumentNode.SetKey(builder.Transform(Inner, (Token2)argumentNode.GetState(), Inner.GetToken(-1), ex));
		}
		return argumentNode;
	}

	/// <summary>
	/// Sequence has two forms: Term, Block and trailing Clauses, or a single Suffix token.
	/// </summary>
	private SequenceNode ParseSequence()
	{
		SequenceNode sequenceNode = new SequenceNode();
		sequenceNode.SetState(Inner.GetToken(1));
		int lookahead;
		object value = null;
		int alternative;
		TermNode termNode = null;
		BlockNode blockNode = null;
		ClauseNode clauseNode = null;
		SuffixNode suffixNode = null;
		try
		{
			alternative = 2;
			lookahead = Inner.LookAhead(1);
			// Alternative 1 (6, 7, 22, 23, 26, 42) is Term, Block, then zero or more Clauses;
			// alternative 2 (12 or 13) is a single Suffix. Term may match nothing, so a Sequence
			// starting at 22 gets an empty Term and hands 22 to Block.
			if ((lookahead >= 6 && lookahead <= 7) || (lookahead >= 22 && lookahead <= 23) || lookahead == 26 || lookahead == 42)
			{
				alternative = 1;
			}
			else if (lookahead >= 12 && lookahead <= 13)
			{
				alternative = 2;
			}
			else
			{
				throw new LocatedError(string.Empty, 5, 0, Inner);
			}
			switch (alternative)
			{
			case 1:
				value = builder.CreateNode();
				PushFollow(LookaheadSet11);
				termNode = ParseTerm();
				ParseState.top--;
				builder.Assign(value, termNode.GetKey());
				// Block is required after Term in this form. Term only consumes 7 8 or a lone 6,
				// so the token Block needs is still next.
				PushFollow(LookaheadSet12);
				blockNode = ParseBlock();
				ParseState.top--;
				builder.Assign(value, blockNode.GetKey());
				// Each Clause starts with token 15, so the loop runs while 15 is next. clauseNode
				// is reused on each pass, and its key is assigned before the next pass overwrites
				// it.
				while (true)
				{
					int next = 2;
					if (Inner.LookAhead(1) == 15)
					{
						next = 1;
					}
					if (next != 1)
					{
						break;
					}
					PushFollow(LookaheadSet13);
					clauseNode = ParseClause();
					ParseState.top--;
					builder.Assign(value, clauseNode.GetKey());
				}
				break;
			// Suffix takes exactly one token, so this form never has Clauses after it.
			case 2:
				value = builder.CreateNode();
				PushFollow(LookaheadSet14);
				suffixNode = ParseSuffix();
				ParseState.top--;
				builder.Assign(value, suffixNode.GetKey());
				break;
			}
			sequenceNode.SetOwner(Inner.GetToken(-1));
			sequenceNode.SetKey(builder.Resolve(value));
			builder.Replace(sequenceNode.GetKey(), (Token2)sequenceNode.GetState(), (Token2)sequenceNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			sequenceNode.SetKey(builder.Transform(Inner, (Token2)sequenceNode.GetState(), Inner.GetToken(-1), ex));
		}
		return sequenceNode;
	}

	/// <summary>
	/// Term is either the pair 7 8 or an optional lone 6, which may be empty.
	/// </summary>
	private TermNode ParseTerm()
	{
		int next;
		TermNode termNode = new TermNode();
		termNode.SetState(Inner.GetToken(1));
		object value = null;
		int lookahead;
		int alternative;
		try
		{
			alternative = 2;
			lookahead = Inner.LookAhead(1);
			// Only 7 needs a second token. 7 followed by 8 matches both tokens. 7 followed by any
			// type in the long list picks alternative 2, which, seeing no 6, matches nothing and
			// leaves 7 for Block. For example, 7 9 picks alternative 2, and Block then reads 7 9
			// through Declaration. A second lookahead of -1 is in the list too.
			if (lookahead == 7)
			{
				next = Inner.LookAhead(2);
				if (next == 8)
				{
					alternative = 1;
				}
				else if (next == -1 || next == 4 || (next >= 9 && next <= 10) || (next >= 14 && next <= 17) || (next >= 20 && next <= 22) || (next >= 28 && next <= 30) || (next >= 32 && next <= 33) || next == 35 || (next >= 37 && next <= 41))
				{
					alternative = 2;
				}
				else
				{
					throw new LocatedError(string.Empty, 7, 1, Inner);
				}
			}
			else if (lookahead == 6 || (lookahead >= 22 && lookahead <= 23) || lookahead == 26 || lookahead == 42)
			{
				alternative = 2;
			}
			else
			{
				throw new LocatedError(string.Empty, 7, 0, Inner);
			}
			switch (alternative)
			{
			case 1:
			{
				value = builder.CreateNode();
				Token2 firstToken = (Token2)Match(Inner, 7, LookaheadSet15);
				object firstItem = builder.GetValue(firstToken);
				builder.Assign(value, firstItem);
				Token2 secondToken = (Token2)Match(Inner, 8, LookaheadSet16);
				object secondItem = builder.GetValue(secondToken);
				builder.Assign(value, secondItem);
				break;
			}
			case 2:
			{
				value = builder.CreateNode();
				// The 6 is taken only when it is next. Otherwise value stays as CreateNode made it
				// and is still resolved, which gives an empty Term node.
				int optional = 2;
				if (Inner.LookAhead(1) == 6)
				{
					optional = 1;
				}
				if (optional == 1)
				{
					Token2 token = (Token2)Match(Inner, 6, LookaheadSet17);
					object item = builder.GetValue(token);
					builder.Assign(value, item);
				}
				break;
			}
			}
			termNode.SetOwner(Inner.GetToken(-1));
			termNode.SetKey(builder.Resolve(value));
			builder.Replace(termNode.GetKey(), (Token2)termNode.GetState(), (Token2)termNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			termNode.SetKey(builder.Transform(Inner, (Token2)termNode.GetState(), Inner.GetToken(-1), ex));
		}
		return termNode;
	}

	/// <summary>
	/// Block is a Declaration, a single 26, or the fixed run 42 19 18 33.
	/// </summary>
	private BlockNode ParseBlock()
	{
		BlockNode blockNode = new BlockNode();
		blockNode.SetState(Inner.GetToken(1));
		object value = null;
		int lookahead;
		int alternative;
		DeclarationNode declarationNode = null;
		try
		{
			alternative = 3;
			lookahead = Inner.LookAhead(1);
			// 7, 22 and 23 begin a Declaration; 26 is a single token; 42 begins the four-token
			// run. Any other type throws LocatedError.
			switch (lookahead)
			{
			case 7:
			case 22:
			case 23:
				alternative = 1;
				break;
			case 26:
				alternative = 2;
				break;
			case 42:
				alternative = 3;
				break;
			default:
				throw new LocatedError(string.Empty, 8, 0, Inner);
			}
			switch (alternative)
			{
			case 1:
				value = builder.CreateNode();
				PushFollow(LookaheadSet18);
				declarationNode = ParseDeclaration();
				ParseState.top--;
				builder.Assign(value, declarationNode.GetKey());
				break;
			case 2:
			{
				value = builder.CreateNode();
				Token2 token = (Token2)Match(Inner, 26, LookaheadSet19);
				object item = builder.GetValue(token);
				builder.Assign(value, item);
				break;
			}
			case 3:
			{
				value = builder.CreateNode();
				// The four tokens must appear in exactly this order, each matched with its own
				// follow set. If a later Match throws ScriptException2, the earlier tokens stay
				// assigned to value, but the node key comes from Transform instead.
				Token2 firstToken = (Token2)Match(Inner, 42, LookaheadSet20);
				object firstItem = builder.GetValue(firstToken);
				builder.Assign(value, firstItem);
				Token2 secondToken = (Token2)Match(Inner, 19, LookaheadSet21);
				object secondItem = builder.GetValue(secondToken);
				builder.Assign(value, secondItem);
				Token2 thirdToken = (Token2)Match(Inner, 18, LookaheadSet22);
				object thirdItem = builder.GetValue(thirdToken);
				builder.Assign(value, thirdItem);
				Token2 fourthToken = (Token2)Match(Inner, 33, LookaheadSet23);
				object fourthItem = builder.GetValue(fourthToken);
				builder.Assign(value, fourthItem);
				break;
			}
			}
			blockNode.SetOwner(Inner.GetToken(-1));
			blockNode.SetKey(builder.Resolve(value));
			builder.Replace(blockNode.GetKey(), (Token2)blockNode.GetState(), (Token2)blockNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			blockNode.SetKey(builder.Transform(Inner, (Token2)blockNode.GetState(), Inner.GetToken(-1), ex));
		}
		return blockNode;
	}

	/// <summary>
	/// A Clause is 15, a Unit, then 32.
	/// </summary>
	private ClauseNode ParseClause()
	{
		ClauseNode clauseNode = new ClauseNode();
		clauseNode.SetState(Inner.GetToken(1));
		object value = null;
		Token2 openToken = null;
		Token2 closeToken = null;
		UnitNode unitNode = null;
		object openItem = null;
		object closeItem = null;
		try
		{
			value = builder.CreateNode();
			// Unit is the same rule used for the whole program, so Clauses nest to any depth, and
			// each level adds a chain of call frames down the operator ladder.
			openToken = (Token2)Match(Inner, 15, LookaheadSet24);
			openItem = builder.GetValue(openToken);
			builder.Assign(value, openItem);
			PushFollow(LookaheadSet25);
			unitNode = ParseUnit();
			ParseState.top--;
			builder.Assign(value, unitNode.GetKey());
			closeToken = (Token2)Match(Inner, 32, LookaheadSet26);
			closeItem = builder.GetValue(closeToken);
			builder.Assign(value, closeItem);
			clauseNode.SetOwner(Inner.GetToken(-1));
			clauseNode.SetKey(builder.Resolve(value));
			builder.Replace(clauseNode.GetKey(), (Token2)clauseNode.GetState(), (Token2)clauseNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			clauseNode.SetKey(builder.Transform(Inner, (Token2)clauseNode.GetState(), Inner.GetToken(-1), ex));
		}
		return clauseNode;
	}

	/// <summary>
	/// Suffix is a single token of type 12 or 13.
	/// </summary>
	private SuffixNode ParseSuffix()
	{
		SuffixNode suffixNode = new SuffixNode();
		suffixNode.SetState(Inner.GetToken(1));
		object value = null;
		Token2 token = null;
		try
		{
			value = builder.CreateNode();
			// Taken by the set-match steps described in Argument. ParseSequence, its only caller,
			// calls it only when 12 or 13 is next.
			token = Inner.GetToken(1);
			if (Inner.LookAhead(1) >= 12 && Inner.LookAhead(1) <= 13)
			{
				Inner.Reset();
				builder.Assign(value, builder.GetValue(token));
				ParseState.isDone = false;
			}
			else
			{
				throw new DiagnosticRecord((GrammarRule)null, Inner);
			}
			suffixNode.SetOwner(Inner.GetToken(-1));
			suffixNode.SetKey(builder.Resolve(value));
			builder.Replace(suffixNode.GetKey(), (Token2)suffixNode.GetState(), (Token2)suffixNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			suffixNode.SetKey(builder.Transform(Inner, (Token2)suffixNode.GetState(), Inner.GetToken(-1), ex));
		}
		return suffixNode;
	}

	/// <summary>
	/// Unit adds a node level over List and nothing else.
	/// </summary>
	private UnitNode ParseUnit()
	{
		UnitNode unitNode = new UnitNode();
		unitNode.SetState(Inner.GetToken(1));
		object value = null;
		ListNode listNode = null;
		try
		{
			value = builder.CreateNode();
			// Unit is the shared entry for the program, Clause bodies, parenthesised Primaries and
			// Group items, so any change to List affects all of them.
			PushFollow(LookaheadSet28);
			listNode = ParseList();
			ParseState.top--;
			builder.Assign(value, listNode.GetKey());
			unitNode.SetOwner(Inner.GetToken(-1));
			unitNode.SetKey(builder.Resolve(value));
			builder.Replace(unitNode.GetKey(), (Token2)unitNode.GetState(), (Token2)unitNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			unitNode.SetKey(builder.Transform(Inner, (Token2)unitNode.GetState(), Inner.GetToken(-1), ex));
		}
		return unitNode;
	}

	/// <summary>
	/// Primary is a Keyed name, a parenthesised Unit, a lone 18 or 27, or a Group.
	/// </summary>
	private PrimaryNode ParsePrimary()
	{
		PrimaryNode primaryNode = new PrimaryNode();
		primaryNode.SetState(Inner.GetToken(1));
		object value = null;
		int lookahead;
		int alternative;
		KeyedNode keyedNode = null;
		UnitNode unitNode = null;
		GroupNode groupNode = null;
		try
		{
			alternative = 5;
			lookahead = Inner.LookAhead(1);
			// One token picks among five forms: 36 a Keyed name, 19 a Unit closed by 33, 18 or 27
			// a single token, 7 or 23 a Group. The initial 5 is always overwritten, or the default
			// case throws.
			switch (lookahead)
			{
			case 36:
				alternative = 1;
				break;
			case 19:
				alternative = 2;
				break;
			case 18:
				alternative = 3;
				break;
			case 27:
				alternative = 4;
				break;
			case 7:
			case 23:
				alternative = 5;
				break;
			default:
				throw new LocatedError(string.Empty, 9, 0, Inner);
			}
			switch (alternative)
			{
			case 1:
				value = builder.CreateNode();
				PushFollow(LookaheadSet29);
				keyedNode = ParseKeyed();
				ParseState.top--;
				builder.Assign(value, keyedNode.GetKey());
				break;
			case 2:
			{
				value = builder.CreateNode();
				// The bracketed form recurses into Unit, so 19 19 18 33 33 parses as two nested
				// Primaries, each closing with its own 33.
				Token2 openToken = (Token2)Match(Inner, 19, LookaheadSet30);
				object openItem = builder.GetValue(openToken);
				builder.Assign(value, openItem);
				PushFollow(LookaheadSet31);
				unitNode = ParseUnit();
				ParseState.top--;
				builder.Assign(value, unitNode.GetKey());
				Token2 closeToken = (Token2)Match(Inner, 33, LookaheadSet32);
				object closeItem = builder.GetValue(closeToken);
				builder.Assign(value, closeItem);
				break;
			}
			case 3:
			{
				value = builder.CreateNode();
				Token2 token = (Token2)Match(Inner, 18, LookaheadSet33);
				object item = builder.GetValue(token);
				builder.Assign(value, item);
				break;
			}
			case 4:
			{
				value = builder.CreateNode();
				Token2 token = (Token2)Match(Inner, 27, LookaheadSet34);
				object item = builder.GetValue(token);
				builder.Assign(value, item);
				break;
			}
			case 5:
				value = builder.CreateNode();
				PushFollow(LookaheadSet35);
				groupNode = ParseGroup();
				ParseState.top--;
				builder.Assign(value, groupNode.GetKey());
				break;
			}
			primaryNode.SetOwner(Inner.GetToken(-1));
			primaryNode.SetKey(builder.Resolve(value));
			builder.Replace(primaryNode.GetKey(), (Token2)primaryNode.GetState(), (Token2)primaryNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			primaryNode.SetKey(builder.Transform(Inner, (Token2)primaryNode.GetState(), Inner.GetToken(-1), ex));
		}
		return primaryNode;
	}

	/// <summary>
	/// A Group is a Wrapped name, 19, an optional list of Units separated by 10, then 33.
	/// </summary>
	private GroupNode ParseGroup()
	{
		int lookahead;
		GroupNode groupNode = new GroupNode();
		groupNode.SetState(Inner.GetToken(1));
		object value = null;
		Token2 openToken = null;
		Token2 separatorToken = null;
		Token2 closeToken = null;
		WrappedNode wrappedNode = null;
		UnitNode unitNode = null;
		UnitNode nextUnit = null;
		object openItem = null;
		object separatorItem = null;
		object closeItem = null;
		try
		{
			value = builder.CreateNode();
			// Examples: for 7 19 33 the list is skipped; for 7 19 18 10 27 33 two Units are read
			// with one 10 between them. The name comes first, so a Group always begins with 7 or
			// 23.
			PushFollow(LookaheadSet36);
			wrappedNode = ParseWrapped();
			ParseState.top--;
			builder.Assign(value, wrappedNode.GetKey());
			openToken = (Token2)Match(Inner, 19, LookaheadSet37);
			openItem = builder.GetValue(openToken);
			builder.Assign(value, openItem);
			int optional = 2;
			lookahead = Inner.LookAhead(1);
			// This set is the same as the start set Binary accepts, 28 included, so it lists the
			// types that can begin a Unit. Any other type, such as 33, means an empty list.
			if (lookahead == 4 || (lookahead >= 6 && lookahead <= 7) || (lookahead >= 12 && lookahead <= 13) || (lookahead >= 18 && lookahead <= 20) || (lookahead >= 22 && lookahead <= 23) || (lookahead >= 26 && lookahead <= 28) || lookahead == 36 || lookahead == 42)
			{
				optional = 1;
			}
			if (optional == 1)
			{
				PushFollow(LookaheadSet38);
				unitNode = ParseUnit();
				ParseState.top--;
				builder.Assign(value, unitNode.GetKey());
				// Each 10 must be followed by another Unit; a trailing 10 before 33 sends the next
				// Unit into its error path.
				while (true)
				{
					int next = 2;
					if (Inner.LookAhead(1) == 10)
					{
						next = 1;
					}
					if (next != 1)
					{
						break;
					}
					separatorToken = (Token2)Match(Inner, 10, LookaheadSet39);
					separatorItem = builder.GetValue(separatorToken);
					builder.Assign(value, separatorItem);
					PushFollow(LookaheadSet40);
					nextUnit = ParseUnit();
					ParseState.top--;
					builder.Assign(value, nextUnit.GetKey());
				}
			}
			// The closing 33 is matched whether or not the list was present.
			closeToken = (Token2)Match(Inner, 33, LookaheadSet41);
			closeItem = builder.GetValue(closeToken);
			builder.Assign(value, closeItem);
			groupNode.SetOwner(Inner.GetToken(-1));
			groupNode.SetKey(builder.Resolve(value));
			builder.Replace(groupNode.GetKey(), (Token2)groupNode.GetState(), (Token2)groupNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			groupNode.SetKey(builder.Transform(Inner, (Token2)groupNode.GetState(), Inner.GetToken(-1), ex));
		}
		return groupNode;
	}

	/// <summary>
	/// Chain is a Statement optionally followed by 29 and another Chain, or the pair 28 29 followed
	/// by a Chain.
	/// </summary>
	private ChainNode ParseChain()
	{
		int lookahead;
		ChainNode chainNode = new ChainNode();
		chainNode.SetState(Inner.GetToken(1));
		object value = null;
		int next;
		int alternative;
		StatementNode statementNode = null;
		ChainNode nextChain = null;
		try
		{
			alternative = 2;
			lookahead = Inner.LookAhead(1);
			// Most start tokens go straight to alternative 1. 28 needs a second token: 28 29 picks
			// alternative 2, which matches both tokens and then a Chain. 28 followed by a Sequence
			// start picks alternative 1, where the Statement parses 28 as a Call.
			if (lookahead == 4 || (lookahead >= 6 && lookahead <= 7) || (lookahead >= 12 && lookahead <= 13) || (lookahead >= 18 && lookahead <= 19) || (lookahead >= 22 && lookahead <= 23) || (lookahead >= 26 && lookahead <= 27) || lookahead == 36 || lookahead == 42)
			{
				alternative = 1;
			}
			else if (lookahead == 28)
			{
				next = Inner.LookAhead(2);
				if (next == 29)
				{
					alternative = 2;
				}
				else if ((next >= 6 && next <= 7) || (next >= 12 && next <= 13) || (next >= 22 && next <= 23) || next == 26 || next == 42)
				{
					alternative = 1;
				}
				else
				{
					throw new LocatedError(string.Empty, 13, 2, Inner);
				}
			}
			else
			{
				throw new LocatedError(string.Empty, 13, 0, Inner);
			}
			switch (alternative)
			{
			case 1:
			{
				value = builder.CreateNode();
				PushFollow(LookaheadSet42);
				statementNode = ParseStatement();
				ParseState.top--;
				builder.Assign(value, statementNode.GetKey());
				int optional = 2;
				if (Inner.LookAhead(1) == 29)
				{
					optional = 1;
				}
				if (optional == 1)
				{
					Token2 token = (Token2)Match(Inner, 29, LookaheadSet43);
					object item = builder.GetValue(token);
					builder.Assign(value, item);
					PushFollow(LookaheadSet44);
					// Chaining is right-recursive. A run of n links separated by 29 makes n nested
					// Chain calls, so call depth grows with the length of the run.
					nextChain = ParseChain();
					ParseState.top--;
					builder.Assign(value, nextChain.GetKey());
				}
				break;
			}
			case 2:
			{
				value = builder.CreateNode();
				Token2 firstToken = (Token2)Match(Inner, 28, LookaheadSet45);
				object firstItem = builder.GetValue(firstToken);
				builder.Assign(value, firstItem);
				Token2 secondToken = (Token2)Match(Inner, 29, LookaheadSet46);
				object secondItem = builder.GetValue(secondToken);
				builder.Assign(value, secondItem);
				PushFollow(LookaheadSet47);
				nextChain = ParseChain();
				ParseState.top--;
				builder.Assign(value, nextChain.GetKey());
				break;
			}
			}
			chainNode.SetOwner(Inner.GetToken(-1));
			chainNode.SetKey(builder.Resolve(value));
			builder.Replace(chainNode.GetKey(), (Token2)chainNode.GetState(), (Token2)chainNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			chainNode.SetKey(builder.Transform(Inner, (Token2)chainNode.GetState(), Inner.GetToken(-1), ex));
		}
		return chainNode;
	}

	/// <summary>
	/// Statement is an Expression, or Alternatives with an optional trailing Argument.
	/// </summary>
	private StatementNode ParseStatement()
	{
		StatementNode statementNode = new StatementNode();
		statementNode.SetState(Inner.GetToken(1));
		object value = null;
		Token2 token = null;
		ExpressionNode expressionNode = null;
		AlternativesNode alternativesNode = null;
		ArgumentNode argumentNode = null;
		try
		{
			int alternative = 2;
			int lookahead = Inner.LookAhead(1);
			// The choice peeks up to four tokens when the first is 7 or 23, since both forms can
			// begin with a name.
			switch (lookahead)
			{
			case 7:
			{
				// After 7, a following 19 picks 2 (a Group). A following 8 or any listed type
				// picks 1. A following 9 needs the third token.
				int next = Inner.LookAhead(2);
				switch (next)
				{
				case -1:
				case 4:
				case 8:
				case 10:
				case 14:
				case 15:
				case 16:
				case 17:
				case 20:
				case 21:
				case 22:
				case 28:
				case 29:
				case 30:
				case 32:
				case 33:
				case 35:
				case 37:
				case 38:
				case 39:
				case 40:
				case 41:
					alternative = 1;
					break;
				case 9:
				{
					// 7 9 22 picks 1, matching Declaration's name, 9, 22 form. 7 9 7 or 7 9 23
					// needs the fourth token: 19 there means the dotted name heads a Group and
					// picks 2, as in 7 9 23 19; a listed type picks 1. Other values throw
					// LocatedError.
					int third = Inner.LookAhead(3);
					if (third == 22)
					{
						alternative = 1;
					}
					else if (third == 7 || third == 23)
					{
						int fourth = Inner.LookAhead(4);
						if (fourth == -1 || fourth == 4 || fourth == 10 || (fourth >= 14 && fourth <= 17) || (fourth >= 20 && fourth <= 22) || (fourth >= 28 && fourth <= 30) || (fourth >= 32 && fourth <= 33) || fourth == 35 || (fourth >= 37 && fourth <= 41))
						{
							alternative = 1;
						}
						else if (fourth == 19)
						{
							alternative = 2;
						}
						else
						{
							throw new LocatedError(string.Empty, 15, 6, Inner);
						}
					}
					else
					{
						throw new LocatedError(string.Empty, 15, 5, Inner);
					}
					break;
				}
				case 19:
					alternative = 2;
					break;
				default:
					throw new LocatedError(string.Empty, 15, 1, Inner);
				}
				break;
			}
			// These types cannot begin a Primary, so they go straight to the Expression form.
			case 4:
			case 6:
			case 12:
			case 13:
			case 22:
			case 26:
			case 28:
			case 42:
				alternative = 1;
				break;
			// 23 is handled as 7 is, except that 8 is not accepted as the second token; it falls
			// to the default case and throws.
			case 23:
			{
				int next = Inner.LookAhead(2);
				switch (next)
				{
				case 9:
				{
					int third = Inner.LookAhead(3);
					if (third == 22)
					{
						alternative = 1;
					}
					else if (third == 7 || third == 23)
					{
						int fourth = Inner.LookAhead(4);
						if (fourth == -1 || fourth == 4 || fourth == 10 || (fourth >= 14 && fourth <= 17) || (fourth >= 20 && fourth <= 22) || (fourth >= 28 && fourth <= 30) || (fourth >= 32 && fourth <= 33) || fourth == 35 || (fourth >= 37 && fourth <= 41))
						{
							alternative = 1;
						}
						else if (fourth == 19)
						{
							alternative = 2;
						}
						else
						{
							throw new LocatedError(string.Empty, 15, 6, Inner);
						}
					}
					else
					{
						throw new LocatedError(string.Empty, 15, 5, Inner);
					}
					break;
				}
				case -1:
				case 4:
				case 10:
				case 14:
				case 15:
				case 16:
				case 17:
				case 20:
				case 21:
				case 22:
				case 28:
				case 29:
				case 30:
				case 32:
				case 33:
				case 35:
				case 37:
				case 38:
				case 39:
				case 40:
				case 41:
					alternative = 1;
					break;
				case 19:
					alternative = 2;
					break;
				default:
					throw new LocatedError(string.Empty, 15, 3, Inner);
				}
				break;
			}
			// 18, 19, 27 and 36 can only begin a Primary, so they pick 2 outright.
			case 18:
			case 19:
			case 27:
			case 36:
				alternative = 2;
				break;
			default:
				throw new LocatedError(string.Empty, 15, 0, Inner);
			}
			switch (alternative)
			{
			case 1:
				value = builder.CreateNode();
				PushFollow(LookaheadSet48);
				expressionNode = ParseExpression();
				ParseState.top--;
				builder.Assign(value, expressionNode.GetKey());
				break;
			case 2:
			{
				value = builder.CreateNode();
				PushFollow(LookaheadSet49);
				alternativesNode = ParseAlternatives();
				ParseState.top--;
				builder.Assign(value, alternativesNode.GetKey());
				// After Alternatives, a 4 or 28 continues the statement with an Argument. The
				// token is taken by the set-match steps and its value assigned before the
				// Argument.
				int optional = 2;
				int following = Inner.LookAhead(1);
				if (following == 4 || following == 28)
				{
					optional = 1;
				}
				if (optional == 1)
				{
					token = Inner.GetToken(1);
					if (Inner.LookAhead(1) == 4 || Inner.LookAhead(1) == 28)
					{
						Inner.Reset();
						builder.Assign(value, builder.GetValue(token));
						ParseState.isDone = false;
					}
					else
					{
						throw new DiagnosticRecord((GrammarRule)null, Inner);
					}
					PushFollow(LookaheadSet51);
					argumentNode = ParseArgument();
					ParseState.top--;
					builder.Assign(value, argumentNode.GetKey());
				}
				break;
			}
			}
			statementNode.SetOwner(Inner.GetToken(-1));
			statementNode.SetKey(builder.Resolve(value));
			builder.Replace(statementNode.GetKey(), (Token2)statementNode.GetState(), (Token2)statementNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			statementNode.SetKey(builder.Transform(Inner, (Token2)statementNode.GetState(), Inner.GetToken(-1), ex));
		}
		return statementNode;
	}

	/// <summary>
	/// A Primary followed by zero or more Clauses, each starting with 15.
	/// </summary>
	private AlternativesNode ParseAlternatives()
	{
		AlternativesNode alternativesNode = new AlternativesNode();
		alternativesNode.SetState(Inner.GetToken(1));
		object value = null;
		PrimaryNode primaryNode = null;
		ClauseNode clauseNode = null;
		try
		{
			value = builder.CreateNode();
			// Sequence uses the same Clause loop after its Block, so both forms share ClauseNode
			// and ParseClause.
			PushFollow(LookaheadSet52);
			primaryNode = ParsePrimary();
			ParseState.top--;
			builder.Assign(value, primaryNode.GetKey());
			while (true)
			{
				int alternative = 2;
				if (Inner.LookAhead(1) == 15)
				{
					alternative = 1;
				}
				if (alternative != 1)
				{
					break;
				}
				PushFollow(LookaheadSet53);
				clauseNode = ParseClause();
				ParseState.top--;
				builder.Assign(value, clauseNode.GetKey());
			}
			alternativesNode.SetOwner(Inner.GetToken(-1));
			alternativesNode.SetKey(builder.Resolve(value));
			builder.Replace(alternativesNode.GetKey(), (Token2)alternativesNode.GetState(), (Token2)alternativesNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			alternativesNode.SetKey(builder.Transform(Inner, (Token2)alternativesNode.GetState(), Inner.GetToken(-1), ex));
		}
		return alternativesNode;
	}

	/// <summary>
	/// List is the top of a ladder of operator levels: List, Factor, Multiplicative, Relation,
	/// RelationOperand and Binary.
	/// </summary>
	private ListNode ParseList()
	{
		ListNode listNode = new ListNode();
		listNode.SetState(Inner.GetToken(1));
		object value = null;
		Token2 token = null;
		FactorNode factorNode = null;
		FactorNode nextFactor = null;
		object item = null;
		try
		{
			value = builder.CreateNode();
			// Each level reads an operand of the next level down, then loops while its own
			// operator tokens follow. List uses 41, Factor 38, Multiplicative 35 or 37, Relation
			// 14, 16, 17 or 21, RelationOperand 20 or 30. For 18 38 27 41 18, Factor takes 18 38
			// 27, and List then takes 41 and a second Factor.
			PushFollow(LookaheadSet54);
			factorNode = ParseFactor();
			ParseState.top--;
			builder.Assign(value, factorNode.GetKey());
			// Operands and operators are assigned to one flat value in source order. Any grouping
			// beyond that is left to Assign and Resolve.
			while (true)
			{
				int alternative = 2;
				if (Inner.LookAhead(1) == 41)
				{
					alternative = 1;
				}
				if (alternative != 1)
				{
					break;
				}
				token = (Token2)Match(Inner, 41, LookaheadSet55);
				item = builder.GetValue(token);
				builder.Assign(value, item);
				PushFollow(LookaheadSet56);
				nextFactor = ParseFactor();
				ParseState.top--;
				builder.Assign(value, nextFactor.GetKey());
			}
			listNode.SetOwner(Inner.GetToken(-1));
			listNode.SetKey(builder.Resolve(value));
			builder.Replace(listNode.GetKey(), (Token2)listNode.GetState(), (Token2)listNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			listNode.SetKey(builder.Transform(Inner, (Token2)listNode.GetState(), Inner.GetToken(-1), ex));
		}
		return listNode;
	}

	/// <summary>
	/// Same shape as List, one level down, with 38 as the single operator type, matched by Match.
	/// </summary>
	private FactorNode ParseFactor()
	{
		FactorNode factorNode = new FactorNode();
		factorNode.SetState(Inner.GetToken(1));
		object value = null;
		Token2 token = null;
		MultiplicativeNode multiplicativeNode = null;
		MultiplicativeNode nextMultiplicative = null;
		object item = null;
		try
		{
			value = builder.CreateNode();
			PushFollow(LookaheadSet57);
			multiplicativeNode = ParseMultiplicative();
			ParseState.top--;
			builder.Assign(value, multiplicativeNode.GetKey());
			while (true)
			{
				int alternative = 2;
				if (Inner.LookAhead(1) == 38)
				{
					alternative = 1;
				}
				if (alternative != 1)
				{
					break;
				}
				token = (Token2)Match(Inner, 38, LookaheadSet58);
				item = builder.GetValue(token);
				builder.Assign(value, item);
				PushFollow(LookaheadSet59);
				nextMultiplicative = ParseMultiplicative();
				ParseState.top--;
				builder.Assign(value, nextMultiplicative.GetKey());
			}
			factorNode.SetOwner(Inner.GetToken(-1));
			factorNode.SetKey(builder.Resolve(value));
			builder.Replace(factorNode.GetKey(), (Token2)factorNode.GetState(), (Token2)factorNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			factorNode.SetKey(builder.Transform(Inner, (Token2)factorNode.GetState(), Inner.GetToken(-1), ex));
		}
		return factorNode;
	}

	/// <summary>
	/// Relation operands separated by 35 or 37. Because either type is accepted, the operator is
	/// taken with the set-match steps rather than with Match.
	/// </summary>
	private MultiplicativeNode ParseMultiplicative()
	{
		MultiplicativeNode multiplicativeNode = new MultiplicativeNode();
		multiplicativeNode.SetState(Inner.GetToken(1));
		object value = null;
		Token2 token = null;
		RelationNode relationNode = null;
		RelationNode nextRelation = null;
		try
		{
			value = builder.CreateNode();
			PushFollow(LookaheadSet60);
			relationNode = ParseRelation();
			ParseState.top--;
			builder.Assign(value, relationNode.GetKey());
			while (true)
			{
				int alternative = 2;
				int lookahead = Inner.LookAhead(1);
				if (lookahead == 35 || lookahead == 37)
				{
					alternative = 1;
				}
				if (alternative != 1)
				{
					break;
				}
				token = Inner.GetToken(1);
				if (Inner.LookAhead(1) == 35 || Inner.LookAhead(1) == 37)
				{
					Inner.Reset();
					builder.Assign(value, builder.GetValue(token));
					ParseState.isDone = false;
				}
				else
				{
					throw new DiagnosticRecord((GrammarRule)null, Inner);
				}
				PushFollow(LookaheadSet62);
				nextRelation = ParseRelation();
				ParseState.top--;
				builder.Assign(value, nextRelation.GetKey());
			}
			multiplicativeNode.SetOwner(Inner.GetToken(-1));
			multiplicativeNode.SetKey(builder.Resolve(value));
			builder.Replace(multiplicativeNode.GetKey(), (Token2)multiplicativeNode.GetState(), (Token2)multiplicativeNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			multiplicativeNode.SetKey(builder.Transform(Inner, (Token2)multiplicativeNode.GetState(), Inner.GetToken(-1), ex));
		}
		return multiplicativeNode;
	}

	/// <summary>
	/// Operands separated by any of 14, 16, 17 or 21, taken with the set-match steps. The range 16
	/// to 17 does not include 15.
	/// </summary>
	private RelationNode ParseRelation()
	{
		RelationNode relationNode = new RelationNode();
		relationNode.SetState(Inner.GetToken(1));
		object value = null;
		int lookahead;
		Token2 token = null;
		RelationOperandNode operandNode = null;
		RelationOperandNode nextOperand = null;
		try
		{
			value = builder.CreateNode();
			PushFollow(LookaheadSet63);
			operandNode = ParseRelationOperand();
			ParseState.top--;
			builder.Assign(value, operandNode.GetKey());
			while (true)
			{
				int alternative = 2;
				lookahead = Inner.LookAhead(1);
				if (lookahead == 14 || (lookahead >= 16 && lookahead <= 17) || lookahead == 21)
				{
					alternative = 1;
				}
				if (alternative != 1)
				{
					break;
				}
				token = Inner.GetToken(1);
				if (Inner.LookAhead(1) == 14 || (Inner.LookAhead(1) >= 16 && Inner.LookAhead(1) <= 17) || Inner.LookAhead(1) == 21)
				{
					Inner.Reset();
					builder.Assign(value, builder.GetValue(token));
					ParseState.isDone = false;
				}
				else
				{
					throw new DiagnosticRecord((GrammarRule)null, Inner);
				}
				PushFollow(LookaheadSet65);
				nextOperand = ParseRelationOperand();
				ParseState.top--;
				builder.Assign(value, nextOperand.GetKey());
			}
			relationNode.SetOwner(Inner.GetToken(-1));
			relationNode.SetKey(builder.Resolve(value));
			builder.Replace(relationNode.GetKey(), (Token2)relationNode.GetState(), (Token2)relationNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			relationNode.SetKey(builder.Transform(Inner, (Token2)relationNode.GetState(), Inner.GetToken(-1), ex));
		}
		return relationNode;
	}

	/// <summary>
	/// Binary operands separated by 20 or 30.
	/// </summary>
	private RelationOperandNode ParseRelationOperand()
	{
		RelationOperandNode operandNode = new RelationOperandNode();
		operandNode.SetState(Inner.GetToken(1));
		object value = null;
		Token2 token = null;
		BinaryNode binaryNode = null;
		BinaryNode nextBinary = null;
		try
		{
			value = builder.CreateNode();
			// Prefix also accepts 20 as a leading token. A 20 after a complete Binary is read here
			// as an operator, and a 20 at the start of an operand is read by Prefix. In 18 20 20
			// 27, the first 20 is the operator and the second is a prefix on 27.
			PushFollow(LookaheadSet66);
			binaryNode = ParseBinary();
			ParseState.top--;
			builder.Assign(value, binaryNode.GetKey());
			while (true)
			{
				int alternative = 2;
				int lookahead = Inner.LookAhead(1);
				if (lookahead == 20 || lookahead == 30)
				{
					alternative = 1;
				}
				if (alternative != 1)
				{
					break;
				}
				token = Inner.GetToken(1);
				if (Inner.LookAhead(1) == 20 || Inner.LookAhead(1) == 30)
				{
					Inner.Reset();
					builder.Assign(value, builder.GetValue(token));
					ParseState.isDone = false;
				}
				else
				{
					throw new DiagnosticRecord((GrammarRule)null, Inner);
				}
				PushFollow(LookaheadSet68);
				nextBinary = ParseBinary();
				ParseState.top--;
				builder.Assign(value, nextBinary.GetKey());
			}
			operandNode.SetOwner(Inner.GetToken(-1));
			operandNode.SetKey(builder.Resolve(value));
			builder.Replace(operandNode.GetKey(), (Token2)operandNode.GetState(), (Token2)operandNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			operandNode.SetKey(builder.Transform(Inner, (Token2)operandNode.GetState(), Inner.GetToken(-1), ex));
		}
		return operandNode;
	}

	/// <summary>
	/// Binary is a Prefix with an optional operator tail, or a bare 28 with an optional tail.
	/// </summary>
	private BinaryNode ParseBinary()
	{
		int next;
		int lookahead;
		BinaryNode binaryNode = new BinaryNode();
		binaryNode.SetState(Inner.GetToken(1));
		object value = null;
		int alternative;
		Token2 operatorToken = null;
		PrefixNode prefixNode = null;
		BinaryNode nextBinary = null;
		try
		{
			alternative = 2;
			lookahead = Inner.LookAhead(1);
			// Any start token except 28 picks 1. With 28 the second token decides: a Sequence
			// start or 29 means 28 begins a Chain inside Prefix (1); a type in the second list
			// means 28 stands alone (2). Example: 28 39 18 picks 2, so 28 is matched, 39 is taken
			// as the operator, and 18 is parsed by a nested Binary.
			if (lookahead == 4 || (lookahead >= 6 && lookahead <= 7) || (lookahead >= 12 && lookahead <= 13) || (lookahead >= 18 && lookahead <= 20) || (lookahead >= 22 && lookahead <= 23) || (lookahead >= 26 && lookahead <= 27) || lookahead == 36 || lookahead == 42)
			{
				alternative = 1;
			}
			else if (lookahead == 28)
			{
				next = Inner.LookAhead(2);
				if ((next >= 6 && next <= 7) || (next >= 12 && next <= 13) || (next >= 22 && next <= 23) || next == 26 || next == 29 || next == 42)
				{
					alternative = 1;
				}
				else if (next == -1 || next == 10 || next == 14 || (next >= 16 && next <= 17) || (next >= 20 && next <= 21) || next == 30 || (next >= 32 && next <= 33) || next == 35 || (next >= 37 && next <= 41))
				{
					alternative = 2;
				}
				else
				{
					throw new LocatedError(string.Empty, 24, 2, Inner);
				}
			}
			else
			{
				throw new LocatedError(string.Empty, 24, 0, Inner);
			}
			switch (alternative)
			{
			case 1:
			{
				value = builder.CreateNode();
				PushFollow(LookaheadSet69);
				prefixNode = ParsePrefix();
				ParseState.top--;
				builder.Assign(value, prefixNode.GetKey());
				int optional = 2;
				int following = Inner.LookAhead(1);
				// Only alternative 1 accepts 22 as an operator; after a bare 28, only 39 or 40
				// continue. The right operand is a full Binary, so repeated operators nest to the
				// right, one call per operator.
				if (following == 22 || (following >= 39 && following <= 40))
				{
					optional = 1;
				}
				if (optional == 1)
				{
					operatorToken = Inner.GetToken(1);
					if (Inner.LookAhead(1) == 22 || (Inner.LookAhead(1) >= 39 && Inner.LookAhead(1) <= 40))
					{
						Inner.Reset();
						builder.Assign(value, builder.GetValue(operatorToken));
						ParseState.isDone = false;
					}
					else
					{
						throw new DiagnosticRecord((GrammarRule)null, Inner);
					}
					PushFollow(LookaheadSet71);
					nextBinary = ParseBinary();
					ParseState.top--;
					builder.Assign(value, nextBinary.GetKey());
				}
				break;
			}
			// Here 28 is matched on its own, with no Chain, so a following 29 never reaches this
			// branch.
			case 2:
			{
				value = builder.CreateNode();
				Token2 token = (Token2)Match(Inner, 28, LookaheadSet72);
				object item = builder.GetValue(token);
				builder.Assign(value, item);
				int optional = 2;
				int following = Inner.LookAhead(1);
				if (following >= 39 && following <= 40)
				{
					optional = 1;
				}
				if (optional == 1)
				{
					operatorToken = Inner.GetToken(1);
					if (Inner.LookAhead(1) >= 39 && Inner.LookAhead(1) <= 40)
					{
						Inner.Reset();
						builder.Assign(value, builder.GetValue(operatorToken));
						ParseState.isDone = false;
					}
					else
					{
						throw new DiagnosticRecord((GrammarRule)null, Inner);
					}
					PushFollow(LookaheadSet74);
					nextBinary = ParseBinary();
					ParseState.top--;
					builder.Assign(value, nextBinary.GetKey());
				}
				break;
			}
			}
			binaryNode.SetOwner(Inner.GetToken(-1));
			binaryNode.SetKey(builder.Resolve(value));
			builder.Replace(binaryNode.GetKey(), (Token2)binaryNode.GetState(), (Token2)binaryNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			binaryNode.SetKey(builder.Transform(Inner, (Token2)binaryNode.GetState(), Inner.GetToken(-1), ex));
		}
		return binaryNode;
	}

	/// <summary>
	/// Prefix is any number of 20 tokens followed by one Chain.
	/// </summary>
	private PrefixNode ParsePrefix()
	{
		PrefixNode prefixNode = new PrefixNode();
		prefixNode.SetState(Inner.GetToken(1));
		object value = null;
		Token2 token = null;
		ChainNode chainNode = null;
		object item = null;
		try
		{
			value = builder.CreateNode();
			// Each leading 20 is matched by Match and assigned in order. With no 20, the loop
			// exits at once and only the Chain is read.
			while (true)
			{
				int alternative = 2;
				if (Inner.LookAhead(1) == 20)
				{
					alternative = 1;
				}
				if (alternative != 1)
				{
					break;
				}
				token = (Token2)Match(Inner, 20, LookaheadSet75);
				item = builder.GetValue(token);
				builder.Assign(value, item);
			}
			PushFollow(LookaheadSet76);
			chainNode = ParseChain();
			ParseState.top--;
			builder.Assign(value, chainNode.GetKey());
			prefixNode.SetOwner(Inner.GetToken(-1));
			prefixNode.SetKey(builder.Resolve(value));
			builder.Replace(prefixNode.GetKey(), (Token2)prefixNode.GetState(), (Token2)prefixNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			prefixNode.SetKey(builder.Transform(Inner, (Token2)prefixNode.GetState(), Inner.GetToken(-1), ex));
		}
		return prefixNode;
	}

	/// <summary>
	/// Simple is an Identifier, optionally followed by 9 and a second Identifier.
	/// </summary>
	private SimpleNode ParseSimple()
	{
		SimpleNode simpleNode = new SimpleNode();
		simpleNode.SetState(Inner.GetToken(1));
		object value = null;
		Token2 token = null;
		IdentifierNode identifierNode = null;
		IdentifierNode nextIdentifier = null;
		object item = null;
		try
		{
			value = builder.CreateNode();
			// Only one 9 is taken, so in 7 9 23 9 7 the second 9 is left to the caller.
			PushFollow(LookaheadSet77);
			identifierNode = ParseIdentifier();
			ParseState.top--;
			builder.Assign(value, identifierNode.GetKey());
			int alternative = 2;
			if (Inner.LookAhead(1) == 9)
			{
				alternative = 1;
			}
			if (alternative == 1)
			{
				token = (Token2)Match(Inner, 9, LookaheadSet78);
				item = builder.GetValue(token);
				builder.Assign(value, item);
				PushFollow(LookaheadSet79);
				nextIdentifier = ParseIdentifier();
				ParseState.top--;
				builder.Assign(value, nextIdentifier.GetKey());
			}
			simpleNode.SetOwner(Inner.GetToken(-1));
			simpleNode.SetKey(builder.Resolve(value));
			builder.Replace(simpleNode.GetKey(), (Token2)simpleNode.GetState(), (Token2)simpleNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			simpleNode.SetKey(builder.Transform(Inner, (Token2)simpleNode.GetState(), Inner.GetToken(-1), ex));
		}
		return simpleNode;
	}

	/// <summary>
	/// Adds a node level over Simple; ParseGroup calls it for the name before 19.
	/// </summary>
	private WrappedNode ParseWrapped()
	{
		WrappedNode wrappedNode = new WrappedNode();
		wrappedNode.SetState(Inner.GetToken(1));
		object value = null;
		SimpleNode simpleNode = null;
		try
		{
			value = builder.CreateNode();
			PushFollow(LookaheadSet80);
			simpleNode = ParseSimple();
			ParseState.top--;
			builder.Assign(value, simpleNode.GetKey());
			wrappedNode.SetOwner(Inner.GetToken(-1));
			wrappedNode.SetKey(builder.Resolve(value));
			builder.Replace(wrappedNode.GetKey(), (Token2)wrappedNode.GetState(), (Token2)wrappedNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			wrappedNode.SetKey(builder.Transform(Inner, (Token2)wrappedNode.GetState(), Inner.GetToken(-1), ex));
		}
		return wrappedNode;
	}

	/// <summary>
	/// Keyed is 36 followed by a Simple name.
	/// </summary>
	private KeyedNode ParseKeyed()
	{
		KeyedNode keyedNode = new KeyedNode();
		keyedNode.SetState(Inner.GetToken(1));
		object value = null;
		Token2 token = null;
		SimpleNode simpleNode = null;
		object item = null;
		try
		{
			value = builder.CreateNode();
			// ParsePrimary, the only caller, calls this rule only when 36 is next.
			token = (Token2)Match(Inner, 36, LookaheadSet81);
			item = builder.GetValue(token);
			builder.Assign(value, item);
			PushFollow(LookaheadSet82);
			simpleNode = ParseSimple();
			ParseState.top--;
			builder.Assign(value, simpleNode.GetKey());
			keyedNode.SetOwner(Inner.GetToken(-1));
			keyedNode.SetKey(builder.Resolve(value));
			builder.Replace(keyedNode.GetKey(), (Token2)keyedNode.GetState(), (Token2)keyedNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			keyedNode.SetKey(builder.Transform(Inner, (Token2)keyedNode.GetState(), Inner.GetToken(-1), ex));
		}
		return keyedNode;
	}

	/// <summary>
	/// Declaration is a lone 22, a name followed by 9 and 22, or a Simple name.
	/// </summary>
	private DeclarationNode ParseDeclaration()
	{
		int next;
		DeclarationNode declarationNode = new DeclarationNode();
		declarationNode.SetState(Inner.GetToken(1));
		object value = null;
		int alternative;
		int lookahead;
		int third;
		IdentifierNode identifierNode = null;
		SimpleNode simpleNode = null;
		try
		{
			alternative = 3;
			lookahead = Inner.LookAhead(1);
			// Examples: 22 picks 1; 23 9 22 picks 2; 23 9 7 picks 3, and Simple reads all three
			// tokens; 7 followed by a listed type picks 3, and Simple reads just 7. The initial 3
			// is always overwritten or an error is thrown.
			if (lookahead == 22)
			{
				alternative = 1;
			}
			else if (lookahead == 7 || lookahead == 23)
			{
				next = Inner.LookAhead(2);
				if (next == 9)
				{
					// Forms 2 and 3 both begin with a name and 9, so only the third token tells
					// them apart.
					third = Inner.LookAhead(3);
					if (third == 22)
					{
						alternative = 2;
					}
					else if (third == 7 || third == 23)
					{
						alternative = 3;
					}
					else
					{
						throw new LocatedError(string.Empty, 27, 3, Inner);
					}
				}
				else if (next == -1 || next == 4 || next == 10 || (next >= 14 && next <= 17) || (next >= 20 && next <= 22) || (next >= 28 && next <= 30) || (next >= 32 && next <= 33) || next == 35 || (next >= 37 && next <= 41))
				{
					alternative = 3;
				}
				else
				{
					throw new LocatedError(string.Empty, 27, 2, Inner);
				}
			}
			else
			{
				throw new LocatedError(string.Empty, 27, 0, Inner);
			}
			switch (alternative)
			{
			case 1:
			{
				value = builder.CreateNode();
				Token2 token = (Token2)Match(Inner, 22, LookaheadSet83);
				object item = builder.GetValue(token);
				builder.Assign(value, item);
				break;
			}
			case 2:
			{
				// Form 2 reads the name with Identifier and not Simple, so the following 9 is
				// matched here rather than inside Simple.
				value = builder.CreateNode();
				PushFollow(LookaheadSet84);
				identifierNode = ParseIdentifier();
				ParseState.top--;
				builder.Assign(value, identifierNode.GetKey());
				Token2 firstToken = (Token2)Match(Inner, 9, LookaheadSet85);
				object firstItem = builder.GetValue(firstToken);
				builder.Assign(value, firstItem);
				Token2 secondToken = (Token2)Match(Inner, 22, LookaheadSet86);
				object secondItem = builder.GetValue(secondToken);
				builder.Assign(value, secondItem);
				break;
			}
			case 3:
				value = builder.CreateNode();
				PushFollow(LookaheadSet87);
				simpleNode = ParseSimple();
				ParseState.top--;
				builder.Assign(value, simpleNode.GetKey());
				break;
			}
			declarationNode.SetOwner(Inner.GetToken(-1));
			declarationNode.SetKey(builder.Resolve(value));
			builder.Replace(declarationNode.GetKey(), (Token2)declarationNode.GetState(), (Token2)declarationNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			declarationNode.SetKey(builder.Transform(Inner, (Token2)declarationNode.GetState(), Inner.GetToken(-1), ex));
		}
		return declarationNode;
	}

	/// <summary>
	/// Identifier is a single token of type 7 or 23.
	/// </summary>
	private IdentifierNode ParseIdentifier()
	{
		IdentifierNode identifierNode = new IdentifierNode();
		identifierNode.SetState(Inner.GetToken(1));
		object value = null;
		Token2 token = null;
		try
		{
			value = builder.CreateNode();
			// Taken by the set-match steps. Every name in the grammar passes through here, through
			// Simple or Declaration.
			token = Inner.GetToken(1);
			if (Inner.LookAhead(1) == 7 || Inner.LookAhead(1) == 23)
			{
				Inner.Reset();
				builder.Assign(value, builder.GetValue(token));
				ParseState.isDone = false;
			}
			else
			{
				throw new DiagnosticRecord((GrammarRule)null, Inner);
			}
			identifierNode.SetOwner(Inner.GetToken(-1));
			identifierNode.SetKey(builder.Resolve(value));
			builder.Replace(identifierNode.GetKey(), (Token2)identifierNode.GetState(), (Token2)identifierNode.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			identifierNode.SetKey(builder.Transform(Inner, (Token2)identifierNode.GetState(), Inner.GetToken(-1), ex));
		}
		return identifierNode;
	}

	/// <summary>
	/// Does nothing. The constructor still calls it, after the base constructor has run.
	/// </summary>
	private void Initialize()
	{
	}

	/// <summary>
	/// Result holder for ParseWrapped, read by ParseGroup. Like every nested node class below, it
	/// adds one key field. SetKey receives either builder.Resolve's result or builder.Transform's,
	/// and GetKey passes it up to the parent's Assign. SetState and SetOwner, used by every rule
	/// for the span, come from ItemPair.
	/// </summary>
	private sealed class WrappedNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParseDeclaration; its key is assigned by ParseBlock.
	/// </summary>
	private sealed class DeclarationNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParseBinary, read by RelationOperand and by Binary itself for a right
	/// operand.
	/// </summary>
	private sealed class BinaryNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParseMultiplicative; ParseFactor assigns its key.
	/// </summary>
	private sealed class MultiplicativeNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParseKeyed; ParsePrimary assigns its key.
	/// </summary>
	private sealed class KeyedNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for the top rule; Parse casts its key to WrapperNode2.
	/// </summary>
	private sealed class ProgramNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParseIdentifier, read by ParseSimple and ParseDeclaration.
	/// </summary>
	private sealed class IdentifierNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParseTerm. Its key may come from an empty value when no 6 was taken.
	/// </summary>
	private sealed class TermNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParseArgument, read by Expression, Call and Statement.
	/// </summary>
	private sealed class ArgumentNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParseExpression; ParseStatement assigns its key.
	/// </summary>
	private sealed class ExpressionNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParseFactor; ParseList assigns its key.
	/// </summary>
	private sealed class FactorNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParseChain, read by Prefix and by Chain for its nested link.
	/// </summary>
	private sealed class ChainNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParseSequence; ParseArgument assigns its key.
	/// </summary>
	private sealed class SequenceNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParsePrimary; ParseAlternatives assigns its key.
	/// </summary>
	private sealed class PrimaryNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParseRelationOperand; ParseRelation assigns its key.
	/// </summary>
	private sealed class RelationOperandNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParsePrefix; ParseBinary assigns its key.
	/// </summary>
	private sealed class PrefixNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParseClause, read by Sequence and Alternatives.
	/// </summary>
	private sealed class ClauseNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParseBlock; ParseSequence assigns its key.
	/// </summary>
	private sealed class BlockNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParseCall; ParseExpression assigns its key.
	/// </summary>
	private sealed class CallNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParseList; ParseUnit assigns its key.
	/// </summary>
	private sealed class ListNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParseAlternatives; ParseStatement assigns its key.
	/// </summary>
	private sealed class AlternativesNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParseUnit, read by Program, Clause, Primary and Group.
	/// </summary>
	private sealed class UnitNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParseRelation; ParseMultiplicative assigns its key.
	/// </summary>
	private sealed class RelationNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParseSimple, read by Wrapped, Keyed and Declaration.
	/// </summary>
	private sealed class SimpleNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParseSuffix; ParseSequence assigns its key.
	/// </summary>
	private sealed class SuffixNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParseStatement; ParseChain assigns its key.
	/// </summary>
	private sealed class StatementNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}

	/// <summary>
	/// Result holder for ParseGroup; ParsePrimary assigns its key.
	/// </summary>
	private sealed class GroupNode : ItemPair
	{
		private object key;

		internal override object GetKey()
		{
			return key;
		}

		internal override void SetKey(object value)
		{
			key = value;
		}
	}
}
