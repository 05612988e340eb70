internal sealed partial class ExpressionParser2 : ProxyNode
{
	/// <summary>
	/// Parses one shift-level operand, then any run of relational operators, folding each new
	/// operand in from the left. Two results are built side by side. One is the syntax tree under
	/// root. The other is the BinaryNode chain in Link51. Kind 76 is accepted here as the In
	/// operator, unlike in ParseRelationalNoIn.
	/// </summary>
	private Cell51 ParseRelational()
	{
		Cell51 result = new Cell51();
		// This token is peeked before anything is consumed, so it is the first token of the rule.
		// Together with Second it bounds both the finished node and the error node.
		result.First = Input.LookToken(1);
		Checkpoint root = null;
		BinaryOperator2 op = BinaryOperator2.Unknown;
		try
		{
			// The left operand, then each operator token and right operand, are added to this root
			// in source order as siblings. This method never re-roots it.
			root = ActiveBuffer.CreateRoot();
			PushFollowSet(CodeDescriptor106);
			OperandResult left = ParseShift();
			// Depth is lowered once after every sub-parse, in step with each PushFollowSet call
			// just before it. Keep each pair together when adding a branch.
			NestingTracker.Depth--;
			ActiveBuffer.AddChild(root, left.GetSlotValue());
			// This seeds the expression tree. If no operator follows, the result is the operand's
			// own node and no BinaryNode is created.
			result.Link51 = left.Host;
			while (true)
			{
				int next = Input.ReadInt(1);
				// One token of lookahead decides whether the chain continues. Any kind outside
				// these six ends the loop and is left unconsumed for the caller.
				if (next != 64 && next != 65 && next != 76 && next != 78 && next != 93 && next != 94)
				{
					break;
				}
				ILayoutSettings opToken;
				switch (next)
				{
				case 93:
					opToken = (ILayoutSettings)Match(Input, 93, CodeDescriptor107);
					op = BinaryOperator2.Lesser;
					break;
				case 64:
					opToken = (ILayoutSettings)Match(Input, 64, CodeDescriptor108);
					op = BinaryOperator2.Greater;
					break;
				case 94:
					opToken = (ILayoutSettings)Match(Input, 94, CodeDescriptor109);
					op = BinaryOperator2.LesserOrEqual;
					break;
				case 65:
					opToken = (ILayoutSettings)Match(Input, 65, CodeDescriptor110);
					op = BinaryOperator2.GreaterOrEqual;
					break;
				case 78:
					opToken = (ILayoutSettings)Match(Input, 78, CodeDescriptor111);
					op = BinaryOperator2.InstanceOf;
					break;
				case 76:
					opToken = (ILayoutSettings)Match(Input, 76, CodeDescriptor112);
					op = BinaryOperator2.In;
					break;
				default:
					// Reached only if the guard above admits a kind that has no case here, so the
					// guard list and the cases must stay the same.
					throw new DiagnosticMessage(string.Empty, 32, 0, (IBufferCursor)Input);
				}
				// The operator token goes under root as its own child, between the two operands it
				// joins.
				ActiveBuffer.AddChild(root, ActiveBuffer.Create(opToken));
				PushFollowSet(CodeDescriptor113);
				OperandResult right = ParseShift();
				NestingTracker.Depth--;
				ActiveBuffer.AddChild(root, right.GetSlotValue());
				// Each pass wraps the tree built so far. For a < b >= c, the first pass gives
				// Lesser(a, b) and the second gives GreaterOrEqual(Lesser(a, b), c), so this level
				// associates to the left.
				result.Link51 = new BinaryNode(op, result.Link51, right.Host);
			}
			// LookToken(-1) after the loop is the last token consumed, which is the end of the
			// last operand.
			result.Second = Input.LookToken(-1);
			// Post-processing runs once, after the loop, so it sees every operand and operator
			// child.
			result.SetValue(ActiveBuffer.RulePostProcessing(root));
			ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
		}
		catch (ParseException ex)
		{
			// Report records the error, Synchronize moves the input on, and the value becomes an
			// error node spanning First up to whatever was consumed by then. Link51 is not cleared
			// and keeps any partial tree built before the failure.
			Report(ex);
			Synchronize(Input, ex);
			result.SetValue(ActiveBuffer.ErrorNode(Input, (ILayoutSettings)result.First, Input.LookToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Same loop as ParseRelational, but kind 76 (the In case there) is missing from both the guard
	/// and the switch. An In token therefore stops the loop and stays in the input for the caller.
	/// The expression tree is held in Tree and the syntax node through SetSlotValue.
	/// </summary>
	private NinthSlot ParseRelationalNoIn()
	{
		NinthSlot result = new NinthSlot();
		result.First = Input.LookToken(1);
		Checkpoint root = null;
		BinaryOperator2 op = BinaryOperator2.Unknown;
		try
		{
			root = ActiveBuffer.CreateRoot();
			PushFollowSet(CodeDescriptor114);
			OperandResult left = ParseShift();
			NestingTracker.Depth--;
			ActiveBuffer.AddChild(root, left.GetSlotValue());
			result.Tree = left.Host;
			while (true)
			{
				int next = Input.ReadInt(1);
				// The only difference from the guard in ParseRelational is the absence of 76.
				if (next != 64 && next != 65 && next != 78 && next != 93 && next != 94)
				{
					break;
				}
				ILayoutSettings opToken;
				switch (next)
				{
				case 93:
					opToken = (ILayoutSettings)Match(Input, 93, CodeDescriptor115);
					op = BinaryOperator2.Lesser;
					break;
				case 64:
					opToken = (ILayoutSettings)Match(Input, 64, CodeDescriptor116);
					op = BinaryOperator2.Greater;
					break;
				case 94:
					opToken = (ILayoutSettings)Match(Input, 94, CodeDescriptor117);
					op = BinaryOperator2.LesserOrEqual;
					break;
				case 65:
					opToken = (ILayoutSettings)Match(Input, 65, CodeDescriptor118);
					op = BinaryOperator2.GreaterOrEqual;
					break;
				case 78:
					opToken = (ILayoutSettings)Match(Input, 78, CodeDescriptor119);
					op = BinaryOperator2.InstanceOf;
					break;
				default:
					throw new DiagnosticMessage(string.Empty, 34, 0, (IBufferCursor)Input);
				}
				ActiveBuffer.AddChild(root, ActiveBuffer.Create(opToken));
				PushFollowSet(CodeDescriptor120);
				OperandResult right = ParseShift();
				NestingTracker.Depth--;
				ActiveBuffer.AddChild(root, right.GetSlotValue());
				result.Tree = new BinaryNode(op, result.Tree, right.Host);
			}
			result.Second = Input.LookToken(-1);
			result.SetSlotValue(ActiveBuffer.RulePostProcessing(root));
			ActiveBuffer.SetTokenBoundaries(result.GetSlotValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetSlotValue(ActiveBuffer.ErrorNode(Input, (ILayoutSettings)result.First, Input.LookToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Equality level: each operand is a full ParseRelational chain, joined by four operator kinds.
	/// The flat-children layout and the left fold match ParseRelational.
	/// </summary>
	private Cell28 ParseEquality()
	{
		Cell28 result = new Cell28();
		result.First = Input.LookToken(1);
		Checkpoint root = null;
		BinaryOperator2 op = BinaryOperator2.Unknown;
		try
		{
			root = ActiveBuffer.CreateRoot();
			PushFollowSet(CodeDescriptor121);
			Cell51 left = ParseRelational();
			NestingTracker.Depth--;
			ActiveBuffer.AddChild(root, left.GetValue());
			// The relational result's Link51 becomes the starting tree, so a lone relational
			// expression passes through unchanged.
			result.Link28 = left.Link51;
			while (true)
			{
				int next = Input.ReadInt(1);
				if (next != 48 && next != 104 && next != 107 && next != 132)
				{
					break;
				}
				ILayoutSettings opToken;
				switch (next)
				{
				case 48:
					opToken = (ILayoutSettings)Match(Input, 48, CodeDescriptor122);
					op = BinaryOperator2.Equal;
					break;
				case 104:
					opToken = (ILayoutSettings)Match(Input, 104, CodeDescriptor123);
					op = BinaryOperator2.NotEqual;
					break;
				case 132:
					opToken = (ILayoutSettings)Match(Input, 132, CodeDescriptor124);
					op = BinaryOperator2.Same;
					break;
				case 107:
					opToken = (ILayoutSettings)Match(Input, 107, CodeDescriptor125);
					op = BinaryOperator2.NotSame;
					break;
				default:
					throw new DiagnosticMessage(string.Empty, 36, 0, (IBufferCursor)Input);
				}
				ActiveBuffer.AddChild(root, ActiveBuffer.Create(opToken));
				PushFollowSet(CodeDescriptor126);
				// ParseRelational consumes any relational operators before returning. For a == b <
				// c, the right side is Lesser(b, c) and the result is Equal(a, Lesser(b, c)).
				Cell51 right = ParseRelational();
				NestingTracker.Depth--;
				ActiveBuffer.AddChild(root, right.GetValue());
				// For a == b !== c, this gives NotSame(Equal(a, b), c).
				result.Link28 = new BinaryNode(op, result.Link28, right.Link51);
			}
			result.Second = Input.LookToken(-1);
			result.SetValue(ActiveBuffer.RulePostProcessing(root));
			ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetValue(ActiveBuffer.ErrorNode(Input, (ILayoutSettings)result.First, Input.LookToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Same as ParseEquality, but each operand comes from ParseRelationalNoIn. An In token
	/// therefore ends the operand and then this chain, because 76 is not among the four kinds
	/// tested here either.
	/// </summary>
	private EqualityNoInResult ParseEqualityNoIn()
	{
		EqualityNoInResult result = new EqualityNoInResult();
		result.First = Input.LookToken(1);
		Checkpoint root = null;
		BinaryOperator2 op = BinaryOperator2.Unknown;
		try
		{
			root = ActiveBuffer.CreateRoot();
			PushFollowSet(CodeDescriptor127);
			NinthSlot left = ParseRelationalNoIn();
			NestingTracker.Depth--;
			ActiveBuffer.AddChild(root, left.GetSlotValue());
			// The expression tree is read from the child's Tree and stored in Host. Each result
			// type exposes its tree and syntax node under different member names, so these must
			// match the child's type.
			result.Host = left.Tree;
			while (true)
			{
				int next = Input.ReadInt(1);
				if (next != 48 && next != 104 && next != 107 && next != 132)
				{
					break;
				}
				ILayoutSettings opToken;
				switch (next)
				{
				case 48:
					opToken = (ILayoutSettings)Match(Input, 48, CodeDescriptor128);
					op = BinaryOperator2.Equal;
					break;
				case 104:
					opToken = (ILayoutSettings)Match(Input, 104, CodeDescriptor129);
					op = BinaryOperator2.NotEqual;
					break;
				case 132:
					opToken = (ILayoutSettings)Match(Input, 132, CodeDescriptor130);
					op = BinaryOperator2.Same;
					break;
				case 107:
					opToken = (ILayoutSettings)Match(Input, 107, CodeDescriptor131);
					op = BinaryOperator2.NotSame;
					break;
				default:
					throw new DiagnosticMessage(string.Empty, 38, 0, (IBufferCursor)Input);
				}
				ActiveBuffer.AddChild(root, ActiveBuffer.Create(opToken));
				PushFollowSet(CodeDescriptor132);
				NinthSlot right = ParseRelationalNoIn();
				NestingTracker.Depth--;
				ActiveBuffer.AddChild(root, right.GetSlotValue());
				result.Host = new BinaryNode(op, result.Host, right.Tree);
			}
			result.Second = Input.LookToken(-1);
			result.SetSlotValue(ActiveBuffer.RulePostProcessing(root));
			ActiveBuffer.SetTokenBoundaries(result.GetSlotValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetSlotValue(ActiveBuffer.ErrorNode(Input, (ILayoutSettings)result.First, Input.LookToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Bitwise-and level: equality operands joined by kind 7. The tree fold is the same as the
	/// levels below, but the syntax tree is reshaped around each operator through BecomeRoot.
	/// </summary>
	private BitwiseAndResult ParseBitwiseAnd()
	{
		BitwiseAndResult result = new BitwiseAndResult();
		result.First = Input.LookToken(1);
		Checkpoint root = null;
		try
		{
			root = ActiveBuffer.CreateRoot();
			PushFollowSet(BitwiseAndStartSet);
			Cell28 left = ParseEquality();
			NestingTracker.Depth--;
			ActiveBuffer.AddChild(root, left.GetValue());
			result.Link03 = left.Link28;
			// There is only one operator kind here, so the while condition replaces the guard and
			// switch, and there is no default error path.
			while (Input.ReadInt(1) == 7)
			{
				ILayoutSettings opToken = (ILayoutSettings)Match(Input, 7, AndOperatorSet);
				Checkpoint opNode = ActiveBuffer.Create(opToken);
				// The returned node replaces root. The right operand added next, and the final
				// RulePostProcessing and SetTokenBoundaries calls, therefore act on the operator
				// node. Without the assignment, they would keep using the old root.
				root = ActiveBuffer.BecomeRoot(opNode, root);
				PushFollowSet(AndRightSet);
				Cell28 right = ParseEquality();
				NestingTracker.Depth--;
				ActiveBuffer.AddChild(root, right.GetValue());
				// For a & b & c, this gives BitwiseAnd(BitwiseAnd(a, b), c).
				result.Link03 = new BinaryNode(BinaryOperator2.BitwiseAnd, result.Link03, right.Link28);
			}
			result.Second = Input.LookToken(-1);
			result.SetValue(ActiveBuffer.RulePostProcessing(root));
			ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetValue(ActiveBuffer.ErrorNode(Input, (ILayoutSettings)result.First, Input.LookToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Same as ParseBitwiseAnd, but it is built on ParseEqualityNoIn and its own follow sets, so
	/// kind 76 is never taken as an operator anywhere below this level.
	/// </summary>
	private BitwiseAndNoInResult ParseBitwiseAndNoIn()
	{
		BitwiseAndNoInResult result = new BitwiseAndNoInResult();
		result.First = Input.LookToken(1);
		Checkpoint root = null;
		try
		{
			root = ActiveBuffer.CreateRoot();
			PushFollowSet(BitwiseAndNoInStartSet);
			EqualityNoInResult left = ParseEqualityNoIn();
			NestingTracker.Depth--;
			ActiveBuffer.AddChild(root, left.GetSlotValue());
			result.Host = left.Host;
			while (Input.ReadInt(1) == 7)
			{
				ILayoutSettings opToken = (ILayoutSettings)Match(Input, 7, AndNoInOperatorSet);
				Checkpoint opNode = ActiveBuffer.Create(opToken);
				// The same re-rooting as in ParseBitwiseAnd applies: root must take the returned
				// node before the right operand is attached.
				root = ActiveBuffer.BecomeRoot(opNode, root);
				PushFollowSet(AndNoInRightSet);
				EqualityNoInResult right = ParseEqualityNoIn();
				NestingTracker.Depth--;
				ActiveBuffer.AddChild(root, right.GetSlotValue());
				result.Host = new BinaryNode(BinaryOperator2.BitwiseAnd, result.Host, right.Host);
			}
			result.Second = Input.LookToken(-1);
			result.SetSlotValue(ActiveBuffer.RulePostProcessing(root));
			ActiveBuffer.SetTokenBoundaries(result.GetSlotValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetSlotValue(ActiveBuffer.ErrorNode(Input, (ILayoutSettings)result.First, Input.LookToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Bitwise-xor level: operands come from ParseBitwiseAnd and are joined by kind 168. This
	/// result type stores its syntax node through SetSyntax and Syntax instead of SetValue and
	/// GetValue.
	/// </summary>
	private BitwiseXorResult ParseBitwiseXor()
	{
		BitwiseXorResult result = new BitwiseXorResult();
		result.First = Input.LookToken(1);
		Checkpoint root = null;
		try
		{
			root = ActiveBuffer.CreateRoot();
			PushFollowSet(BitwiseXorStartSet);
			BitwiseAndResult left = ParseBitwiseAnd();
			NestingTracker.Depth--;
			ActiveBuffer.AddChild(root, left.GetValue());
			// The child's tree is read from Link03 and kept here in Symbol.
			result.Symbol = left.Link03;
			while (Input.ReadInt(1) == 168)
			{
				ILayoutSettings opToken = (ILayoutSettings)Match(Input, 168, CodeDescriptor140);
				Checkpoint opNode = ActiveBuffer.Create(opToken);
				// The operator node becomes the new root, as in ParseBitwiseAnd.
				root = ActiveBuffer.BecomeRoot(opNode, root);
				PushFollowSet(CodeDescriptor141);
				BitwiseAndResult right = ParseBitwiseAnd();
				NestingTracker.Depth--;
				ActiveBuffer.AddChild(root, right.GetValue());
				// Operands already include their own & operators. For a ^ b & c, the right side is
				// BitwiseAnd(b, c), giving BitwiseXOr(a, BitwiseAnd(b, c)).
				result.Symbol = new BinaryNode(BinaryOperator2.BitwiseXOr, result.Symbol, right.Link03);
			}
			result.Second = Input.LookToken(-1);
			result.SetSyntax(ActiveBuffer.RulePostProcessing(root));
			ActiveBuffer.SetTokenBoundaries(result.Syntax(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetSyntax(ActiveBuffer.ErrorNode(Input, (ILayoutSettings)result.First, Input.LookToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Same as ParseBitwiseXor, but every operand comes from ParseBitwiseAndNoIn. This keeps the
	/// chain free of In operators through the levels below.
	/// </summary>
	private BitwiseXorNoInResult ParseBitwiseXorNoIn()
	{
		BitwiseXorNoInResult result = new BitwiseXorNoInResult();
		result.First = Input.LookToken(1);
		Checkpoint root = null;
		try
		{
			root = ActiveBuffer.CreateRoot();
			PushFollowSet(BitwiseXorNoInStartSet);
			BitwiseAndNoInResult left = ParseBitwiseAndNoIn();
			NestingTracker.Depth--;
			ActiveBuffer.AddChild(root, left.GetSlotValue());
			result.Tree = left.Host;
			// Loop ends on the first token that is not kind 168, leaving it in the input.
			while (Input.ReadInt(1) == 168)
			{
				ILayoutSettings opToken = (ILayoutSettings)Match(Input, 168, CodeDescriptor143);
				Checkpoint opNode = ActiveBuffer.Create(opToken);
				root = ActiveBuffer.BecomeRoot(opNode, root);
				PushFollowSet(CodeDescriptor144);
				BitwiseAndNoInResult right = ParseBitwiseAndNoIn();
				NestingTracker.Depth--;
				ActiveBuffer.AddChild(root, right.GetSlotValue());
				// The tree is kept in Tree here, which ParseBitwiseOrNoIn later reads back from
				// the same field.
				result.Tree = new BinaryNode(BinaryOperator2.BitwiseXOr, result.Tree, right.Host);
			}
			result.Second = Input.LookToken(-1);
			result.SetValue(ActiveBuffer.RulePostProcessing(root));
			ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetValue(ActiveBuffer.ErrorNode(Input, (ILayoutSettings)result.First, Input.LookToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Bitwise-or level and top of this group: operands from ParseBitwiseXor, joined by kind 113.
	/// This is the same re-rooting pattern as the lower bitwise levels.
	/// </summary>
	private BitwiseOrResult ParseBitwiseOr()
	{
		BitwiseOrResult result = new BitwiseOrResult();
		result.First = Input.LookToken(1);
		Checkpoint root = null;
		try
		{
			root = ActiveBuffer.CreateRoot();
			PushFollowSet(BitwiseOrStartSet);
			BitwiseXorResult left = ParseBitwiseXor();
			NestingTracker.Depth--;
			// The xor result exposes its syntax node as Syntax(), so that accessor is used here
			// instead of GetValue.
			ActiveBuffer.AddChild(root, left.Syntax());
			result.Symbol = left.Symbol;
			while (Input.ReadInt(1) == 113)
			{
				ILayoutSettings opToken = (ILayoutSettings)Match(Input, 113, CodeDescriptor146);
				Checkpoint opNode = ActiveBuffer.Create(opToken);
				root = ActiveBuffer.BecomeRoot(opNode, root);
				PushFollowSet(CodeDescriptor147);
				BitwiseXorResult right = ParseBitwiseXor();
				NestingTracker.Depth--;
				ActiveBuffer.AddChild(root, right.Syntax());
				// For a | b ^ c | d, the first pass gives BitwiseOr(a, BitwiseXOr(b, c)) and the
				// second wraps it with d on the right.
				result.Symbol = new BinaryNode(BinaryOperator2.BitwiseOr, result.Symbol, right.Symbol);
			}
			result.Second = Input.LookToken(-1);
			result.SetSyntax(ActiveBuffer.RulePostProcessing(root));
			ActiveBuffer.SetTokenBoundaries(result.Syntax(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			// As at the other levels, the error node replaces the syntax value while Symbol keeps
			// any partial tree.
			result.SetSyntax(ActiveBuffer.ErrorNode(Input, (ILayoutSettings)result.First, Input.LookToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Top of the NoIn path. Every level beneath it calls only the NoIn variants, so none of them
	/// accepts kind 76 as an operator. That token is left for whoever called this method.
	/// </summary>
	private BitwiseOrNoInResult ParseBitwiseOrNoIn()
	{
		BitwiseOrNoInResult result = new BitwiseOrNoInResult();
		result.First = Input.LookToken(1);
		Checkpoint root = null;
		try
		{
			root = ActiveBuffer.CreateRoot();
			PushFollowSet(BitwiseOrNoInStartSet);
			BitwiseXorNoInResult left = ParseBitwiseXorNoIn();
			NestingTracker.Depth--;
			ActiveBuffer.AddChild(root, left.GetValue());
			// The child's tree is read from Tree and stored in Symbol, matching the member names
			// of the two result types.
			result.Symbol = left.Tree;
			while (Input.ReadInt(1) == 113)
			{
				ILayoutSettings opToken = (ILayoutSettings)Match(Input, 113, CodeDescriptor149);
				Checkpoint opNode = ActiveBuffer.Create(opToken);
				root = ActiveBuffer.BecomeRoot(opNode, root);
				PushFollowSet(CodeDescriptor150);
				BitwiseXorNoInResult right = ParseBitwiseXorNoIn();
				NestingTracker.Depth--;
				ActiveBuffer.AddChild(root, right.GetValue());
				// This is the same left fold as ParseBitwiseOr, with operands built from
				// ParseBitwiseXorNoIn.
				result.Symbol = new BinaryNode(BinaryOperator2.BitwiseOr, result.Symbol, right.Tree);
			}
			result.Second = Input.LookToken(-1);
			result.SetSyntax(ActiveBuffer.RulePostProcessing(root));
			ActiveBuffer.SetTokenBoundaries(result.Syntax(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			// On failure, Synchronize runs before the error node is built, so that node's end
			// token reflects where recovery left the input.
			result.SetSyntax(ActiveBuffer.ErrorNode(Input, (ILayoutSettings)result.First, Input.LookToken(-1), ex));
		}
		return result;
	}
}
