internal sealed partial class ExpressionParser2 : ProxyNode
{
	/// <summary>
	/// Parses a rule led by token type 30 with an optional name (token type 69), then a sub-rule
	/// via ParseAtom. It records the first lookahead token before anything is consumed, builds a
	/// subtree rooted at the matched 30 token, and returns a Cell22 whose Link22 carries the name
	/// as its label. If no name is present, the label stays the empty string. On a ParseException
	/// the result still comes back, holding an error node instead of the subtree.
	/// </summary>
	private ExpressionParser2.Cell22 ParseLabel()
	{
		ExpressionParser2.Cell22 result = new ExpressionParser2.Cell22();
		// Record the first lookahead token before consuming anything; it is the start of the token
		// span stored at the end and the start of the error node's span on failure.
		result.set_First(Input.ReadToken(1));
		Checkpoint root = null;
		ILayoutSettings name = null;
		ILayoutSettings next = null;
		Checkpoint nameNode = null;
		Checkpoint nextNode = null;
		string text = string.Empty;
		try
		{
			// Starting from an empty root and calling BecomeRoot makes the matched keyword the
			// subtree's root, so later AddChild calls hang children under that token.
			root = ActiveBuffer.CreateEmpty();
			next = (ILayoutSettings)Match(Input, 30, CodeDescriptor275);
			nextNode = ActiveBuffer.Create(next);
			root = ActiveBuffer.BecomeRoot(nextNode, root);
			// Trivia is attached only when the optional name follows; it runs before the choice
			// below, which reads the same lookahead.
			if (Input.ReadInt(1) == 69)
			{
				AttachPrecedingTrivia(null);
			}
			// Alternative 2 means "skip the optional name". It changes to 1 only when the next
			// token type is 69, so with any other lookahead the name is left out and parsing goes
			// straight to ParseAtom.
			int num = 2;
			int num2 = Input.ReadInt(1);
			if (num2 == 69)
			{
				num = 1;
			}
			int num3 = num;
			if (num3 == 1)
			{
				name = (ILayoutSettings)Match(Input, 69, CodeDescriptor276);
				nameNode = ActiveBuffer.Create(name);
				ActiveBuffer.AddChild(root, nameNode);
				// The name text is kept for the label set after ParseAtom; without a name, text
				// keeps its empty-string start value.
				text = name.GetFamilyName();
			}
			// Each PushFollowSet before a sub-rule is paired with a NestingTracker.Depth decrement
			// after it returns; keep the two paired when adding or moving sub-rule calls.
			PushFollowSet(CodeDescriptor277);
			ParseAtom();
			NestingTracker.Depth--;
			result.Link22 = new VisitableNode3();
			result.Link22.SetLabel(text);
			// ReadToken(-1) after the sub-rules gives the last consumed token, which closes the
			// span recorded by SetTokenBoundaries.
			result.set_Second(Input.ReadToken(-1));
			result.SetValue(ActiveBuffer.PostProcess(root));
			ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.get_First(), (ILayoutSettings)result.get_Second());
		}
		catch (ParseException ex)
		{
			// Recovery order matters: report first, then Synchronize skips input, then the error
			// node covers everything from the first token to the last consumed one, including the
			// skipped tokens.
			Report(ex);
			Synchronize(Input, ex);
			result.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.get_First(), Input.ReadToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Same shape as ParseLabel, but the leading token type is 15 and the label goes onto a
	/// VisitorAcceptor stored in Provider, with the tree kept through SetSlotValue.
	/// </summary>
	private ExpressionParser2.ClassResult ParseLiteral2()
	{
		ExpressionParser2.ClassResult result = new ExpressionParser2.ClassResult();
		result.set_First(Input.ReadToken(1));
		Checkpoint root = null;
		ILayoutSettings name = null;
		ILayoutSettings next = null;
		Checkpoint nameNode = null;
		Checkpoint nextNode = null;
		string text = string.Empty;
		try
		{
			root = ActiveBuffer.CreateEmpty();
			next = (ILayoutSettings)Match(Input, 15, CodeDescriptor278);
			nextNode = ActiveBuffer.Create(next);
			root = ActiveBuffer.BecomeRoot(nextNode, root);
			if (Input.ReadInt(1) == 69)
			{
				AttachPrecedingTrivia(null);
			}
			int num = 2;
			int num2 = Input.ReadInt(1);
			if (num2 == 69)
			{
				num = 1;
			}
			int num3 = num;
			if (num3 == 1)
			{
				name = (ILayoutSettings)Match(Input, 69, CodeDescriptor279);
				nameNode = ActiveBuffer.Create(name);
				ActiveBuffer.AddChild(root, nameNode);
				text = name.GetFamilyName();
			}
			PushFollowSet(CodeDescriptor280);
			ParseAtom();
			NestingTracker.Depth--;
			result.Provider = new VisitorAcceptor();
			result.Provider.SetLabel(text);
			result.set_Second(Input.ReadToken(-1));
			result.SetSlotValue(ActiveBuffer.PostProcess(root));
			ActiveBuffer.SetTokenBoundaries(result.GetSlotValue(), (ILayoutSettings)result.get_First(), (ILayoutSettings)result.get_Second());
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetSlotValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.get_First(), Input.ReadToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Parses token type 130, an optional expression list, and then an atom. Link29 is created
	/// before the try block, so callers get a non-null ScoreRef even when parsing fails or the list
	/// is absent; the list's Link02 is copied into it with Assign.
	/// </summary>
	private ExpressionParser2.CallResult ParseParameterList2()
	{
		int num;
		ExpressionParser2.CallResult result = new ExpressionParser2.CallResult();
		result.set_First(Input.ReadToken(1));
		Checkpoint root = null;
		ILayoutSettings next = null;
		ExpressionParser2.ValueResult expressionList = null;
		Checkpoint nextNode = null;
		result.Link29 = new ScoreRef();
		try
		{
			root = ActiveBuffer.CreateEmpty();
			next = (ILayoutSettings)Match(Input, 130, CodeDescriptor281);
			nextNode = ActiveBuffer.Create(next);
			root = ActiveBuffer.BecomeRoot(nextNode, root);
			// Unlike ParseLabel, trivia is attached here every time, whether or not an expression
			// list follows.
			AttachPrecedingTrivia(null);
			int num2 = 2;
			num = Input.ReadInt(1);
			// The expression list is parsed only when the lookahead is one of these 24 token
			// types; any other token skips it. For example, a lookahead of 69 selects alternative
			// 1, while 130 leaves num2 at 2.
			switch (num)
			{
			case 5:
			case 33:
			case 36:
			case 38:
			case 54:
			case 62:
			case 68:
			case 69:
			case 77:
			case 81:
			case 85:
			case 86:
			case 91:
			case 105:
			case 106:
			case 108:
			case 112:
			case 129:
			case 145:
			case 146:
			case 152:
			case 156:
			case 158:
			case 162:
				num2 = 1;
				break;
			}
			int num3 = num2;
			if (num3 == 1)
			{
				PushFollowSet(CodeDescriptor282);
				expressionList = ParseExpressionList();
				NestingTracker.Depth--;
				ActiveBuffer.AddChild(root, expressionList.GetValue());
				result.Link29.Assign(expressionList.Link02);
			}
			PushFollowSet(CodeDescriptor283);
			ParseAtom();
			NestingTracker.Depth--;
			result.set_Second(Input.ReadToken(-1));
			result.SetValue(ActiveBuffer.PostProcess(root));
			ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.get_First(), (ILayoutSettings)result.get_Second());
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.get_First(), Input.ReadToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Parses token 167, token 91, an expression list, token 131 and a statement. The 167 token is
	/// the root, and both sub-results go into a BindingEntry built from the list's Link02 and the
	/// statement's Statement.
	/// </summary>
	private ExpressionParser2.BindingNode ParseBinding()
	{
		ExpressionParser2.BindingNode result = new ExpressionParser2.BindingNode();
		result.set_First(Input.ReadToken(1));
		Checkpoint root = null;
		ILayoutSettings next = null;
		ExpressionParser2.ValueResult expressionList = null;
		ExpressionParser2.ItemNode statement = null;
		Checkpoint nextNode = null;
		try
		{
			root = ActiveBuffer.CreateEmpty();
			next = (ILayoutSettings)Match(Input, 167, BindingTerminal);
			nextNode = ActiveBuffer.Create(next);
			root = ActiveBuffer.BecomeRoot(nextNode, root);
			// Tokens 91 and 131 are matched only to consume them; they are not added to the tree.
			_ = (ILayoutSettings)Match(Input, 91, BindingSeparator);
			PushFollowSet(BindingLeftStart);
			expressionList = ParseExpressionList();
			NestingTracker.Depth--;
			ActiveBuffer.AddChild(root, expressionList.GetValue());
			_ = (ILayoutSettings)Match(Input, 131, BindingArrow);
			PushFollowSet(BindingRightStart);
			statement = ParseStatement3();
			NestingTracker.Depth--;
			ActiveBuffer.AddChild(root, statement.Syntax());
			// The entry is built only after both sub-rules return, so an exception thrown in
			// between leaves Statement unset.
			result.Statement = new BindingEntry(expressionList.Link02, statement.Statement);
			result.set_Second(Input.ReadToken(-1));
			result.SetSyntax(ActiveBuffer.PostProcess(root));
			ActiveBuffer.SetTokenBoundaries(result.Syntax(), (ILayoutSettings)result.get_First(), (ILayoutSettings)result.get_Second());
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetSyntax(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.get_First(), Input.ReadToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Parses a fixed prefix (149, 91, expression list, 131, 85), then a loop of optional parts,
	/// then the closing token 125. Unlike most rules here, every matched token is added as a plain
	/// child of an empty root rather than made the root. Results collect in a NameNode that Link40
	/// refers to, created before the try so it exists even on failure.
	/// </summary>
	private ExpressionParser2.ArgumentListNode ParseArgumentList2()
	{
		ExpressionParser2.ArgumentListNode result = new ExpressionParser2.ArgumentListNode();
		result.set_First(Input.ReadToken(1));
		Checkpoint root = null;
		ILayoutSettings next = null;
		ILayoutSettings next2 = null;
		ILayoutSettings next3 = null;
		ILayoutSettings next4 = null;
		ILayoutSettings next5 = null;
		ExpressionParser2.ValueResult expressionList = null;
		ExpressionParser2.Cell34 sequence = null;
		ExpressionParser2.DeclarationListNode declarations = null;
		Checkpoint terminalNode = null;
		Checkpoint separatorNode = null;
		Checkpoint arrowNode = null;
		Checkpoint secondNode = null;
		Checkpoint endNode = null;
		NameNode nameNode = new NameNode();
		result.Link40 = nameNode;
		// Counts how many sequences (token type 37) have been parsed; the loop uses it to allow at
		// most one.
		int num = 0;
		try
		{
			root = ActiveBuffer.CreateEmpty();
			next = (ILayoutSettings)Match(Input, 149, ArgumentsTerminal);
			terminalNode = ActiveBuffer.Create(next);
			ActiveBuffer.AddChild(root, terminalNode);
			next2 = (ILayoutSettings)Match(Input, 91, ArgumentsSeparator);
			separatorNode = ActiveBuffer.Create(next2);
			ActiveBuffer.AddChild(root, separatorNode);
			PushFollowSet(ArgumentsFirstStart);
			expressionList = ParseExpressionList();
			NestingTracker.Depth--;
			ActiveBuffer.AddChild(root, expressionList.GetValue());
			nameNode.SetTarget((expressionList != null) ? expressionList.Link02 : null);
			next3 = (ILayoutSettings)Match(Input, 131, ArgumentsArrow);
			arrowNode = ActiveBuffer.Create(next3);
			ActiveBuffer.AddChild(root, arrowNode);
			next4 = (ILayoutSettings)Match(Input, 85, ArgumentsSecond);
			secondNode = ActiveBuffer.Create(next4);
			ActiveBuffer.AddChild(root, secondNode);
			int num2;
			// Alternative 1 takes a sequence only while none has been parsed, alternative 2 takes
			// any number of declaration lists led by 21, and anything else ends the loop. For the
			// input 37, 21, 21, 125: the first pass parses the sequence (num becomes 1), the next
			// two parse declaration lists, and 125 falls to alternative 3 and exits. A second 37
			// also exits, leaving Match to expect 125.
			while (true)
			{
				num2 = 3;
				int num3 = Input.ReadInt(1);
				// The num == 0 test is part of the choice itself, so once a sequence has been
				// parsed, a later 37 is not treated as another one.
				if (num3 == 37 && num == 0)
				{
					num2 = 1;
				}
				else if (num3 == 21)
				{
					num2 = 2;
				}
				int num4 = num2;
				if (num4 == 1)
				{
					if (num != 0)
					{
						throw new NamedPair((IBufferCursor)Input, StringTable5.Lookup(-844375603), StringTable5.Lookup(-844375577));
					}
					PushFollowSet(ArgumentsItemStart);
					sequence = ParseSequence();
					NestingTracker.Depth--;
					ActiveBuffer.AddChild(root, sequence.GetValue());
					num++;
					nameNode.SetSequence((sequence != null) ? sequence.Link34 : null);
					continue;
				}
				// Any alternative other than 1 or 2 is 3, the loop's exit.
				if (num4 != 2)
				{
					break;
				}
				PushFollowSet(ArgumentsItemNext);
				declarations = ParseDeclarationList();
				NestingTracker.Depth--;
				ActiveBuffer.AddChild(root, declarations.GetSlotValue());
				// Declaration contexts are added in source order; if ParseDeclarationList returned
				// null, a null entry is added.
				nameNode.GetDeclarations().Add((declarations != null) ? declarations.Context : null);
			}
			// After the loop, the lookahead must be token type 125 to close the list.
			next5 = (ILayoutSettings)Match(Input, 125, ArgumentsEnd);
			endNode = ActiveBuffer.Create(next5);
			ActiveBuffer.AddChild(root, endNode);
			result.set_Second(Input.ReadToken(-1));
			result.SetValue(ActiveBuffer.PostProcess(root));
			ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.get_First(), (ILayoutSettings)result.get_Second());
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.get_First(), Input.ReadToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Parses token 21 as the root, an expression list used as the context key, token 27, and then
	/// zero or more statements appended to the context body in order. Context is created before the
	/// try, so it exists even when parsing fails.
	/// </summary>
	private ExpressionParser2.DeclarationListNode ParseDeclarationList()
	{
		int num;
		ExpressionParser2.DeclarationListNode result = new ExpressionParser2.DeclarationListNode();
		result.set_First(Input.ReadToken(1));
		Checkpoint root = null;
		ILayoutSettings next = null;
		ExpressionParser2.ValueResult expressionList = null;
		ExpressionParser2.ItemNode statement = null;
		Checkpoint nextNode = null;
		result.Context = new SlotContext();
		try
		{
			root = ActiveBuffer.CreateEmpty();
			next = (ILayoutSettings)Match(Input, 21, CodeDescriptor297);
			nextNode = ActiveBuffer.Create(next);
			root = ActiveBuffer.BecomeRoot(nextNode, root);
			PushFollowSet(CodeDescriptor298);
			expressionList = ParseExpressionList();
			NestingTracker.Depth--;
			ActiveBuffer.AddChild(root, expressionList.GetValue());
			SlotContext context = result.Context;
			Node key;
			if (expressionList != null)
			{
				key = expressionList.Link02;
			}
			else
			{
				key = null;
			}
			context.SetKey(key);
			// Token 27 is consumed but not added to the tree.
			_ = (ILayoutSettings)Match(Input, 27, CodeDescriptor299);
			// Statements continue while the lookahead is in this 37-member start set. The set does
			// not contain 21, 37 or 125, so inside ParseArgumentList2 the body ends at the next
			// declaration list, sequence or closing token, and control returns to that loop.
			for (;;)
			{
				int num2 = 2;
				num = Input.ReadInt(1);
				switch (num)
				{
				case 5:
				case 15:
				case 30:
				case 33:
				case 36:
				case 38:
				case 41:
				case 54:
				case 59:
				case 62:
				case 68:
				case 69:
				case 73:
				case 77:
				case 81:
				case 85:
				case 86:
				case 91:
				case 105:
				case 106:
				case 108:
				case 112:
				case 129:
				case 130:
				case 133:
				case 145:
				case 146:
				case 149:
				case 152:
				case 153:
				case 156:
				case 157:
				case 158:
				case 161:
				case 162:
				case 165:
				case 167:
					num2 = 1;
					break;
				}
				if (num2 != 1)
				{
					break;
				}
				PushFollowSet(CodeDescriptor300);
				statement = ParseStatement3();
				NestingTracker.Depth--;
				ActiveBuffer.AddChild(root, statement.Syntax());
				// AddLast keeps statements in source order; a body with no statements is allowed
				// when the first lookahead is outside the set.
				result.Context.GetBody().GetItems().AddLast((statement != null) ? statement.Statement : null);
			}
			result.set_Second(Input.ReadToken(-1));
			result.SetSlotValue(ActiveBuffer.PostProcess(root));
			ActiveBuffer.SetTokenBoundaries(result.GetSlotValue(), (ILayoutSettings)result.get_First(), (ILayoutSettings)result.get_Second());
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetSlotValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.get_First(), Input.ReadToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Parses token 37 as the root, then token 27 (consumed, not added), then the same statement
	/// loop as ParseDeclarationList, appending each Statement to Link34's items.
	/// </summary>
	private ExpressionParser2.Cell34 ParseSequence()
	{
		int num;
		ExpressionParser2.Cell34 result = new ExpressionParser2.Cell34();
		result.set_First(Input.ReadToken(1));
		Checkpoint root = null;
		ILayoutSettings next = null;
		ExpressionParser2.ItemNode statement = null;
		Checkpoint nextNode = null;
		// Link34 is created before the try, so the block exists, possibly empty, even when no
		// statement or an error follows.
		result.Link34 = new BlockNode5();
		try
		{
			root = ActiveBuffer.CreateEmpty();
			next = (ILayoutSettings)Match(Input, 37, CodeDescriptor301);
			nextNode = ActiveBuffer.Create(next);
			root = ActiveBuffer.BecomeRoot(nextNode, root);
			_ = (ILayoutSettings)Match(Input, 27, CodeDescriptor302);
			// This uses the same 37-token start set as ParseDeclarationList, so both bodies stop
			// at the same tokens.
			for (;;)
			{
				int num2 = 2;
				num = Input.ReadInt(1);
				switch (num)
				{
				case 5:
				case 15:
				case 30:
				case 33:
				case 36:
				case 38:
				case 41:
				case 54:
				case 59:
				case 62:
				case 68:
				case 69:
				case 73:
				case 77:
				case 81:
				case 85:
				case 86:
				case 91:
				case 105:
				case 106:
				case 108:
				case 112:
				case 129:
				case 130:
				case 133:
				case 145:
				case 146:
				case 149:
				case 152:
				case 153:
				case 156:
				case 157:
				case 158:
				case 161:
				case 162:
				case 165:
				case 167:
					num2 = 1;
					break;
				}
				if (num2 != 1)
				{
					break;
				}
				PushFollowSet(CodeDescriptor303);
				statement = ParseStatement3();
				NestingTracker.Depth--;
				ActiveBuffer.AddChild(root, statement.Syntax());
				result.Link34.GetItems().AddLast((statement != null) ? statement.Statement : null);
			}
			result.set_Second(Input.ReadToken(-1));
			result.SetValue(ActiveBuffer.PostProcess(root));
			ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.get_First(), (ILayoutSettings)result.get_Second());
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.get_First(), Input.ReadToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Parses a name (69), token 27 and a statement; both tokens become plain children of an empty
	/// root. The statement returned by ParseStatement3 is then labelled with the name.
	/// </summary>
	private ExpressionParser2.AnnotationNode ParseAnnotation()
	{
		ExpressionParser2.AnnotationNode result = new ExpressionParser2.AnnotationNode();
		result.set_First(Input.ReadToken(1));
		Checkpoint root = null;
		ILayoutSettings next = null;
		ExpressionParser2.ItemNode statement = null;
		ILayoutSettings next2 = null;
		Checkpoint nextNode = null;
		Checkpoint separatorNode = null;
		try
		{
			root = ActiveBuffer.CreateEmpty();
			next = (ILayoutSettings)Match(Input, 69, AnnotationTerminal);
			nextNode = ActiveBuffer.Create(next);
			ActiveBuffer.AddChild(root, nextNode);
			next2 = (ILayoutSettings)Match(Input, 27, AnnotationSeparator);
			separatorNode = ActiveBuffer.Create(next2);
			ActiveBuffer.AddChild(root, separatorNode);
			PushFollowSet(AnnotationStart);
			statement = ParseStatement3();
			NestingTracker.Depth--;
			ActiveBuffer.AddChild(root, statement.Syntax());
			result.Link55 = statement.Statement;
			// SetLabel changes the statement object from ParseStatement3 itself; Link55 refers to
			// that same object, not to a wrapper.
			result.Link55.SetLabel(next.GetFamilyName());
			result.set_Second(Input.ReadToken(-1));
			result.SetSlotValue(ActiveBuffer.PostProcess(root));
			ActiveBuffer.SetTokenBoundaries(result.GetSlotValue(), (ILayoutSettings)result.get_First(), (ILayoutSettings)result.get_Second());
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetSlotValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.get_First(), Input.ReadToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Parses token 153 as the root, attaches trivia, parses an expression list wrapped in a
	/// TargetHolder2, and then an atom.
	/// </summary>
	private ExpressionParser2.Cell48 ParseReference()
	{
		ExpressionParser2.Cell48 result = new ExpressionParser2.Cell48();
		result.set_First(Input.ReadToken(1));
		Checkpoint root = null;
		ILayoutSettings next = null;
		ExpressionParser2.ValueResult expressionList = null;
		Checkpoint nextNode = null;
		try
		{
			root = ActiveBuffer.CreateEmpty();
			next = (ILayoutSettings)Match(Input, 153, CodeDescriptor307);
			nextNode = ActiveBuffer.Create(next);
			root = ActiveBuffer.BecomeRoot(nextNode, root);
			AttachPrecedingTrivia(null);
			PushFollowSet(CodeDescriptor308);
			expressionList = ParseExpressionList();
			NestingTracker.Depth--;
			ActiveBuffer.AddChild(root, expressionList.GetValue());
			// The holder is built before ParseAtom runs, so it is set even if the atom then fails
			// and the catch replaces the tree with an error node.
			result.Link48 = new TargetHolder2(expressionList.Link02);
			PushFollowSet(CodeDescriptor309);
			ParseAtom();
			NestingTracker.Depth--;
			result.set_Second(Input.ReadToken(-1));
			result.SetValue(ActiveBuffer.PostProcess(root));
			ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.get_First(), (ILayoutSettings)result.get_Second());
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.get_First(), Input.ReadToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Parses token 157 as the root and a block stored as Body's expression, then requires either
	/// type arguments (22) with an optional suffix (57), or a suffix alone. Body is created before
	/// the try and filled step by step as each part succeeds.
	/// </summary>
	private ExpressionParser2.ConditionResult ParseQualifiedName()
	{
		ExpressionParser2.ConditionResult result = new ExpressionParser2.ConditionResult();
		result.set_First(Input.ReadToken(1));
		Checkpoint root = null;
		ILayoutSettings next = null;
		ExpressionParser2.BlockResult block = null;
		ExpressionParser2.Cell24 typeArguments = null;
		ExpressionParser2.Cell23 suffix = null;
		ExpressionParser2.Cell23 suffix2 = null;
		Checkpoint nextNode = null;
		result.Body = new VisitorNode();
		try
		{
			root = ActiveBuffer.CreateEmpty();
			next = (ILayoutSettings)Match(Input, 157, CodeDescriptor310);
			nextNode = ActiveBuffer.Create(next);
			root = ActiveBuffer.BecomeRoot(nextNode, root);
			PushFollowSet(CodeDescriptor311);
			block = ParseBlock();
			NestingTracker.Depth--;
			ActiveBuffer.AddChild(root, block.GetValue());
			result.Body.SetExpression(block.Link21);
			int num = 2;
			int num2 = Input.ReadInt(1);
			// Lookahead 22 selects type arguments; 57 selects a bare suffix; any other token
			// raises a DiagnosticMessage with code 82 instead of choosing a default.
			if (num2 != 22)
			{
				if (num2 != 57)
				{
					throw new DiagnosticMessage("", 82, 0, (IBufferCursor)Input);
				}
				num = 2;
			}
			else
			{
				num = 1;
			}
			int num3 = num;
			// Alternative 2 reaches this point only from lookahead 57, so the suffix branch runs
			// whenever the type-argument branch does not.
			if (num3 != 1)
			{
				if (num3 == 2)
				{
					PushFollowSet(CodeDescriptor314);
					suffix2 = ParseSuffix();
					NestingTracker.Depth--;
					ActiveBuffer.AddChild(root, suffix2.GetValue());
					result.Body.SetContext(suffix2.Link23);
				}
			}
			else
			{
				PushFollowSet(CodeDescriptor312);
				typeArguments = ParseTypeArguments();
				NestingTracker.Depth--;
				ActiveBuffer.AddChild(root, typeArguments.GetValue());
				result.Body.SetOptions(typeArguments.Link24);
				// After the type arguments, the suffix is optional and is parsed only when the
				// next token type is 57.
				int num4 = 2;
				int num5 = Input.ReadInt(1);
				if (num5 == 57)
				{
					num4 = 1;
				}
				int num6 = num4;
				if (num6 == 1)
				{
					PushFollowSet(CodeDescriptor313);
					suffix = ParseSuffix();
					NestingTracker.Depth--;
					ActiveBuffer.AddChild(root, suffix.GetValue());
					result.Body.SetContext(suffix.Link23);
				}
			}
			result.set_Second(Input.ReadToken(-1));
			result.SetSyntax(ActiveBuffer.PostProcess(root));
			ActiveBuffer.SetTokenBoundaries(result.Syntax(), (ILayoutSettings)result.get_First(), (ILayoutSettings)result.get_Second());
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetSyntax(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.get_First(), Input.ReadToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Parses token 22 as the root, token 91, a name (69) kept as a child, token 131 and a block,
	/// then pairs the name text and the block's Link21 in a NamedTarget. Tokens 91 and 131 are
	/// consumed but not added to the tree.
	/// </summary>
	private ExpressionParser2.Cell24 ParseTypeArguments()
	{
		ExpressionParser2.Cell24 result = new ExpressionParser2.Cell24();
		result.set_First(Input.ReadToken(1));
		Checkpoint root = null;
		ILayoutSettings next = null;
		ExpressionParser2.BlockResult block = null;
		ILayoutSettings next2 = null;
		Checkpoint nameNode = null;
		Checkpoint nextNode = null;
		try
		{
			root = ActiveBuffer.CreateEmpty();
			next2 = (ILayoutSettings)Match(Input, 22, CodeDescriptor315);
			nextNode = ActiveBuffer.Create(next2);
			root = ActiveBuffer.BecomeRoot(nextNode, root);
			_ = (ILayoutSettings)Match(Input, 91, CodeDescriptor316);
			next = (ILayoutSettings)Match(Input, 69, CodeDescriptor317);
			nameNode = ActiveBuffer.Create(next);
			ActiveBuffer.AddChild(root, nameNode);
			_ = (ILayoutSettings)Match(Input, 131, CodeDescriptor318);
			PushFollowSet(CodeDescriptor319);
			block = ParseBlock();
			NestingTracker.Depth--;
			ActiveBuffer.AddChild(root, block.GetValue());
			// The null checks let a null name token or a null block give null parts instead of
			// failing during construction.
			result.Link24 = new NamedTarget((next != null) ? next.GetFamilyName() : null, (block != null) ? block.Link21 : null);
			result.set_Second(Input.ReadToken(-1));
			result.SetValue(ActiveBuffer.PostProcess(root));
			ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.get_First(), (ILayoutSettings)result.get_Second());
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.get_First(), Input.ReadToken(-1), ex));
		}
		return result;
	}

	/// <summary>
	/// Parses token 57 as the root followed by a block, and wraps the block's Link21 in a KeyRef;
	/// ParseQualifiedName uses it in both of its branches.
	/// </summary>
	private ExpressionParser2.Cell23 ParseSuffix()
	{
		ExpressionParser2.Cell23 result = new ExpressionParser2.Cell23();
		result.set_First(Input.ReadToken(1));
		Checkpoint root = null;
		ILayoutSettings next = null;
		ExpressionParser2.BlockResult block = null;
		Checkpoint nextNode = null;
		try
		{
			root = ActiveBuffer.CreateEmpty();
			next = (ILayoutSettings)Match(Input, 57, CodeDescriptor320);
			nextNode = ActiveBuffer.Create(next);
			root = ActiveBuffer.BecomeRoot(nextNode, root);
			PushFollowSet(CodeDescriptor321);
			block = ParseBlock();
			NestingTracker.Depth--;
			ActiveBuffer.AddChild(root, block.GetValue());
			result.Link23 = new KeyRef((block != null) ? block.Link21 : null);
			result.set_Second(Input.ReadToken(-1));
			result.SetValue(ActiveBuffer.PostProcess(root));
			ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.get_First(), (ILayoutSettings)result.get_Second());
		}
		catch (ParseException ex)
		{
			Report(ex);
			Synchronize(Input, ex);
			result.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.get_First(), Input.ReadToken(-1), ex));
		}
		return result;
	}
}
