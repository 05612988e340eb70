/*
 * Parses the unary, multiplicative, additive and shift levels of an expression grammar, plus the
 * selector chains beneath them, by recursive descent with one token of lookahead from
 * Input.ReadInt(1). ParseShift calls ParseAdditive, which calls ParseMultiplicative, which calls
 * ParseUnary, which reaches ParseSelectorTerm and ParseSelectorChain, so each lower method binds
 * tighter. Each method fills two outputs at once: a syntax tree built in ActiveBuffer from a root
 * through AddChild and FinishRule, and a semantic node kept in the result's Host, Link18, Link50
 * or Symbol field. On a ParseException a method reports it, resynchronizes Input and stores an
 * error node in place of the syntax tree, leaving the semantic node as far as it got.
 */
using System.Collections.Generic;

internal sealed partial class ExpressionParser2 : ProxyNode
{
	/// <summary>
	/// Reads a ParseTypeSuffix base, then any run of suffixes chosen by lookahead 85 or 91, 86, or
	/// 42, wrapping the semantic node once per suffix so the last suffix ends outermost. For
	/// example base, then 42 with name x, then 86 args 126, with Host not a TypeReference, gives
	/// TypeNode(SerializableWrapper(args), TypeNode(VisitableNode(x), base)).
	/// </summary>
	private FifthSlot ParseSelectorChain()
	{
		FifthSlot result = new FifthSlot();
		// First is taken before anything is consumed and Second after the loop; together they
		// bound both the syntax node's tokens and the semantic node's source span.
		result.First = Input.PeekToken(1);
		Checkpoint root = null;
		new ChildRef();
		try
		{
			root = ActiveBuffer.CreateRoot();
			// Every sub-rule call in this file is preceded by PushFollowSet with its own
			// descriptor and followed by NestingTracker.Depth--; keep that pairing when adding a
			// call.
			PushFollowSet(CodeDescriptor068);
			Cell46 baseType = ParseTypeSuffix();
			NestingTracker.Depth--;
			ActiveBuffer.AddChild(root, baseType.GetValue());
			result.Host = baseType.Link46;
			// Loops until the lookahead is none of 85, 91, 86 or 42; the break leaves that token
			// unconsumed for the caller.
			while (true)
			{
				int next = Input.ReadInt(1);
				if (next == 85 || next == 91)
				{
					// The attribute list is parsed only when the lookahead is 85; with 91 the
					// parameter list follows directly.
					if (Input.ReadInt(1) == 85)
					{
						PushFollowSet(CodeDescriptor069);
						ArrayHolder attributes = ParseAttributeList();
						NestingTracker.Depth--;
						ActiveBuffer.AddChild(root, attributes.Syntax());
					}
					PushFollowSet(CodeDescriptor070);
					Cell07 parameters = ParseParameterList();
					NestingTracker.Depth--;
					ActiveBuffer.AddChild(root, parameters.GetValue());
					// When the node is a TypeReference and isAppending is off, the parameters are
					// stored on the reference itself and the reference is wrapped with a null
					// second child; otherwise they become a ParameterGroup wrapped around the
					// current node.
					if (result.Host is TypeReference && !isAppending)
					{
						((TypeReference)result.Host).SetArguments(parameters.Link07);
						result.Host = new TypeNode(result.Host, null);
					}
					else
					{
						result.Host = new TypeNode(new ParameterGroup((IList<Node>)parameters.Link07), result.Host);
					}
				}
				else if (next == 86)
				{
					// Both ends of the argument list are matched explicitly, 86 before and 126
					// after, and each becomes its own leaf in the syntax tree.
					ILayoutSettings open = (ILayoutSettings)Match(Input, 86, CodeDescriptor071);
					ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(open));
					PushFollowSet(CodeDescriptor072);
					ValueResult arguments = ParseExpressionList();
					NestingTracker.Depth--;
					ActiveBuffer.AddChild(root, arguments.GetValue());
					ILayoutSettings close = (ILayoutSettings)Match(Input, 126, CodeDescriptor073);
					ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(close));
					result.Host = new TypeNode(new SerializableWrapper(arguments.Link02), result.Host);
				}
				else if (next == 42)
				{
					ILayoutSettings dot = (ILayoutSettings)Match(Input, 42, CodeDescriptor074);
					ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(dot));
					ILayoutSettings name = (ILayoutSettings)Match(Input, 69, CodeDescriptor075);
					ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(name));
					// Unlike the parameter branch, a TypeReference stays as Host here: the new
					// name is pushed onto its target instead, so for target t and name x the
					// target becomes TypeNode(VisitableNode(x), t).
					if (result.Host is TypeReference && !isAppending)
					{
						TypeReference reference = (TypeReference)result.Host;
						reference.SetTarget(new TypeNode(new VisitableNode(name.GetFamilyName()), reference.GetTarget()));
					}
					else
					{
						result.Host = new TypeNode(new VisitableNode(name.GetFamilyName()), result.Host);
					}
				}
				else
				{
					break;
				}
			}
			// PeekToken(-1) is the last consumed token, so the range closes at the final suffix
			// rather than at the lookahead that ended the loop.
			result.Second = Input.PeekToken(-1);
			result.SetSlotValue(ActiveBuffer.FinishRule(root));
			ActiveBuffer.SetTokenBoundaries(result.GetSlotValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
			// Among the methods here, only this one also sets a source span on the semantic node.
			result.Host.SetSourceSpan(ExtractSourceSpan((SourceLocation)result.First, (SourceLocation)result.Second));
		}
		catch (ParseException ex)
		{
			// After Report and Synchronize the error node covers from First up to the last token
			// consumed, and the semantic node keeps whatever was built before the failure.
			Report(ex);
			Synchronize(Input, ex);
			result.SetSlotValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.First, Input.PeekToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Parses a selector chain and at most one postfix operator after it; a second 77 or 33 is not
	/// consumed here.
	/// </summary>
	private SelectorListResult ParseSelectorTerm()
	{
		SelectorListResult result = new SelectorListResult();
		result.First = Input.PeekToken(1);
		Checkpoint root = null;
		try
		{
			root = ActiveBuffer.CreateRoot();
			PushFollowSet(CodeDescriptor076);
			FifthSlot chain = ParseSelectorChain();
			NestingTracker.Depth--;
			ActiveBuffer.AddChild(root, chain.GetSlotValue());
			result.Host = chain.Host;
			// AttachPrecedingTrivia is called only when a postfix lookahead, 77 or 33, is present,
			// and before that operator is parsed.
			if (Input.ReadInt(1) == 77 || Input.ReadInt(1) == 33)
			{
				AttachPrecedingTrivia(null);
			}
			int next = Input.ReadInt(1);
			if (next == 33 || next == 77)
			{
				PushFollowSet(CodeDescriptor077);
				SelectorTermResult postfix = ParseSelectorPrefix();
				NestingTracker.Depth--;
				// The postfix operator's syntax becomes the new root over what was built so far,
				// and the semantic node is wrapped as DecoratedNode(PostIncrement or
				// PostDecrement, chain).
				root = ActiveBuffer.BecomeRoot(postfix.Syntax(), root);
				result.Host = new DecoratedNode(postfix.Type, result.Host);
			}
			result.Second = Input.PeekToken(-1);
			result.SetSlotValue(ActiveBuffer.FinishRule(root));
			ActiveBuffer.SetTokenBoundaries(result.GetSlotValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetSlotValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.First, Input.PeekToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Parses the postfix operator: 77 gives PostIncrement and 33 PostDecrement, the same tokens
	/// that ParseUnaryOperator reads as prefix increment and decrement.
	/// </summary>
	private SelectorTermResult ParseSelectorPrefix()
	{
		SelectorTermResult result = new SelectorTermResult();
		result.First = Input.PeekToken(1);
		Checkpoint root = null;
		try
		{
			int next = Input.ReadInt(1);
			ILayoutSettings op;
			if (next == 77)
			{
				root = ActiveBuffer.CreateRoot();
				op = (ILayoutSettings)Match(Input, 77, CodeDescriptor078);
				ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(op));
				// Only these postfix forms get a SetIndex call, 118 here and 117 for 33; the
				// prefix forms of 77 and 33 in ParseUnaryOperator keep the token as matched.
				op.SetIndex(118);
				result.Type = NodeTag.PostIncrement;
			}
			else if (next == 33)
			{
				root = ActiveBuffer.CreateRoot();
				op = (ILayoutSettings)Match(Input, 33, CodeDescriptor079);
				ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(op));
				op.SetIndex(117);
				result.Type = NodeTag.PostDecrement;
			}
			else
			{
				// ParseSelectorTerm calls this only after seeing 77 or 33, so this throw with code
				// 23 is not reached from there.
				throw new DiagnosticMessage(string.Empty, 23, 0, (IBufferCursor)Input);
			}
			result.Second = Input.PeekToken(-1);
			result.SetSyntax(ActiveBuffer.FinishRule(root));
			ActiveBuffer.SetTokenBoundaries(result.Syntax(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetSyntax(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.First, Input.PeekToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Chooses by one token of lookahead: fifteen tokens start a selector term, nine start a prefix
	/// operator, and anything else throws DiagnosticMessage with code 24.
	/// </summary>
	private Cell18 ParseUnary()
	{
		Cell18 result = new Cell18();
		result.First = Input.PeekToken(1);
		Checkpoint root = null;
		try
		{
			switch (Input.ReadInt(1))
			{
				case 36:
				case 54:
				case 62:
				case 68:
				case 69:
				case 85:
				case 86:
				case 91:
				case 105:
				case 108:
				case 112:
				case 129:
				case 145:
				case 152:
				case 156:
				{
					root = ActiveBuffer.CreateRoot();
					PushFollowSet(CodeDescriptor080);
					SelectorListResult term = ParseSelectorTerm();
					NestingTracker.Depth--;
					ActiveBuffer.AddChild(root, term.GetSlotValue());
					result.Link18 = term.Host;
					break;
				}
				// These nine cases are exactly the tokens ParseUnaryOperator accepts, so 77 and 33
				// at the start of a unary are read as prefix operators; the postfix reading
				// happens only after a selector chain.
				case 5:
				case 33:
				case 38:
				case 77:
				case 81:
				case 106:
				case 146:
				case 158:
				case 162:
				{
					root = ActiveBuffer.CreateRoot();
					PushFollowSet(CodeDescriptor081);
					OperandHolder op = ParseUnaryOperator();
					NestingTracker.Depth--;
					// The operator becomes the syntax root and the operand is parsed by recursing
					// into ParseUnary, so stacked prefixes nest right: 146 146 x gives
					// DecoratedNode(Negate, DecoratedNode(Negate, x)).
					root = ActiveBuffer.BecomeRoot(op.Syntax(), root);
					PushFollowSet(CodeDescriptor082);
					Cell18 operand = ParseUnary();
					NestingTracker.Depth--;
					ActiveBuffer.AddChild(root, operand.GetValue());
					result.Link18 = new DecoratedNode(op.Type, operand.Link18);
					break;
				}
				default:
					throw new DiagnosticMessage(string.Empty, 24, 0, (IBufferCursor)Input);
			}
			result.Second = Input.PeekToken(-1);
			result.SetValue(ActiveBuffer.FinishRule(root));
			ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.First, Input.PeekToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Maps one prefix-operator token to its NodeTag and a single-leaf syntax node; the operand is
	/// parsed by the caller.
	/// </summary>
	private OperandHolder ParseUnaryOperator()
	{
		OperandHolder result = new OperandHolder();
		result.First = Input.PeekToken(1);
		Checkpoint root = null;
		try
		{
			ILayoutSettings op;
			switch (Input.ReadInt(1))
			{
				case 38:
					root = ActiveBuffer.CreateRoot();
					op = (ILayoutSettings)Match(Input, 38, CodeDescriptor083);
					ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(op));
					result.Type = NodeTag.Delete;
					break;
				case 162:
					root = ActiveBuffer.CreateRoot();
					op = (ILayoutSettings)Match(Input, 162, CodeDescriptor084);
					ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(op));
					result.Type = NodeTag.Void;
					break;
				case 158:
					root = ActiveBuffer.CreateRoot();
					op = (ILayoutSettings)Match(Input, 158, CodeDescriptor085);
					ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(op));
					result.Type = NodeTag.TypeOf;
					break;
				case 77:
					root = ActiveBuffer.CreateRoot();
					op = (ILayoutSettings)Match(Input, 77, CodeDescriptor086);
					ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(op));
					result.Type = NodeTag.PreIncrement;
					break;
				case 33:
					root = ActiveBuffer.CreateRoot();
					op = (ILayoutSettings)Match(Input, 33, CodeDescriptor087);
					ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(op));
					result.Type = NodeTag.PreDecrement;
					break;
				case 5:
					root = ActiveBuffer.CreateRoot();
					op = (ILayoutSettings)Match(Input, 5, CodeDescriptor088);
					ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(op));
					// Only 5 and 146, which ParseAdditive also reads as binary Plus and Minus, get
					// a SetIndex call here, 119 and 103.
					op.SetIndex(119);
					result.Type = NodeTag.UnaryPlus;
					break;
				case 146:
					root = ActiveBuffer.CreateRoot();
					op = (ILayoutSettings)Match(Input, 146, CodeDescriptor089);
					ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(op));
					op.SetIndex(103);
					result.Type = NodeTag.Negate;
					break;
				case 81:
					root = ActiveBuffer.CreateRoot();
					op = (ILayoutSettings)Match(Input, 81, CodeDescriptor090);
					ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(op));
					result.Type = NodeTag.BitwiseNot;
					break;
				case 106:
					root = ActiveBuffer.CreateRoot();
					op = (ILayoutSettings)Match(Input, 106, CodeDescriptor091);
					ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(op));
					result.Type = NodeTag.LogicalNot;
					break;
				default:
					// Not reached from ParseUnary, whose switch sends only the nine matching
					// tokens here.
					throw new DiagnosticMessage(string.Empty, 25, 0, (IBufferCursor)Input);
			}
			result.Second = Input.PeekToken(-1);
			result.SetSyntax(ActiveBuffer.FinishRule(root));
			ActiveBuffer.SetTokenBoundaries(result.Syntax(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetSyntax(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.First, Input.PeekToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Parses unary operands joined by 97 (Times), 39 (Div) or 95 (Modulo), folding left: a 97 b 39
	/// c gives BinaryNode(Div, BinaryNode(Times, a, b), c).
	/// </summary>
	private Cell50 ParseMultiplicative()
	{
		Cell50 result = new Cell50();
		result.First = Input.PeekToken(1);
		Checkpoint root = null;
		try
		{
			root = ActiveBuffer.CreateRoot();
			PushFollowSet(CodeDescriptor092);
			Cell18 left = ParseUnary();
			NestingTracker.Depth--;
			ActiveBuffer.AddChild(root, left.GetValue());
			result.Link50 = left.Link18;
			// All operator tokens stay children of one root, so the syntax tree is flat while the
			// semantic tree nests leftward.
			while (true)
			{
				int next = Input.ReadInt(1);
				BinaryOperator2 kind;
				ILayoutSettings op;
				if (next == 97)
				{
					op = (ILayoutSettings)Match(Input, 97, CodeDescriptor093);
					ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(op));
					kind = BinaryOperator2.Times;
				}
				else if (next == 39)
				{
					op = (ILayoutSettings)Match(Input, 39, CodeDescriptor094);
					ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(op));
					kind = BinaryOperator2.Div;
				}
				else if (next == 95)
				{
					op = (ILayoutSettings)Match(Input, 95, CodeDescriptor095);
					ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(op));
					kind = BinaryOperator2.Modulo;
				}
				else
				{
					break;
				}
				PushFollowSet(CodeDescriptor096);
				Cell18 right = ParseUnary();
				NestingTracker.Depth--;
				ActiveBuffer.AddChild(root, right.GetValue());
				result.Link50 = new BinaryNode(kind, result.Link50, right.Link18);
			}
			result.Second = Input.PeekToken(-1);
			result.SetValue(ActiveBuffer.FinishRule(root));
			ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.First, Input.PeekToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Same left fold one level up: 5 gives Plus and 146 Minus over ParseMultiplicative operands,
	/// so a 146 b 146 c yields BinaryNode(Minus, BinaryNode(Minus, a, b), c), and multiplication
	/// inside each operand binds tighter.
	/// </summary>
	private AdditiveResult ParseAdditive()
	{
		AdditiveResult result = new AdditiveResult();
		result.First = Input.PeekToken(1);
		Checkpoint root = null;
		try
		{
			root = ActiveBuffer.CreateRoot();
			PushFollowSet(CodeDescriptor097);
			Cell50 left = ParseMultiplicative();
			NestingTracker.Depth--;
			ActiveBuffer.AddChild(root, left.GetValue());
			result.Symbol = left.Link50;
			while (true)
			{
				int next = Input.ReadInt(1);
				BinaryOperator2 kind;
				ILayoutSettings op;
				if (next == 5)
				{
					op = (ILayoutSettings)Match(Input, 5, CodeDescriptor098);
					ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(op));
					kind = BinaryOperator2.Plus;
				}
				else if (next == 146)
				{
					op = (ILayoutSettings)Match(Input, 146, CodeDescriptor099);
					ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(op));
					kind = BinaryOperator2.Minus;
				}
				else
				{
					break;
				}
				PushFollowSet(CodeDescriptor100);
				Cell50 right = ParseMultiplicative();
				NestingTracker.Depth--;
				ActiveBuffer.AddChild(root, right.GetValue());
				result.Symbol = new BinaryNode(kind, result.Symbol, right.Link50);
			}
			result.Second = Input.PeekToken(-1);
			result.SetSyntax(ActiveBuffer.FinishRule(root));
			ActiveBuffer.SetTokenBoundaries(result.Syntax(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetSyntax(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.First, Input.PeekToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Shift operators 134, 137 and 139 map to LeftShift, RightShift and UnsignedRightShift and
	/// fold left over ParseAdditive operands; with no shift token the additive node passes through
	/// unchanged.
	/// </summary>
	private OperandResult ParseShift()
	{
		OperandResult result = new OperandResult();
		result.First = Input.PeekToken(1);
		Checkpoint root = null;
		try
		{
			root = ActiveBuffer.CreateRoot();
			PushFollowSet(CodeDescriptor101);
			AdditiveResult left = ParseAdditive();
			NestingTracker.Depth--;
			ActiveBuffer.AddChild(root, left.Syntax());
			result.Host = left.Symbol;
			while (true)
			{
				int next = Input.ReadInt(1);
				BinaryOperator2 kind;
				ILayoutSettings op;
				if (next == 134)
				{
					op = (ILayoutSettings)Match(Input, 134, CodeDescriptor102);
					ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(op));
					kind = BinaryOperator2.LeftShift;
				}
				else if (next == 137)
				{
					op = (ILayoutSettings)Match(Input, 137, CodeDescriptor103);
					ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(op));
					kind = BinaryOperator2.RightShift;
				}
				else if (next == 139)
				{
					op = (ILayoutSettings)Match(Input, 139, CodeDescriptor104);
					ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(op));
					kind = BinaryOperator2.UnsignedRightShift;
				}
				else
				{
					break;
				}
				PushFollowSet(CodeDescriptor105);
				AdditiveResult right = ParseAdditive();
				NestingTracker.Depth--;
				ActiveBuffer.AddChild(root, right.Syntax());
				// Each pass replaces Host with a new BinaryNode holding the previous Host as its
				// left operand.
				result.Host = new BinaryNode(kind, result.Host, right.Symbol);
			}
			result.Second = Input.PeekToken(-1);
			result.SetSlotValue(ActiveBuffer.FinishRule(root));
			ActiveBuffer.SetTokenBoundaries(result.GetSlotValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetSlotValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.First, Input.PeekToken(-1), ex));
		}
		return result;
	}
}
