/*
 * Parses small grammar rules by recursive descent over the token stream Inner, building tree nodes
 * through fomh. Leaf rules accept one token whose type falls in a fixed pair, or one of two types.
 * Composite rules parse a leaf, skip any run of type 62 tokens, then parse a trailing sub-rule,
 * and give a root holding both results in that order. Each composite rule brackets every sub-rule
 * call with PushFollow and a ParseState.StackDepth decrement. On a ScriptException2 most rules
 * report, recover and return an error node, so a result is always returned.
 */
using System;

internal sealed partial class GrammarParser2 : OperatorWrapper
{
	/// <summary>
	/// Accepts a single token of type 19 or 20 and returns a node built from that token's value,
	/// spanning exactly that token.
	/// </summary>
	private GrammarParser2.ArgumentListNode ParseBoundedExpression()
	{
		GrammarParser2.ArgumentListNode result = new GrammarParser2.ArgumentListNode();
		// The start token is recorded before anything is taken, so it serves both as the node's
		// first token and as the start of the error node built in the catch.
		result.SetState(Inner.LookToken(1));
		object root = null;
		Token2 token = null;
		try
		{
			root = fomh.CreateEmpty();
			token = Inner.LookToken(1);
			// Both bounds are inclusive: type 19 or 20 passes, while 18 or 21 goes to the throw
			// branch.
			if (Inner.LookAhead(1) >= 19 && Inner.LookAhead(1) <= 20)
			{
				Inner.Reset();
				fomh.Assign(root, fomh.GetValue(token));
				// Clears the error-recovery flag once a token has been taken successfully.
				ParseState.ErrorRecovery = false;
			}
			else
			{
				// Nothing is taken from Inner on this path, so the offending token is still next
				// when the catch runs Recover.
				throw new DiagnosticRecord(null, Inner);
			}
			// After the token is taken, LookToken(-1) is the last token consumed, which becomes
			// the node's end token.
			result.SetOwner(Inner.LookToken(-1));
			result.SetKey(fomh.Resolve(root));
			// Records the start and end tokens against the resolved node, so the node covers the
			// whole stretch this rule consumed.
			fomh.Replace(result.GetKey(), (Token2) result.GetState(), (Token2) result.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			// Recovery uses the follow sets the callers pushed. The error node then spans from the
			// recorded start token to whatever was consumed last, so the caller still receives a
			// keyed result.
			Recover(Inner, ex);
			result.SetKey(fomh.Transform(Inner, (Token2) result.GetState(), Inner.LookToken(-1), ex));
		}
		return result;
	}

	
	/// <summary>
	/// Parses ParseBoundedItem, then zero or more type 62 tokens, then ParseSeparatedSequence. It
	/// returns a root whose children are those two sub-results, in that order.
	/// </summary>
	private GrammarParser2.ObjectSlot38 ParseDelimitedList()
	{
		GrammarParser2.ObjectSlot38 result = new GrammarParser2.ObjectSlot38();
		result.SetState(Inner.LookToken(1));
		object root = null;
		Token2 token = null;
		GrammarParser2.ObjectSlot1 first = null;
		GrammarParser2.ObjectSlot42 rest = null;
		Evaluator5 firstStream,restStream;
		int alt;
		ListCollector tokenCollector = new ListCollector(fomh, StringDecoder2.GetString(1580397751));
		firstStream = new Evaluator5(fomh, StringDecoder2.GetString(1580398278));
		restStream = new Evaluator5(fomh, StringDecoder2.GetString(1580398113));
		try
		{
			// PushFollow before each sub-rule and the StackDepth decrement after it must stay
			// paired. An extra or missing decrement would leave the follow stack out of step for
			// every later rule.
			PushFollow(fowc);
			// ParseBoundedItem catches its own ScriptException2, so on bad input it returns an
			// error node and this rule continues to the separator loop.
			first = ParseBoundedItem();
			ParseState.StackDepth--;
			firstStream.Add(first.GetKey());
			// Consumes every consecutive type 62 token. For example, 60 62 62 x takes both 62s and
			// leaves x for ParseSeparatedSequence. With no 62 the loop exits at once.
			while (true)
			{
				alt = 2;
				if (Inner.LookAhead(1) == 62)
				{
					alt = 1;
				}
				if (alt != 1)
				{
					break;
				}
				token = (Token2) MatchToken(Inner, 62, fowd);
				// Matched type 62 tokens go only into tokenCollector; the root built below
				// receives just the two sub-rule results.
				tokenCollector.Add(token);
			}
			PushFollow(fowe);
			rest = ParseSeparatedSequence();
			ParseState.StackDepth--;
			restStream.Add(rest.GetKey());
			result.SetKey(root);
			new Evaluator5(fomh, StringDecoder2.GetString(1580397733), result != null?result.GetKey():null);
			// A fresh root is created here. Each stream was given exactly one element above, so
			// each Next call attaches that single sub-result.
			root = fomh.CreateEmpty();
			fomh.Assign(root, firstStream.Next());
			fomh.Assign(root, restStream.Next());
			result.SetKey(root);
			result.SetKey(root);
			result.SetOwner(Inner.LookToken(-1));
			// The resolved root replaces the unresolved one as the result's key before the token
			// range is attached.
			result.SetKey(fomh.Resolve(root));
			fomh.Replace(result.GetKey(), (Token2) result.GetState(), (Token2) result.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			result.SetKey(fomh.Transform(Inner, (Token2) result.GetState(), Inner.LookToken(-1), ex));
		}
		return result;
	}

	
	/// <summary>
	/// Accepts a single token of type 60 or 61, both inclusive, and wraps its value as a node over
	/// that one token. Any other type throws without taking input.
	/// </summary>
	private GrammarParser2.ObjectSlot1 ParseBoundedItem()
	{
		GrammarParser2.ObjectSlot1 result = new GrammarParser2.ObjectSlot1();
		result.SetState(Inner.LookToken(1));
		object root = null;
		Token2 token = null;
		try
		{
			root = fomh.CreateEmpty();
			token = Inner.LookToken(1);
			if (Inner.LookAhead(1) >= 60 && Inner.LookAhead(1) <= 61)
			{
				Inner.Reset();
				fomh.Assign(root, fomh.GetValue(token));
				ParseState.ErrorRecovery = false;
			}
			else
			{
				throw new DiagnosticRecord(null, Inner);
			}
			result.SetOwner(Inner.LookToken(-1));
			result.SetKey(fomh.Resolve(root));
			fomh.Replace(result.GetKey(), (Token2) result.GetState(), (Token2) result.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			result.SetKey(fomh.Transform(Inner, (Token2) result.GetState(), Inner.LookToken(-1), ex));
		}
		return result;
	}

	
	/// <summary>
	/// Parses ParseBoundedNumber, then any run of type 62 tokens, then ParseList. The root holds
	/// the number result first and the list result second.
	/// </summary>
	private GrammarParser2.ObjectSlot8 ParseGroupedList()
	{
		GrammarParser2.ObjectSlot8 result = new GrammarParser2.ObjectSlot8();
		result.SetState(Inner.LookToken(1));
		object root = null;
		Token2 token = null;
		GrammarParser2.ObjectSlot37 first = null;
		GrammarParser2.ListNode rest = null;
		Evaluator5 firstStream,restStream;
		int alt;
		ListCollector tokenCollector = new ListCollector(fomh, StringDecoder2.GetString(1580397751));
		firstStream = new Evaluator5(fomh, StringDecoder2.GetString(1580398305));
		restStream = new Evaluator5(fomh, StringDecoder2.GetString(1580398235));
		try
		{
			PushFollow(fowg);
			first = ParseBoundedNumber();
			ParseState.StackDepth--;
			firstStream.Add(first.GetKey());
			while (true)
			{
				alt = 2;
				if (Inner.LookAhead(1) == 62)
				{
					alt = 1;
				}
				if (alt != 1)
				{
					break;
				}
				// Each 62 is taken with MatchToken against fowh, the set used if the match fails.
				token = (Token2) MatchToken(Inner, 62, fowh);
				tokenCollector.Add(token);
			}
			PushFollow(fowi);
			// ParseList is called with fowi pushed, so recovery inside it can stop at tokens that
			// may follow this rule.
			rest = ParseList();
			ParseState.StackDepth--;
			restStream.Add(rest.GetKey());
			result.SetKey(root);
			new Evaluator5(fomh, StringDecoder2.GetString(1580397733), result != null?result.GetKey():null);
			root = fomh.CreateEmpty();
			fomh.Assign(root, firstStream.Next());
			fomh.Assign(root, restStream.Next());
			result.SetKey(root);
			result.SetKey(root);
			result.SetOwner(Inner.LookToken(-1));
			result.SetKey(fomh.Resolve(root));
			fomh.Replace(result.GetKey(), (Token2) result.GetState(), (Token2) result.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			result.SetKey(fomh.Transform(Inner, (Token2) result.GetState(), Inner.LookToken(-1), ex));
		}
		return result;
	}

	
	/// <summary>
	/// Accepts one token of type 43 or 44 and returns a node over it. For example, 45 or 42 raises
	/// DiagnosticRecord and goes to the catch.
	/// </summary>
	private GrammarParser2.ObjectSlot37 ParseBoundedNumber()
	{
		GrammarParser2.ObjectSlot37 result = new GrammarParser2.ObjectSlot37();
		result.SetState(Inner.LookToken(1));
		object root = null;
		Token2 token = null;
		try
		{
			root = fomh.CreateEmpty();
			token = Inner.LookToken(1);
			if (Inner.LookAhead(1) >= 43 && Inner.LookAhead(1) <= 44)
			{
				Inner.Reset();
				fomh.Assign(root, fomh.GetValue(token));
				ParseState.ErrorRecovery = false;
			}
			else
			{
				throw new DiagnosticRecord(null, Inner);
			}
			result.SetOwner(Inner.LookToken(-1));
			result.SetKey(fomh.Resolve(root));
			fomh.Replace(result.GetKey(), (Token2) result.GetState(), (Token2) result.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			result.SetKey(fomh.Transform(Inner, (Token2) result.GetState(), Inner.LookToken(-1), ex));
		}
		return result;
	}

	
	/// <summary>
	/// Parses ParseBoundedTerm, then any run of type 62 tokens, then ParseKeyedList. It combines
	/// the two results under one root, term first.
	/// </summary>
	private GrammarParser2.BinaryNode ParseOptionalGroup()
	{
		GrammarParser2.BinaryNode result = new GrammarParser2.BinaryNode();
		result.SetState(Inner.LookToken(1));
		object root = null;
		Token2 token = null;
		GrammarParser2.ObjectSlot2 first = null;
		GrammarParser2.KeyedNode rest = null;
		Evaluator5 firstStream,restStream;
		int alt;
		ListCollector tokenCollector = new ListCollector(fomh, StringDecoder2.GetString(1580397751));
		firstStream = new Evaluator5(fomh, StringDecoder2.GetString(1580396876));
		restStream = new Evaluator5(fomh, StringDecoder2.GetString(1580398144));
		try
		{
			PushFollow(fowk);
			first = ParseBoundedTerm();
			ParseState.StackDepth--;
			firstStream.Add(first.GetKey());
			while (true)
			{
				alt = 2;
				if (Inner.LookAhead(1) == 62)
				{
					alt = 1;
				}
				if (alt != 1)
				{
					break;
				}
				token = (Token2) MatchToken(Inner, 62, fowl);
				tokenCollector.Add(token);
			}
			PushFollow(fowm);
			// ParseKeyedList runs under the fowm follow set pushed just above; the decrement
			// afterward removes it before the tree is built.
			rest = ParseKeyedList();
			ParseState.StackDepth--;
			restStream.Add(rest.GetKey());
			result.SetKey(root);
			new Evaluator5(fomh, StringDecoder2.GetString(1580397733), result != null?result.GetKey():null);
			root = fomh.CreateEmpty();
			fomh.Assign(root, firstStream.Next());
			fomh.Assign(root, restStream.Next());
			result.SetKey(root);
			result.SetKey(root);
			result.SetOwner(Inner.LookToken(-1));
			result.SetKey(fomh.Resolve(root));
			fomh.Replace(result.GetKey(), (Token2) result.GetState(), (Token2) result.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			result.SetKey(fomh.Transform(Inner, (Token2) result.GetState(), Inner.LookToken(-1), ex));
		}
		return result;
	}

	
	/// <summary>
	/// Accepts one token of type 56 or 57, inclusive, and returns a node built from that token's
	/// value.
	/// </summary>
	private GrammarParser2.ObjectSlot2 ParseBoundedTerm()
	{
		GrammarParser2.ObjectSlot2 result = new GrammarParser2.ObjectSlot2();
		result.SetState(Inner.LookToken(1));
		object root = null;
		Token2 token = null;
		try
		{
			root = fomh.CreateEmpty();
			token = Inner.LookToken(1);
			if (Inner.LookAhead(1) >= 56 && Inner.LookAhead(1) <= 57)
			{
				Inner.Reset();
				fomh.Assign(root, fomh.GetValue(token));
				ParseState.ErrorRecovery = false;
			}
			else
			{
				throw new DiagnosticRecord(null, Inner);
			}
			result.SetOwner(Inner.LookToken(-1));
			result.SetKey(fomh.Resolve(root));
			fomh.Replace(result.GetKey(), (Token2) result.GetState(), (Token2) result.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			result.SetKey(fomh.Transform(Inner, (Token2) result.GetState(), Inner.LookToken(-1), ex));
		}
		return result;
	}

	
	/// <summary>
	/// Parses ParseShortBound, then any run of type 62 tokens, then ParseNameList. The root
	/// receives both results in that order.
	/// </summary>
	private GrammarParser2.MemberAccessNode ParseGroupedOperands()
	{
		GrammarParser2.MemberAccessNode result = new GrammarParser2.MemberAccessNode();
		result.SetState(Inner.LookToken(1));
		object root = null;
		Token2 token = null;
		GrammarParser2.ObjectSlot16 first = null;
		GrammarParser2.NameListNode rest = null;
		Evaluator5 firstStream,restStream;
		int alt;
		ListCollector tokenCollector = new ListCollector(fomh, StringDecoder2.GetString(1580397751));
		firstStream = new Evaluator5(fomh, StringDecoder2.GetString(1580396927));
		restStream = new Evaluator5(fomh, StringDecoder2.GetString(1580396806));
		try
		{
			PushFollow(fowo);
			first = ParseShortBound();
			ParseState.StackDepth--;
			firstStream.Add(first.GetKey());
			while (true)
			{
				alt = 2;
				if (Inner.LookAhead(1) == 62)
				{
					alt = 1;
				}
				if (alt != 1)
				{
					break;
				}
				token = (Token2) MatchToken(Inner, 62, fowp);
				tokenCollector.Add(token);
			}
			PushFollow(fowq);
			// The name list starts after the last 62 taken; if none was present it starts right
			// after the bound token.
			rest = ParseNameList();
			ParseState.StackDepth--;
			restStream.Add(rest.GetKey());
			result.SetKey(root);
			new Evaluator5(fomh, StringDecoder2.GetString(1580397733), result != null?result.GetKey():null);
			root = fomh.CreateEmpty();
			fomh.Assign(root, firstStream.Next());
			fomh.Assign(root, restStream.Next());
			result.SetKey(root);
			result.SetKey(root);
			result.SetOwner(Inner.LookToken(-1));
			result.SetKey(fomh.Resolve(root));
			fomh.Replace(result.GetKey(), (Token2) result.GetState(), (Token2) result.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			result.SetKey(fomh.Transform(Inner, (Token2) result.GetState(), Inner.LookToken(-1), ex));
		}
		return result;
	}

	
	/// <summary>
	/// Accepts one token of type 7 or 8 and returns a node spanning just that token; other types
	/// raise DiagnosticRecord.
	/// </summary>
	private GrammarParser2.ObjectSlot16 ParseShortBound()
	{
		GrammarParser2.ObjectSlot16 result = new GrammarParser2.ObjectSlot16();
		result.SetState(Inner.LookToken(1));
		object root = null;
		Token2 token = null;
		try
		{
			root = fomh.CreateEmpty();
			token = Inner.LookToken(1);
			if (Inner.LookAhead(1) >= 7 && Inner.LookAhead(1) <= 8)
			{
				Inner.Reset();
				fomh.Assign(root, fomh.GetValue(token));
				ParseState.ErrorRecovery = false;
			}
			else
			{
				throw new DiagnosticRecord(null, Inner);
			}
			result.SetOwner(Inner.LookToken(-1));
			result.SetKey(fomh.Resolve(root));
			fomh.Replace(result.GetKey(), (Token2) result.GetState(), (Token2) result.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			result.SetKey(fomh.Transform(Inner, (Token2) result.GetState(), Inner.LookToken(-1), ex));
		}
		return result;
	}

	
	/// <summary>
	/// Parses ParseDigitChoice, then any run of type 62 tokens, then ParseList under AltCloseSet,
	/// and joins both results under a root.
	/// </summary>
	private GrammarParser2.ArrayNode ParseAlternateGroup()
	{
		GrammarParser2.ArrayNode result = new GrammarParser2.ArrayNode();
		result.SetState(Inner.LookToken(1));
		object root = null;
		Token2 token = null;
		GrammarParser2.ObjectSlot43 first = null;
		GrammarParser2.ListNode rest = null;
		Evaluator5 firstStream,restStream;
		int alt;
		ListCollector tokenCollector = new ListCollector(fomh, StringDecoder2.GetString(1580397751));
		firstStream = new Evaluator5(fomh, StringDecoder2.GetString(1580396858));
		restStream = new Evaluator5(fomh, StringDecoder2.GetString(1580398235));
		try
		{
			PushFollow(fows);
			first = ParseDigitChoice();
			ParseState.StackDepth--;
			firstStream.Add(first.GetKey());
			while (true)
			{
				alt = 2;
				if (Inner.LookAhead(1) == 62)
				{
					alt = 1;
				}
				if (alt != 1)
				{
					break;
				}
				token = (Token2) MatchToken(Inner, 62, fowt);
				tokenCollector.Add(token);
			}
			PushFollow(AltCloseSet);
			rest = ParseList();
			ParseState.StackDepth--;
			restStream.Add(rest.GetKey());
			result.SetKey(root);
			new Evaluator5(fomh, StringDecoder2.GetString(1580397733), result != null?result.GetKey():null);
			root = fomh.CreateEmpty();
			fomh.Assign(root, firstStream.Next());
			fomh.Assign(root, restStream.Next());
			result.SetKey(root);
			result.SetKey(root);
			result.SetOwner(Inner.LookToken(-1));
			result.SetKey(fomh.Resolve(root));
			fomh.Replace(result.GetKey(), (Token2) result.GetState(), (Token2) result.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			result.SetKey(fomh.Transform(Inner, (Token2) result.GetState(), Inner.LookToken(-1), ex));
		}
		return result;
	}

	
	/// <summary>
	/// Chooses between two single-token alternatives by the next token's type: 48 takes the first
	/// branch and 49 the second. Each branch builds its node from a named value rather than from
	/// the token itself.
	/// </summary>
	private GrammarParser2.ObjectSlot43 ParseDigitChoice()
	{
		GrammarParser2.ObjectSlot43 result = new GrammarParser2.ObjectSlot43();
		result.SetState(Inner.LookToken(1));
		object root = null;
		int alt;
		Token2 firstToken = null;
		Token2 secondToken = null;
		int lookahead;
		ListCollector firstCollector = new ListCollector(fomh, StringDecoder2.GetString(1580397018));
		ListCollector secondCollector = new ListCollector(fomh, StringDecoder2.GetString(1580397030));
		try
		{
			alt = 2;
			// One token of lookahead decides the branch. The initial alt value of 2 is overwritten
			// in both accepted cases.
			lookahead = Inner.LookAhead(1);
			if (lookahead == 48)
			{
				alt = 1;
			}
			else if (lookahead == 49)
			{
				alt = 2;
			}
			else
			{
				// A token that is neither 48 nor 49 raises LocatedError before anything is taken.
				throw new LocatedError(string.Empty, 56, 0, Inner);
			}
			switch (alt)
			{
				case 1: 
				{
					firstToken = (Token2) MatchToken(Inner, 48, fowv);
					firstCollector.Add(firstToken);
					result.SetKey(root);
					new Evaluator5(fomh, StringDecoder2.GetString(1580397733), result != null?result.GetKey():null);
					root = fomh.CreateEmpty();
					// The root gets a value looked up by GetValueByName with kind 55, not the
					// matched token's value; the token itself is kept only in firstCollector.
					fomh.Assign(root, fomh.GetValueByName(55, StringDecoder2.GetString(1580394693)));
					result.SetKey(root);
					result.SetKey(root);
					break;
				}
				
				case 2: 
				{
					secondToken = (Token2) MatchToken(Inner, 49, foww);
					secondCollector.Add(secondToken);
					result.SetKey(root);
					new Evaluator5(fomh, StringDecoder2.GetString(1580397733), result != null?result.GetKey():null);
					root = fomh.CreateEmpty();
					// Mirrors the first branch for token 49, taking its value from GetValueByName
					// with kind 54.
					fomh.Assign(root, fomh.GetValueByName(54, StringDecoder2.GetString(1580394530)));
					result.SetKey(root);
					result.SetKey(root);
					break;
				}
				
			}
			// Both branches end here, so the token range always runs from the recorded start token
			// to the single token just matched.
			result.SetOwner(Inner.LookToken(-1));
			result.SetKey(fomh.Resolve(root));
			fomh.Replace(result.GetKey(), (Token2) result.GetState(), (Token2) result.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			result.SetKey(fomh.Transform(Inner, (Token2) result.GetState(), Inner.LookToken(-1), ex));
		}
		return result;
	}

	
	/// <summary>
	/// Parses ParseBoundedToken, then any run of type 62 tokens, then ParseOptionList, and returns
	/// a root holding both results, token first.
	/// </summary>
	private GrammarParser2.ConditionNode ParseGroupedSequence()
	{
		GrammarParser2.ConditionNode result = new GrammarParser2.ConditionNode();
		result.SetState(Inner.LookToken(1));
		object root = null;
		Token2 token = null;
		GrammarParser2.ObjectSlot41 first = null;
		GrammarParser2.ObjectSlot15 rest = null;
		Evaluator5 firstStream,restStream;
		int alt;
		ListCollector tokenCollector = new ListCollector(fomh, StringDecoder2.GetString(1580397751));
		firstStream = new Evaluator5(fomh, StringDecoder2.GetString(1580397042));
		restStream = new Evaluator5(fomh, StringDecoder2.GetString(1580396946));
		try
		{
			PushFollow(fowx);
			first = ParseBoundedToken();
			ParseState.StackDepth--;
			firstStream.Add(first.GetKey());
			while (true)
			{
				alt = 2;
				if (Inner.LookAhead(1) == 62)
				{
					alt = 1;
				}
				if (alt != 1)
				{
					break;
				}
				token = (Token2) MatchToken(Inner, 62, fowy);
				tokenCollector.Add(token);
			}
			PushFollow(fowz);
			rest = ParseOptionList();
			ParseState.StackDepth--;
			restStream.Add(rest.GetKey());
			result.SetKey(root);
			new Evaluator5(fomh, StringDecoder2.GetString(1580397733), result != null?result.GetKey():null);
			root = fomh.CreateEmpty();
			fomh.Assign(root, firstStream.Next());
			fomh.Assign(root, restStream.Next());
			result.SetKey(root);
			result.SetKey(root);
			result.SetOwner(Inner.LookToken(-1));
			result.SetKey(fomh.Resolve(root));
			fomh.Replace(result.GetKey(), (Token2) result.GetState(), (Token2) result.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			result.SetKey(fomh.Transform(Inner, (Token2) result.GetState(), Inner.LookToken(-1), ex));
		}
		return result;
	}

	
	/// <summary>
	/// Accepts one token of type 11 or 12 and returns a node spanning it; any other type raises
	/// DiagnosticRecord without taking input.
	/// </summary>
	private GrammarParser2.ObjectSlot41 ParseBoundedToken()
	{
		GrammarParser2.ObjectSlot41 result = new GrammarParser2.ObjectSlot41();
		result.SetState(Inner.LookToken(1));
		object root = null;
		Token2 token = null;
		try
		{
			root = fomh.CreateEmpty();
			token = Inner.LookToken(1);
			if (Inner.LookAhead(1) >= 11 && Inner.LookAhead(1) <= 12)
			{
				Inner.Reset();
				fomh.Assign(root, fomh.GetValue(token));
				ParseState.ErrorRecovery = false;
			}
			else
			{
				throw new DiagnosticRecord(null, Inner);
			}
			result.SetOwner(Inner.LookToken(-1));
			result.SetKey(fomh.Resolve(root));
			fomh.Replace(result.GetKey(), (Token2) result.GetState(), (Token2) result.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			Recover(Inner, ex);
			result.SetKey(fomh.Transform(Inner, (Token2) result.GetState(), Inner.LookToken(-1), ex));
		}
		return result;
	}

	
	/// <summary>
	/// Parses one or more operands with optional separators between them. The root holds only the
	/// operands, in the order they were read.
	/// </summary>
	private GrammarParser2.ObjectSlot42 ParseSeparatedSequence()
	{
		GrammarParser2.ObjectSlot42 result = new GrammarParser2.ObjectSlot42();
		result.SetState(Inner.LookToken(1));
		object root = null;
		Evaluator5 operandStream;
		GrammarParser2.OperandNode first = null;
		GrammarParser2.AttributeNode separator = null;
		GrammarParser2.OperandNode next = null;
		operandStream = new Evaluator5(fomh, StringDecoder2.GetString(1580397708));
		int alt,lookahead;
		Evaluator5 separatorStream = new Evaluator5(fomh, StringDecoder2.GetString(1580397726));
		try
		{
			PushFollow(Descriptor161);
			// At least one operand is always parsed; the loop below adds the rest.
			first = ParseOperand();
			ParseState.StackDepth--;
			operandStream.Add(first.GetKey());
			while (true)
			{
				// fomq.Parse looks at the upcoming input to decide whether another operand
				// follows. Any result other than 1 ends the sequence.
				if (fomq.Parse(Inner) != 1)
				{
					break;
				}
				alt = 2;
				lookahead = Inner.LookAhead(1);
				// A separator is parsed only when the next token is type 6 or 62; otherwise the
				// next operand follows directly.
				if (lookahead == 6 || lookahead == 62)
				{
					alt = 1;
				}
				if (alt == 1)
				{
					PushFollow(foxc);
					separator = ParseSwitchChoice();
					ParseState.StackDepth--;
					// Separator results go into separatorStream only and are never assigned to
					// root.
					separatorStream.Add(separator.GetKey());
				}
				PushFollow(foxd);
				next = ParseOperand();
				ParseState.StackDepth--;
				operandStream.Add(next.GetKey());
			}
			result.SetKey(root);
			new Evaluator5(fomh, StringDecoder2.GetString(1580397733), result != null?result.GetKey():null);
			root = fomh.CreateEmpty();
			// Drains every collected operand into root. For example, a 6 b c yields root children
			// a, b, c, with the separator left out.
			while (operandStream.HasNext())
			{
				fomh.Assign(root, operandStream.Next());
			}
			operandStream.Reset();
			result.SetKey(root);
			result.SetKey(root);
			result.SetOwner(Inner.LookToken(-1));
			result.SetKey(fomh.Resolve(root));
			fomh.Replace(result.GetKey(), (Token2) result.GetState(), (Token2) result.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			// Unlike the other rules, this catch does not call ReportError or Recover here. The
			// result key comes from ExecuteBatch, which receives the exception and the operands
			// collected so far.
			result.SetKey(ExecuteBatch(25, StringDecoder2.GetString(1580396248), ex, operandStream));
		}
		return result;
	}
}
