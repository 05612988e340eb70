/*
 * Recursive-descent rules for postfix chains, prefix and postfix unary operators, and
 * left-associative multiplicative, additive and shift expressions, read from the token stream
 * `innerNode` with one token of lookahead. Calls nest from `ParseShift` through `ParseAdditive`,
 * `ParseMultiplicative`, `ParseSequence` and `ParseQualifier` down to `ParseChain`. Each method
 * builds two results side by side: a syntax tree through `gwan`, and a semantic value made of
 * `PairNode`, `PairNode2` and `WrappedNode4` objects. Every nested call is bracketed by
 * `PushFollow` before it and `ParseDepthState.FollowDepth--` after it, so the follow stack returns
 * to its earlier depth on a normal return. A `ResolutionException` is reported, recovered from,
 * and turned into an error tree spanning the tokens consumed so far.
 */
using System.Collections.Generic;

internal sealed partial class ExpressionParser : NodeBinding
{
	#region Rules

	// Member access, call and index chain following a primary expression.
	private ChainResult ParseChain()
	{
		ChainResult result = new ChainResult();
		// The next, not yet consumed token is stored as the start token before anything is
		// matched, so both the success path and the catch block can span from it.
		result.SetPrimaryValue(innerNode.LookToken(1));
		INode root = null;

		try
		{
			// `root` collects a child tree for each piece matched, in input order; `UnwrapNode`
			// turns it into the final tree at the end.
			root = gwan.CreateEmptyNode();
			PushFollow(gwel);
			OperatorResult head = ParseTypeSuffix();
			ParseDepthState.FollowDepth--;
			gwan.AppendChild(root, head.GetFormat());
			// The head's value is the starting value; each loop pass wraps the current value, so
			// the last suffix in the input ends up outermost.
			result.Source = head.Alternate;

			bool more = true;
			while (more)
			{
				// The default of 4 falls to the branch that ends the loop: token 85 or 91 chooses
				// 1, 86 chooses 2, 42 chooses 3, and any other token stops the chain.
				int alternative = 4;
				switch (innerNode.LookAhead(1))
				{
					case 85:
					case 91:
						alternative = 1;
						break;
					case 86:
						alternative = 2;
						break;
					case 42:
						alternative = 3;
						break;
				}

				switch (alternative)
				{
					case 1:
						// Only token 85 parses an object initializer before the argument list;
						// token 91 goes straight to the argument list.
						if (innerNode.LookAhead(1) == 85)
						{
							PushFollow(ChainLeadingSegmentRule);
							IconSlot initializer = ParseObjectInitializer();
							ParseDepthState.FollowDepth--;
							gwan.AppendChild(root, initializer.GetFormat());
						}

						PushFollow(gwen);
						ItemListResult arguments = ParseTypeArgumentList();
						ParseDepthState.FollowDepth--;
						gwan.AppendChild(root, arguments.GetFormat());

						// When the current value is a `ParentNode2` and `gwap` is false, the
						// arguments become that node's children and it is paired with null.
						// Otherwise a new pair of the argument sequence and the old value replaces
						// it.
						if (result.Source is ParentNode2 callParent && !gwap)
						{
							callParent.SetChildren(arguments.itemList);
							result.Source = new PairNode2(result.Source, null);
						}
						else
						{
							result.Source = new PairNode2(new ArgumentSequence((IList<global::TypeNode>)arguments.itemList), result.Source);
						}
						break;

					case 2:
						// Both delimiter tokens, 86 and 126, are appended as tree nodes, so the
						// tree keeps the brackets around the expression list.
						IRankedItem openToken = (IRankedItem)Match(innerNode, 86, ChainDotToken);
						gwan.AppendChild(root, gwan.CreateNodeFromToken(openToken));

						PushFollow(ChainBracketRule);
						ExpressionNode index = ParseExpressionList();
						ParseDepthState.FollowDepth--;
						gwan.AppendChild(root, index.GetFormat());

						IRankedItem closeToken = (IRankedItem)Match(innerNode, 126, ChainCloseToken);
						gwan.AppendChild(root, gwan.CreateNodeFromToken(closeToken));

						// The index value is wrapped in `WrappedNode2` and paired in front of the
						// chain built so far.
						result.Source = new PairNode2(new WrappedNode2(index.nameSource), result.Source);
						break;

					case 3:
						// A member step is token 42 followed by a name token 69; the name token's
						// label becomes an `AcceptVisitorNode`.
						IRankedItem dotToken = (IRankedItem)Match(innerNode, 42, gwer);
						gwan.AppendChild(root, gwan.CreateNodeFromToken(dotToken));

						IRankedItem nameToken = (IRankedItem)Match(innerNode, 69, gwes);
						gwan.AppendChild(root, gwan.CreateNodeFromToken(nameToken));

						// For a `ParentNode2` with `gwap` false, the name pair is pushed onto that
						// node's parent and `result.Source` keeps the same object; otherwise
						// `Source` itself is replaced by the new pair.
						if (result.Source is ParentNode2 memberParent && !gwap)
						{
							memberParent.SetParent(new PairNode2(new AcceptVisitorNode(nameToken.GetLabel()), memberParent.GetParent()));
						}
						else
						{
							result.Source = new PairNode2(new AcceptVisitorNode(nameToken.GetLabel()), result.Source);
						}
						break;

					default:
						more = false;
						break;
				}
			}

			// `LookToken(-1)` is the last consumed token and serves as the end token. With the
			// start token it sets the tree's attribute span, and `GetSourceSpan` gives the
			// semantic value its location from the same pair.
			result.SetSecondaryValue(innerNode.LookToken(-1));
			result.SetFormat(gwan.UnwrapNode(root));
			gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
			result.Source.SetLocation(GetSourceSpan((TextSpan2)result.GetPrimaryValue(), (TextSpan2)result.GetSecondaryValue()));
		}
		catch (ResolutionException re)
		{
			// On failure, `Recover` moves the input on. The result gets an error tree built from
			// the start token to the last consumed token, while `Source` keeps whatever was built
			// before the throw.
			ReportError(re);
			Recover(innerNode, re);
			result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.LookToken(-1), re));
		}
		return result;
	}

	// Chain optionally followed by a postfix increment or decrement.
	private ExpiryDateSlot ParseQualifier()
	{
		ExpiryDateSlot result = new ExpiryDateSlot();
		result.SetPrimaryValue(innerNode.LookToken(1));
		INode root = null;

		try
		{
			root = gwan.CreateEmptyNode();
			PushFollow(gwet);
			ChainResult chain = ParseChain();
			ParseDepthState.FollowDepth--;
			gwan.AppendChild(root, chain.GetFormat());
			// The chain's value is the base; the optional postfix operator may wrap it below.
			result.nameSource = chain.Source;

			if (innerNode.LookAhead(1) == 77 || innerNode.LookAhead(1) == 33)
			{
				// `FindPreviousSeparator(null)` runs only when a 77 or 33 token is next, before
				// that token is parsed as a postfix operator.
				FindPreviousSeparator(null);
			}

			int next = innerNode.LookAhead(1);
			// The same two tokens select the postfix branch. For example, a chain followed by 77
			// becomes `WrappedNode4(PostfixIncrement, chain value)`; any other token leaves the
			// chain value as is.
			if (next == 33 || next == 77)
			{
				PushFollow(QualifierPrefixRule);
				TypeNode postfix = ParseSignedTerm();
				ParseDepthState.FollowDepth--;
				// `MakeRoot` puts the operator's tree at the root with the chain tree beneath it,
				// instead of appending it as a sibling.
				root = gwan.MakeRoot(postfix.GetFormat(), root);
				result.nameSource = new WrappedNode4(postfix.typeTarget, result.nameSource);
			}

			result.SetSecondaryValue(innerNode.LookToken(-1));
			result.SetFormat(gwan.UnwrapNode(root));
			gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
		}
		catch (ResolutionException re)
		{
			ReportError(re);
			Recover(innerNode, re);
			result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.LookToken(-1), re));
		}
		return result;
	}

	// Postfix increment or decrement operator.
	private TypeNode ParseSignedTerm()
	{
		TypeNode result = new TypeNode();
		result.SetPrimaryValue(innerNode.LookToken(1));
		INode root = null;

		try
		{
			int alternative;
			int next = innerNode.LookAhead(1);
			// Token 77 maps to `PostfixIncrement` and token 33 to `PostfixDecrement`; any other
			// token throws `DescribedItem2` with code 23.
			if (next == 77)
			{
				alternative = 1;
			}
			else if (next == 33)
			{
				alternative = 2;
			}
			else
			{
				throw new DescribedItem2(string.Empty, 23, 0, (ICounterState)innerNode);
			}

			IRankedItem token;
			switch (alternative)
			{
				case 1:
					root = gwan.CreateEmptyNode();
					token = (IRankedItem)Match(innerNode, 77, NegateOperatorToken);
					gwan.AppendChild(root, gwan.CreateNodeFromToken(token));
					// The weight is set on the matched token after its tree node is created: 118
					// for this branch, 117 for the other.
					token.SetWeight(118);
					result.typeTarget = DateSource.PostfixIncrement;
					break;
				case 2:
					root = gwan.CreateEmptyNode();
					token = (IRankedItem)Match(innerNode, 33, PlusOperatorToken);
					gwan.AppendChild(root, gwan.CreateNodeFromToken(token));
					token.SetWeight(117);
					result.typeTarget = DateSource.PostfixDecrement;
					break;
			}

			result.SetSecondaryValue(innerNode.LookToken(-1));
			result.SetFormat(gwan.UnwrapNode(root));
			gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
		}
		catch (ResolutionException re)
		{
			ReportError(re);
			Recover(innerNode, re);
			result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.LookToken(-1), re));
		}
		return result;
	}

	// Unary expression: either a qualified chain or a prefix operator applied to another unary expression.
	private LabValueCell ParseSequence()
	{
		LabValueCell result = new LabValueCell();
		result.SetPrimaryValue(innerNode.LookToken(1));
		INode root = null;

		try
		{
			int alternative;
			int next = innerNode.LookAhead(1);
			// Tokens that can start a chain choose alternative 1. The nine prefix-operator tokens,
			// the same nine that `ParsePrimary2` accepts, choose 2. Anything else throws with code
			// 24.
			if (next == 36 || next == 54 || next == 62
				|| (next >= 68 && next <= 69)
				|| (next >= 85 && next <= 86)
				|| next == 91 || next == 105 || next == 108 || next == 112
				|| next == 129 || next == 145 || next == 152 || next == 156)
			{
				alternative = 1;
			}
			else if (next == 5 || next == 33 || next == 38 || next == 77 || next == 81
				|| next == 106 || next == 146 || next == 158 || next == 162)
			{
				alternative = 2;
			}
			else
			{
				throw new DescribedItem2(string.Empty, 24, 0, (ICounterState)innerNode);
			}

			switch (alternative)
			{
				case 1:
					root = gwan.CreateEmptyNode();
					PushFollow(gwex);
					ExpiryDateSlot qualifier = ParseQualifier();
					ParseDepthState.FollowDepth--;
					gwan.AppendChild(root, qualifier.GetFormat());
					// A plain chain passes its qualifier value up unchanged.
					result.Lookup = qualifier.nameSource;
					break;
				case 2:
					root = gwan.CreateEmptyNode();
					PushFollow(PrefixSequenceOperatorRule);
					ColorSlot prefix = ParsePrimary2();
					ParseDepthState.FollowDepth--;
					// The prefix operator's tree becomes the root, and the operand's tree is
					// appended under it.
					root = gwan.MakeRoot(prefix.GetFormat(), root);

					PushFollow(PrefixSequenceRestRule);
					// The recursion allows stacked prefixes. Two prefix tokens k1 k2 before a
					// chain give `WrappedNode4(k1, WrappedNode4(k2, chain value))`, so the
					// leftmost operator is outermost, and recursion depth grows by one per prefix
					// token.
					LabValueCell operand = ParseSequence();
					ParseDepthState.FollowDepth--;
					gwan.AppendChild(root, operand.GetFormat());
					result.Lookup = new WrappedNode4(prefix.colorSource, operand.Lookup);
					break;
			}

			result.SetSecondaryValue(innerNode.LookToken(-1));
			result.SetFormat(gwan.UnwrapNode(root));
			gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
		}
		catch (ResolutionException re)
		{
			ReportError(re);
			Recover(innerNode, re);
			result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.LookToken(-1), re));
		}
		return result;
	}

	// Prefix unary operator.
	private ColorSlot ParsePrimary2()
	{
		ColorSlot result = new ColorSlot();
		result.SetPrimaryValue(innerNode.LookToken(1));
		INode root = null;

		try
		{
			int tokenType = innerNode.LookAhead(1);
			BitSet follow;
			DateSource kind;
			// Each accepted token type picks a follow set, which is passed to `Match` rather than
			// pushed, and a `DateSource` kind; any other type throws with code 25.
			switch (tokenType)
			{
				case 38:
					follow = OperandParenRule;
					kind = DateSource.Delete;
					break;
				case 162:
					follow = OperandIndexRule;
					kind = DateSource.Void;
					break;
				case 158:
					follow = OperandLiteralRule;
					kind = DateSource.TypeOf;
					break;
				case 77:
					follow = OperandNameRule;
					kind = DateSource.PrefixIncrement;
					break;
				case 33:
					follow = OperandCallRule;
					kind = DateSource.PrefixDecrement;
					break;
				case 5:
					follow = OperandCastRule;
					kind = DateSource.Positive;
					break;
				case 146:
					follow = OperandUnaryRule;
					kind = DateSource.Negate;
					break;
				case 81:
					follow = OperandNewRule;
					kind = DateSource.BitwiseNot;
					break;
				case 106:
					follow = OperandThisRule;
					kind = DateSource.Not;
					break;
				default:
					throw new DescribedItem2(string.Empty, 25, 0, (ICounterState)innerNode);
			}

			root = gwan.CreateEmptyNode();
			IRankedItem token = (IRankedItem)Match(innerNode, tokenType, follow);
			gwan.AppendChild(root, gwan.CreateNodeFromToken(token));
			// Only types 5 (`Positive`) and 146 (`Negate`) get a weight, 119 and 103.
			// `ParseAdditive` matches the same two types as `Plus` and `Minus` without setting
			// one.
			if (tokenType == 5)
			{
				token.SetWeight(119);
			}
			else if (tokenType == 146)
			{
				token.SetWeight(103);
			}
			result.colorSource = kind;

			result.SetSecondaryValue(innerNode.LookToken(-1));
			result.SetFormat(gwan.UnwrapNode(root));
			gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
		}
		catch (ResolutionException re)
		{
			ReportError(re);
			Recover(innerNode, re);
			result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.LookToken(-1), re));
		}
		return result;
	}

	// Multiplication, division and modulo, left associative.
	private MultiplicativeResult ParseMultiplicative()
	{
		MultiplicativeResult result = new MultiplicativeResult();
		result.SetPrimaryValue(innerNode.LookToken(1));
		INode root = null;
		// `op` holds the operator of the current loop pass; every pass sets it in the switch
		// before the pair is built.
		BinaryOperator op = BinaryOperator.Unknown;

		try
		{
			root = gwan.CreateEmptyNode();
			PushFollow(MultiplicativeStartRule);
			LabValueCell left = ParseSequence();
			ParseDepthState.FollowDepth--;
			gwan.AppendChild(root, left.GetFormat());
			result.returnTarget = left.Lookup;

			while (true)
			{
				int next = innerNode.LookAhead(1);
				// The loop runs while the next token is 97, 39 or 95; any other token ends the
				// expression at the operand already parsed.
				if (next != 39 && next != 95 && next != 97)
				{
					break;
				}

				IRankedItem token;
				switch (innerNode.LookAhead(1))
				{
					case 97:
						token = (IRankedItem)Match(innerNode, 97, TimesOperatorToken);
						gwan.AppendChild(root, gwan.CreateNodeFromToken(token));
						op = BinaryOperator.Times;
						break;
					case 39:
						token = (IRankedItem)Match(innerNode, 39, DivOperatorToken);
						gwan.AppendChild(root, gwan.CreateNodeFromToken(token));
						op = BinaryOperator.Div;
						break;
					case 95:
						token = (IRankedItem)Match(innerNode, 95, ModuloOperatorToken);
						gwan.AppendChild(root, gwan.CreateNodeFromToken(token));
						op = BinaryOperator.Modulo;
						break;
					default:
						throw new DescribedItem2(string.Empty, 26, 0, (ICounterState)innerNode);
				}

				PushFollow(MultiplicativeOperandRule);
				LabValueCell right = ParseSequence();
				ParseDepthState.FollowDepth--;
				gwan.AppendChild(root, right.GetFormat());
				// The accumulated value is always the left side, which gives left associativity.
				// For example, a * b / c yields `PairNode(Div, PairNode(Times, a, b), c)`.
				// Operator tokens and operand trees are appended flat under the same root.
				result.returnTarget = new PairNode(op, result.returnTarget, right.Lookup);
			}

			result.SetSecondaryValue(innerNode.LookToken(-1));
			result.SetFormat(gwan.UnwrapNode(root));
			gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
		}
		catch (ResolutionException re)
		{
			ReportError(re);
			Recover(innerNode, re);
			result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.LookToken(-1), re));
		}
		return result;
	}

	// Addition and subtraction, left associative.
	private AdditiveResult ParseAdditive()
	{
		AdditiveResult result = new AdditiveResult();
		result.SetPrimaryValue(innerNode.LookToken(1));
		INode root = null;
		BinaryOperator op = BinaryOperator.Unknown;

		try
		{
			root = gwan.CreateEmptyNode();
			PushFollow(AdditiveStartRule);
			MultiplicativeResult left = ParseMultiplicative();
			ParseDepthState.FollowDepth--;
			gwan.AppendChild(root, left.GetFormat());
			// Each operand is a full multiplicative expression, so a + b * c yields
			// `PairNode(Plus, a, PairNode(Times, b, c))`.
			result.nameSource = left.returnTarget;

			while (true)
			{
				int next = innerNode.LookAhead(1);
				// Only tokens 5 and 146 continue the loop; as prefix tokens they are consumed
				// inside `ParseSequence` only when they start an operand.
				if (next != 5 && next != 146)
				{
					break;
				}

				IRankedItem token;
				switch (innerNode.LookAhead(1))
				{
					case 5:
						token = (IRankedItem)Match(innerNode, 5, PlusToken);
						gwan.AppendChild(root, gwan.CreateNodeFromToken(token));
						op = BinaryOperator.Plus;
						break;
					case 146:
						token = (IRankedItem)Match(innerNode, 146, MinusToken);
						gwan.AppendChild(root, gwan.CreateNodeFromToken(token));
						op = BinaryOperator.Minus;
						break;
					default:
						throw new DescribedItem2(string.Empty, 28, 0, (ICounterState)innerNode);
				}

				PushFollow(AdditiveOperandRule);
				MultiplicativeResult right = ParseMultiplicative();
				ParseDepthState.FollowDepth--;
				gwan.AppendChild(root, right.GetFormat());
				// Left associativity: a - b + c yields `PairNode(Plus, PairNode(Minus, a, b), c)`.
				result.nameSource = new PairNode(op, result.nameSource, right.returnTarget);
			}

			result.SetSecondaryValue(innerNode.LookToken(-1));
			result.SetFormat(gwan.UnwrapNode(root));
			gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
		}
		catch (ResolutionException re)
		{
			ReportError(re);
			Recover(innerNode, re);
			result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.LookToken(-1), re));
		}
		return result;
	}

	// Left, right and unsigned right shift, left associative.
	private NamedNode ParseShift()
	{
		NamedNode result = new NamedNode();
		result.SetPrimaryValue(innerNode.LookToken(1));
		INode root = null;
		BinaryOperator op = BinaryOperator.Unknown;

		try
		{
			root = gwan.CreateEmptyNode();
			PushFollow(ShiftStartRule);
			AdditiveResult left = ParseAdditive();
			ParseDepthState.FollowDepth--;
			gwan.AppendChild(root, left.GetFormat());
			// The additive result is the starting left side, so shifts bind more loosely than +
			// and -.
			result.namedTarget = left.nameSource;

			while (true)
			{
				int next = innerNode.LookAhead(1);
				// Tokens 134, 137 and 139 continue the loop, mapping to `LeftShift`, `RightShift`
				// and `UnsignedRightShift`.
				if (next != 134 && next != 137 && next != 139)
				{
					break;
				}

				IRankedItem token;
				switch (innerNode.LookAhead(1))
				{
					case 134:
						token = (IRankedItem)Match(innerNode, 134, LeftShiftToken);
						gwan.AppendChild(root, gwan.CreateNodeFromToken(token));
						op = BinaryOperator.LeftShift;
						break;
					case 137:
						token = (IRankedItem)Match(innerNode, 137, RightShiftToken);
						gwan.AppendChild(root, gwan.CreateNodeFromToken(token));
						op = BinaryOperator.RightShift;
						break;
					case 139:
						token = (IRankedItem)Match(innerNode, 139, TokenKind104);
						gwan.AppendChild(root, gwan.CreateNodeFromToken(token));
						op = BinaryOperator.UnsignedRightShift;
						break;
					default:
						throw new DescribedItem2(string.Empty, 30, 0, (ICounterState)innerNode);
				}

				PushFollow(ShiftOperandRule);
				AdditiveResult right = ParseAdditive();
				ParseDepthState.FollowDepth--;
				gwan.AppendChild(root, right.GetFormat());
				// As in the other binary rules, the accumulated value is the left side. For
				// example, a << b >> c yields `PairNode(RightShift, PairNode(LeftShift, a, b),
				// c)`.
				result.namedTarget = new PairNode(op, result.namedTarget, right.nameSource);
			}

			result.SetSecondaryValue(innerNode.LookToken(-1));
			result.SetFormat(gwan.UnwrapNode(root));
			gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
		}
		catch (ResolutionException re)
		{
			ReportError(re);
			Recover(innerNode, re);
			// The error tree covers the start token through the last consumed token; `namedTarget`
			// keeps the value built before the failure.
			result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.LookToken(-1), re));
		}
		return result;
	}

	#endregion Rules
}
