internal sealed partial class GrammarParser2 : OperatorWrapper
{
	/// <summary>
	/// Parses a tag that opens with token type 52 and closes with token type 47, with one operand
	/// in between. Any number of type-62 tokens may appear on either side of the operand. Each
	/// matched token and the operand's tree are attached under one root in the order they are read.
	/// That root becomes the node's key.
	/// </summary>
	private GrammarParser2.ObjectSlot17 ParseStructTag()
	{
		// The result node is always returned, even after a syntax error; the catch block then
		// stores an error subtree as its key instead of the parsed one.
		GrammarParser2.ObjectSlot17 node = new GrammarParser2.ObjectSlot17();
		// The first token not yet consumed is recorded as the start of this rule's span; the call
		// at the end pairs it with the last consumed token.
		node.SetState(this.Inner.LookToken(1));
		object root = null;
		Token2 head = null;
		Token2 leading = null;
		Token2 trailing = null;
		Token2 closing = null;
		GrammarParser2.OperandNode operand = null;
		object headNode = null;
		object leadingNode = null;
		object trailingNode = null;
		object closingNode = null;
		try
		{
			// All children read below are attached to this root through Assign, and Resolve turns
			// it into the final subtree.
			root = this.fomh.CreateRoot();
			// Expect fails on any token other than type 52, which sends control to the catch block
			// before anything else is consumed by this rule.
			head = (Token2)this.Expect(this.Inner, 52, GrammarParser2.foum);
			headNode = this.fomh.GetValue(head);
			this.fomh.Assign(root, headNode);
			// Zero-or-more loop: it runs only while the next token is type 62, so input with no
			// such tokens goes straight to the operand.
			while (true)
			{
				int alt = 2;
				if (this.Inner.LookType(1) == 62)
				{
					alt = 1;
				}
				if (alt != 1)
				{
					break;
				}
				leading = (Token2)this.Expect(this.Inner, 62, GrammarParser2.foun);
				leadingNode = this.fomh.GetValue(leading);
				this.fomh.Assign(root, leadingNode);
			}
			// The follow set is pushed before the sub-rule call and popped by the decrement right
			// after it; the two must stay paired or FollowDepth drifts for every later rule.
			this.PushFollow(GrammarParser2.fouo);
			operand = this.ParseOperand();
			ParseState.FollowDepth--;
			// Only the operand's key is attached, so whatever tree ParseOperand built, including
			// an error subtree, becomes one child of this root.
			this.fomh.Assign(root, operand.GetKey());
			while (true)
			{
				int alt = 2;
				if (this.Inner.LookType(1) == 62)
				{
					alt = 1;
				}
				if (alt != 1)
				{
					break;
				}
				trailing = (Token2)this.Expect(this.Inner, 62, GrammarParser2.foup);
				trailingNode = this.fomh.GetValue(trailing);
				this.fomh.Assign(root, trailingNode);
			}
			// The closing type-47 token is required; a tag such as 52, 62, operand with no type 47
			// after it ends up in the catch block.
			closing = (Token2)this.Expect(this.Inner, 47, GrammarParser2.Descriptor098);
			closingNode = this.fomh.GetValue(closing);
			this.fomh.Assign(root, closingNode);
			// LookToken(-1) is the last token consumed, so together with the start token it bounds
			// exactly the tokens this rule read.
			node.SetOwner(this.Inner.LookToken(-1));
			node.SetKey(this.fomh.Resolve(root));
			// Replace records the start and end tokens on the resolved subtree, giving it a source
			// span.
			this.fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			// The error is reported, the stream is moved on by Recover, and Transform builds a key
			// covering the tokens from the start token up to wherever recovery left the stream.
			ReportError(ex);
			this.Recover(this.Inner, ex);
			node.SetKey(this.fomh.Transform(this.Inner, (Token2)node.GetState(), this.Inner.LookToken(-1), ex));
		}
		return node;
	}

	/// <summary>
	/// Same shape as ParseStructTag, except that the opening token must be type 53; both close with
	/// type 47 and allow type-62 tokens around the operand.
	/// </summary>
	private GrammarParser2.ElementNode ParseClassTag()
	{
		GrammarParser2.ElementNode node = new GrammarParser2.ElementNode();
		node.SetState(this.Inner.LookToken(1));
		object root = null;
		Token2 head = null;
		Token2 leading = null;
		Token2 trailing = null;
		Token2 closing = null;
		GrammarParser2.OperandNode operand = null;
		object headNode = null;
		object leadingNode = null;
		object trailingNode = null;
		object closingNode = null;
		try
		{
			root = this.fomh.CreateRoot();
			head = (Token2)this.Expect(this.Inner, 53, GrammarParser2.four);
			headNode = this.fomh.GetValue(head);
			this.fomh.Assign(root, headNode);
			while (true)
			{
				int alt = 2;
				if (this.Inner.LookType(1) == 62)
				{
					alt = 1;
				}
				if (alt != 1)
				{
					break;
				}
				leading = (Token2)this.Expect(this.Inner, 62, GrammarParser2.fous);
				leadingNode = this.fomh.GetValue(leading);
				this.fomh.Assign(root, leadingNode);
			}
			this.PushFollow(GrammarParser2.fout);
			operand = this.ParseOperand();
			ParseState.FollowDepth--;
			this.fomh.Assign(root, operand.GetKey());
			while (true)
			{
				int alt = 2;
				if (this.Inner.LookType(1) == 62)
				{
					alt = 1;
				}
				if (alt != 1)
				{
					break;
				}
				trailing = (Token2)this.Expect(this.Inner, 62, GrammarParser2.Descriptor102);
				trailingNode = this.fomh.GetValue(trailing);
				this.fomh.Assign(root, trailingNode);
			}
			closing = (Token2)this.Expect(this.Inner, 47, GrammarParser2.fouv);
			closingNode = this.fomh.GetValue(closing);
			this.fomh.Assign(root, closingNode);
			node.SetOwner(this.Inner.LookToken(-1));
			node.SetKey(this.fomh.Resolve(root));
			this.fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			this.Recover(this.Inner, ex);
			node.SetKey(this.fomh.Transform(this.Inner, (Token2)node.GetState(), this.Inner.LookToken(-1), ex));
		}
		return node;
	}

	/// <summary>
	/// Chooses between two forms using the predictor in fomo, then builds the root from type-62
	/// tokens alone, or from type-62 tokens around one type-6 token.
	/// </summary>
	private GrammarParser2.AttributeNode ParseSwitchChoice()
	{
		GrammarParser2.AttributeNode node = new GrammarParser2.AttributeNode();
		node.SetState(this.Inner.LookToken(1));
		object root = null;
		int count;
		Token2 token = null;
		Token2 leading = null;
		Token2 middle = null;
		Token2 trailing = null;
		object tokenNode = null;
		object leadingNode = null;
		object middleNode = null;
		object trailingNode = null;
		try
		{
			int alt = 2;
			// The initial value 2 is overwritten at once; the predictor's answer alone decides
			// which branch runs.
			alt = this.fomo.Parse(this.Inner);
			switch (alt)
			{
			case 1:
				root = this.fomh.CreateRoot();
				// count tracks how many type-62 tokens this branch has matched, because this
				// branch needs at least one of them.
				count = 0;
				while (true)
				{
					int next = 2;
					if (this.Inner.LookType(1) == 62)
					{
						next = 1;
					}
					if (next == 1)
					{
						token = (Token2)this.Expect(this.Inner, 62, GrammarParser2.fouw);
						tokenNode = this.fomh.GetValue(token);
						this.fomh.Assign(root, tokenNode);
					}
					else
					{
						// With one or more tokens already matched, a non-62 token ends the loop
						// normally. With none matched, IndexedItem5 is thrown instead. For
						// example, the input 62, 62, 6 leaves the loop with count 2.
						if (count >= 1)
						{
							break;
						}
						throw new IndexedItem5(38, this.Inner);
					}
					count++;
				}
				break;
			case 2:
				// The second form is 62*, then 6, then 62*. The type-6 token is mandatory, so
				// input made only of type-62 tokens fails at the Expect below.
				root = this.fomh.CreateRoot();
				while (true)
				{
					int next = 2;
					if (this.Inner.LookType(1) == 62)
					{
						next = 1;
					}
					if (next != 1)
					{
						break;
					}
					leading = (Token2)this.Expect(this.Inner, 62, GrammarParser2.foux);
					leadingNode = this.fomh.GetValue(leading);
					this.fomh.Assign(root, leadingNode);
				}
				middle = (Token2)this.Expect(this.Inner, 6, GrammarParser2.fouy);
				middleNode = this.fomh.GetValue(middle);
				this.fomh.Assign(root, middleNode);
				while (true)
				{
					int next = 2;
					if (this.Inner.LookType(1) == 62)
					{
						next = 1;
					}
					if (next != 1)
					{
						break;
					}
					trailing = (Token2)this.Expect(this.Inner, 62, GrammarParser2.fouz);
					trailingNode = this.fomh.GetValue(trailing);
					this.fomh.Assign(root, trailingNode);
				}
				break;
			}
			node.SetOwner(this.Inner.LookToken(-1));
			node.SetKey(this.fomh.Resolve(root));
			this.fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			this.Recover(this.Inner, ex);
			node.SetKey(this.fomh.Transform(this.Inner, (Token2)node.GetState(), this.Inner.LookToken(-1), ex));
		}
		return node;
	}

	/// <summary>
	/// Parses an optional list: leading type-62 tokens, then, if a type name starts here, that type
	/// name followed by any number of expressions, then trailing type-62 tokens.
	/// </summary>
	private GrammarParser2.ContainerNode ParseDeclarationList()
	{
		GrammarParser2.ContainerNode node = new GrammarParser2.ContainerNode();
		node.SetState(this.Inner.LookToken(1));
		object root = null;
		Evaluator5 expressions;
		Evaluator5 typeNames;
		ListCollector separators;
		Token2 leading = null;
		Token2 inner = null;
		Token2 trailing = null;
		GrammarParser2.ObjectSlot44 typeName = null;
		GrammarParser2.ExpressionNode expression = null;
		// Type-62 tokens are gathered in separators, but the rewrite below builds the tree only
		// from typeNames and expressions, so those tokens are left out of the resulting subtree.
		separators = new ListCollector(this.fomh, StringDecoder2.GetString(1580397751));
		typeNames = new Evaluator5(this.fomh, StringDecoder2.GetString(1580398468));
		expressions = new Evaluator5(this.fomh, StringDecoder2.GetString(1580398486));
		try
		{
			int alt;
			while (true)
			{
				alt = 2;
				if (this.Inner.LookType(1) == 62)
				{
					alt = 1;
				}
				if (alt != 1)
				{
					break;
				}
				leading = (Token2)this.Expect(this.Inner, 62, GrammarParser2.fova);
				separators.Add(leading);
			}
			int choice = 2;
			int lookahead = this.Inner.LookType(1);
			// 34 and 35 are the token types ParseIdentifierToken accepts, and a type name begins
			// with that identifier, so this test decides whether a type name is present.
			if (lookahead >= 34 && lookahead <= 35)
			{
				choice = 1;
			}
			if (choice == 1)
			{
				this.PushFollow(GrammarParser2.ContainerHead);
				typeName = this.ParseTypeName();
				ParseState.FollowDepth--;
				typeNames.Add(typeName.GetKey());
				while (true)
				{
					// The fomp predictor decides on each pass whether another expression follows;
					// any answer other than 1 ends the list.
					if (this.fomp.Parse(this.Inner) != 1)
					{
						break;
					}
					while (true)
					{
						int next = 2;
						if (this.Inner.LookType(1) == 62)
						{
							next = 1;
						}
						if (next != 1)
						{
							break;
						}
						inner = (Token2)this.Expect(this.Inner, 62, GrammarParser2.fovc);
						separators.Add(inner);
					}
					this.PushFollow(GrammarParser2.fovd);
					// Each expression's key is queued in order, so the rewrite later adds the
					// expressions in source order after the type name.
					expression = this.ParseExpression();
					ParseState.FollowDepth--;
					expressions.Add(expression.GetKey());
				}
				while (true)
				{
					int next = 2;
					if (this.Inner.LookType(1) == 62)
					{
						next = 1;
					}
					if (next != 1)
					{
						break;
					}
					trailing = (Token2)this.Expect(this.Inner, 62, GrammarParser2.fove);
					separators.Add(trailing);
				}
			}
			node.SetKey(root);
			new Evaluator5(this.fomh, StringDecoder2.GetString(1580397733), node != null ? node.GetKey() : null);
			// The subtree is rebuilt on a new root: the first queued type name, then every queued
			// expression. If no type name was parsed, neither queue has items and the root is left
			// empty. For example, input 62, 62 followed by a type-50 token produces a node with no
			// children.
			root = this.fomh.CreateRoot();
			if (typeNames.HasNext() || expressions.HasNext())
			{
				this.fomh.Assign(root, typeNames.Next());
				while (expressions.HasNext())
				{
					this.fomh.Assign(root, expressions.Next());
				}
				// The queues are rewound after the rewrite has read them.
				expressions.Reset();
			}
			typeNames.Reset();
			expressions.Reset();
			node.SetKey(root);
			node.SetKey(root);
			// The span and Resolve are applied only after the rewrite, so the span covers the
			// separators even though the tree does not.
			node.SetOwner(this.Inner.LookToken(-1));
			node.SetKey(this.fomh.Resolve(root));
			this.fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			this.Recover(this.Inner, ex);
			node.SetKey(this.fomh.Transform(this.Inner, (Token2)node.GetState(), this.Inner.LookToken(-1), ex));
		}
		return node;
	}

	/// <summary>
	/// Chooses one of ten expression forms from the next token alone. Each form is picked by a pair
	/// of token types, and anything else is a syntax error.
	/// </summary>
	private GrammarParser2.ExpressionNode ParseExpression()
	{
		object root;
		int alt;
		GrammarParser2.ExpressionNode node = new GrammarParser2.ExpressionNode();
		node.SetState(this.Inner.LookToken(1));
		root = null;
		GrammarParser2.ObjectSlot44 typeName = null;
		GrammarParser2.LiteralNode literal = null;
		GrammarParser2.ObjectSlot32 reference = null;
		GrammarParser2.DeclarationNode declaration = null;
		GrammarParser2.ObjectSlot38 delimited = null;
		GrammarParser2.MemberAccessNode operands = null;
		GrammarParser2.ArrayNode alternate = null;
		GrammarParser2.ObjectSlot8 groupedList = null;
		GrammarParser2.BinaryNode optional = null;
		GrammarParser2.ConditionNode sequence = null;
		try
		{
			// The default of 10 is overwritten by every case of the switch below; the only path
			// that does not set it throws.
			alt = 10;
			// These token pairs must match the first tokens the sub-rules accept. For example,
			// 34/35 goes to ParseTypeName, whose identifier check accepts 34–35. 27/28 goes to
			// ParseReference, whose signed literal accepts 27–28. Type 4 goes to ParseLiteral,
			// which expects type 4.
			switch (this.Inner.LookType(1))
			{
			case 34:
			case 35:
				alt = 1;
				break;
			case 4:
				alt = 2;
				break;
			case 27:
			case 28:
				alt = 3;
				break;
			case 19:
			case 20:
				alt = 4;
				break;
			case 60:
			case 61:
				alt = 5;
				break;
			case 7:
			case 8:
				alt = 6;
				break;
			case 48:
			case 49:
				alt = 7;
				break;
			case 43:
			case 44:
				alt = 8;
				break;
			case 56:
			case 57:
				alt = 9;
				break;
			case 11:
			case 12:
				alt = 10;
				break;
			default:
				// A next token outside the listed types raises LocatedError before anything is
				// consumed. The catch block then recovers and stores an error subtree as the key.
				throw new LocatedError(string.Empty, 47, 0, this.Inner);
			}
			switch (alt)
			{
			case 1:
				// Each alternative follows the same pattern: push its own follow set, call the
				// sub-rule, pop, and attach the sub-rule's key as the only child of the root.
				root = this.fomh.CreateRoot();
				this.PushFollow(GrammarParser2.Descriptor113);
				typeName = this.ParseTypeName();
				ParseState.FollowDepth--;
				this.fomh.Assign(root, typeName.GetKey());
				break;
			case 2:
				root = this.fomh.CreateRoot();
				this.PushFollow(GrammarParser2.fovg);
				literal = this.ParseLiteral();
				ParseState.FollowDepth--;
				this.fomh.Assign(root, literal.GetKey());
				break;
			case 3:
				root = this.fomh.CreateRoot();
				this.PushFollow(GrammarParser2.Descriptor115);
				reference = this.ParseReference();
				ParseState.FollowDepth--;
				this.fomh.Assign(root, reference.GetKey());
				break;
			case 4:
				root = this.fomh.CreateRoot();
				this.PushFollow(GrammarParser2.fovi);
				declaration = this.ParseDeclarationTail();
				ParseState.FollowDepth--;
				this.fomh.Assign(root, declaration.GetKey());
				break;
			case 5:
				root = this.fomh.CreateRoot();
				this.PushFollow(GrammarParser2.Descriptor117);
				delimited = this.ParseDelimitedList();
				ParseState.FollowDepth--;
				this.fomh.Assign(root, delimited.GetKey());
				break;
			case 6:
				root = this.fomh.CreateRoot();
				this.PushFollow(GrammarParser2.fovk);
				operands = this.ParseGroupedOperands();
				ParseState.FollowDepth--;
				this.fomh.Assign(root, operands.GetKey());
				break;
			case 7:
				root = this.fomh.CreateRoot();
				this.PushFollow(GrammarParser2.fovl);
				alternate = this.ParseAlternateGroup();
				ParseState.FollowDepth--;
				this.fomh.Assign(root, alternate.GetKey());
				break;
			case 8:
				root = this.fomh.CreateRoot();
				this.PushFollow(GrammarParser2.fovm);
				groupedList = this.ParseGroupedList();
				ParseState.FollowDepth--;
				this.fomh.Assign(root, groupedList.GetKey());
				break;
			case 9:
				root = this.fomh.CreateRoot();
				this.PushFollow(GrammarParser2.fovn);
				optional = this.ParseOptionalGroup();
				ParseState.FollowDepth--;
				this.fomh.Assign(root, optional.GetKey());
				break;
			case 10:
				root = this.fomh.CreateRoot();
				this.PushFollow(GrammarParser2.fovo);
				sequence = this.ParseGroupedSequence();
				ParseState.FollowDepth--;
				this.fomh.Assign(root, sequence.GetKey());
				break;
			}
			// The span is bounded by the start token taken on entry and the last token the chosen
			// sub-rule consumed.
			node.SetOwner(this.Inner.LookToken(-1));
			node.SetKey(this.fomh.Resolve(root));
			this.fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			this.Recover(this.Inner, ex);
			node.SetKey(this.fomh.Transform(this.Inner, (Token2)node.GetState(), this.Inner.LookToken(-1), ex));
		}
		return node;
	}

	/// <summary>
	/// Matches exactly one type-4 token and wraps its tree value as the node's key.
	/// </summary>
	private GrammarParser2.LiteralNode ParseLiteral()
	{
		GrammarParser2.LiteralNode node = new GrammarParser2.LiteralNode();
		node.SetState(this.Inner.LookToken(1));
		object root = null;
		Token2 token = null;
		object tokenNode = null;
		try
		{
			root = this.fomh.CreateRoot();
			token = (Token2)this.Expect(this.Inner, 4, GrammarParser2.fovp);
			tokenNode = this.fomh.GetValue(token);
			this.fomh.Assign(root, tokenNode);
			node.SetOwner(this.Inner.LookToken(-1));
			node.SetKey(this.fomh.Resolve(root));
			this.fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			this.Recover(this.Inner, ex);
			node.SetKey(this.fomh.Transform(this.Inner, (Token2)node.GetState(), this.Inner.LookToken(-1), ex));
		}
		return node;
	}

	/// <summary>
	/// A type name is an identifier, optional type-62 tokens, and a keyed list. The tree keeps only
	/// the identifier and the keyed list, in that order.
	/// </summary>
	private GrammarParser2.ObjectSlot44 ParseTypeName()
	{
		GrammarParser2.ObjectSlot44 node = new GrammarParser2.ObjectSlot44();
		node.SetState(this.Inner.LookToken(1));
		object root = null;
		Token2 separator = null;
		GrammarParser2.IdentifierNode identifier = null;
		GrammarParser2.KeyedNode keyed = null;
		Evaluator5 identifiers;
		Evaluator5 keyedLists;
		int alt;
		// The separator tokens are consumed and stored but never attached to the root built below.
		ListCollector separators = new ListCollector(this.fomh, StringDecoder2.GetString(1580397751));
		identifiers = new Evaluator5(this.fomh, StringDecoder2.GetString(1580398520));
		keyedLists = new Evaluator5(this.fomh, StringDecoder2.GetString(1580398144));
		try
		{
			// If the identifier fails, the sub-rule catches its own error and still returns a
			// node, so the decrement after the call still runs.
			this.PushFollow(GrammarParser2.Descriptor124);
			identifier = this.ParseIdentifierToken();
			ParseState.FollowDepth--;
			identifiers.Add(identifier.GetKey());
			while (true)
			{
				alt = 2;
				if (this.Inner.LookType(1) == 62)
				{
					alt = 1;
				}
				if (alt != 1)
				{
					break;
				}
				separator = (Token2)this.Expect(this.Inner, 62, GrammarParser2.fovr);
				separators.Add(separator);
			}
			this.PushFollow(GrammarParser2.fovs);
			keyed = this.ParseKeyedList();
			ParseState.FollowDepth--;
			keyedLists.Add(keyed.GetKey());
			node.SetKey(root);
			new Evaluator5(this.fomh, StringDecoder2.GetString(1580397733), node != null ? node.GetKey() : null);
			// The rewrite takes exactly one item from each queue; each queue holds exactly one
			// entry at this point because each sub-rule was called once.
			root = this.fomh.CreateRoot();
			this.fomh.Assign(root, identifiers.Next());
			this.fomh.Assign(root, keyedLists.Next());
			node.SetKey(root);
			node.SetKey(root);
			node.SetOwner(this.Inner.LookToken(-1));
			node.SetKey(this.fomh.Resolve(root));
			this.fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			this.Recover(this.Inner, ex);
			node.SetKey(this.fomh.Transform(this.Inner, (Token2)node.GetState(), this.Inner.LookToken(-1), ex));
		}
		return node;
	}

	/// <summary>
	/// Matches one token whose type is 34 or 35 and uses its tree value as the node's key.
	/// </summary>
	private GrammarParser2.IdentifierNode ParseIdentifierToken()
	{
		GrammarParser2.IdentifierNode node = new GrammarParser2.IdentifierNode();
		node.SetState(this.Inner.LookToken(1));
		object root = null;
		Token2 token = null;
		try
		{
			root = this.fomh.CreateRoot();
			// The token is captured before the stream is touched, so its value is taken from that
			// saved token.
			token = this.Inner.LookToken(1);
			if (this.Inner.LookType(1) >= 34 && this.Inner.LookType(1) <= 35)
			{
				// Reset is called on the stream and the ErrorRecovery flag is cleared only when
				// the type is in range, so a token outside the range leaves both unchanged.
				this.Inner.Reset();
				this.fomh.Assign(root, this.fomh.GetValue(token));
				ParseState.ErrorRecovery = false;
			}
			else
			{
				// Types outside 34–35 raise DiagnosticRecord, with no expected-token detail given.
				throw new DiagnosticRecord(null, this.Inner);
			}
			node.SetOwner(this.Inner.LookToken(-1));
			node.SetKey(this.fomh.Resolve(root));
			this.fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			this.Recover(this.Inner, ex);
			node.SetKey(this.fomh.Transform(this.Inner, (Token2)node.GetState(), this.Inner.LookToken(-1), ex));
		}
		return node;
	}

	/// <summary>
	/// Same structure as ParseTypeName, but it starts with a signed literal (token types 27–28)
	/// instead of an identifier. The tree holds that literal, then the keyed list; the type-62
	/// tokens between them are left out.
	/// </summary>
	private GrammarParser2.ObjectSlot32 ParseReference()
	{
		GrammarParser2.ObjectSlot32 node = new GrammarParser2.ObjectSlot32();
		node.SetState(this.Inner.LookToken(1));
		object root = null;
		Token2 separator = null;
		GrammarParser2.NegativeLiteralNode literal = null;
		GrammarParser2.KeyedNode keyed = null;
		Evaluator5 literals;
		Evaluator5 keyedLists;
		int alt;
		ListCollector separators = new ListCollector(this.fomh, StringDecoder2.GetString(1580397751));
		literals = new Evaluator5(this.fomh, StringDecoder2.GetString(1580398204));
		keyedLists = new Evaluator5(this.fomh, StringDecoder2.GetString(1580398144));
		try
		{
			this.PushFollow(GrammarParser2.Descriptor128);
			literal = this.ParseSignedLiteral();
			ParseState.FollowDepth--;
			literals.Add(literal.GetKey());
			while (true)
			{
				alt = 2;
				if (this.Inner.LookType(1) == 62)
				{
					alt = 1;
				}
				if (alt != 1)
				{
					break;
				}
				separator = (Token2)this.Expect(this.Inner, 62, GrammarParser2.Descriptor129);
				separators.Add(separator);
			}
			this.PushFollow(GrammarParser2.fovw);
			keyed = this.ParseKeyedList();
			ParseState.FollowDepth--;
			keyedLists.Add(keyed.GetKey());
			node.SetKey(root);
			new Evaluator5(this.fomh, StringDecoder2.GetString(1580397733), node != null ? node.GetKey() : null);
			root = this.fomh.CreateRoot();
			// One entry is taken from each queue, so the literal comes first and the keyed list
			// second in the subtree.
			this.fomh.Assign(root, literals.Next());
			this.fomh.Assign(root, keyedLists.Next());
			node.SetKey(root);
			node.SetKey(root);
			node.SetOwner(this.Inner.LookToken(-1));
			node.SetKey(this.fomh.Resolve(root));
			this.fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			this.Recover(this.Inner, ex);
			node.SetKey(this.fomh.Transform(this.Inner, (Token2)node.GetState(), this.Inner.LookToken(-1), ex));
		}
		return node;
	}

	/// <summary>
	/// Matches one token of type 27 or 28 and wraps its value as the node's key. It mirrors
	/// ParseIdentifierToken apart from the accepted range.
	/// </summary>
	private GrammarParser2.NegativeLiteralNode ParseSignedLiteral()
	{
		GrammarParser2.NegativeLiteralNode node = new GrammarParser2.NegativeLiteralNode();
		node.SetState(this.Inner.LookToken(1));
		object root = null;
		Token2 token = null;
		try
		{
			root = this.fomh.CreateRoot();
			token = this.Inner.LookToken(1);
			// The range test must stay in step with the 27/28 case in ParseExpression, which sends
			// those tokens here through ParseReference.
			if (this.Inner.LookType(1) >= 27 && this.Inner.LookType(1) <= 28)
			{
				this.Inner.Reset();
				this.fomh.Assign(root, this.fomh.GetValue(token));
				ParseState.ErrorRecovery = false;
			}
			else
			{
				// Types outside 27–28 raise DiagnosticRecord, with no expected-token detail given.
				throw new DiagnosticRecord(null, this.Inner);
			}
			node.SetOwner(this.Inner.LookToken(-1));
			node.SetKey(this.fomh.Resolve(root));
			this.fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			this.Recover(this.Inner, ex);
			node.SetKey(this.fomh.Transform(this.Inner, (Token2)node.GetState(), this.Inner.LookToken(-1), ex));
		}
		return node;
	}

	/// <summary>
	/// Parses a bounded expression, optional type-62 tokens, and a separated sequence. The subtree
	/// holds only the two sub-rule results, in that order.
	/// </summary>
	private GrammarParser2.DeclarationNode ParseDeclarationTail()
	{
		GrammarParser2.DeclarationNode node = new GrammarParser2.DeclarationNode();
		node.SetState(this.Inner.LookToken(1));
		object root = null;
		Token2 separator = null;
		GrammarParser2.ArgumentListNode arguments = null;
		GrammarParser2.ObjectSlot42 sequence = null;
		Evaluator5 argumentLists;
		Evaluator5 sequences;
		int alt;
		ListCollector separators = new ListCollector(this.fomh, StringDecoder2.GetString(1580397751));
		argumentLists = new Evaluator5(this.fomh, StringDecoder2.GetString(1580398084));
		sequences = new Evaluator5(this.fomh, StringDecoder2.GetString(1580398113));
		try
		{
			// The follow set pushed here is popped by the decrement right after the call, matching
			// the push and pop pairs used throughout the class.
			this.PushFollow(GrammarParser2.fovy);
			arguments = this.ParseBoundedExpression();
			ParseState.FollowDepth--;
			argumentLists.Add(arguments.GetKey());
			while (true)
			{
				alt = 2;
				if (this.Inner.LookType(1) == 62)
				{
					alt = 1;
				}
				if (alt != 1)
				{
					break;
				}
				separator = (Token2)this.Expect(this.Inner, 62, GrammarParser2.DeclarationArgs);
				separators.Add(separator);
			}
			this.PushFollow(GrammarParser2.fowa);
			sequence = this.ParseSeparatedSequence();
			ParseState.FollowDepth--;
			sequences.Add(sequence.GetKey());
			node.SetKey(root);
			new Evaluator5(this.fomh, StringDecoder2.GetString(1580397733), node != null ? node.GetKey() : null);
			// The rewrite reads the single queued argument list and then the single queued
			// sequence; the separator tokens are not included.
			root = this.fomh.CreateRoot();
			this.fomh.Assign(root, argumentLists.Next());
			this.fomh.Assign(root, sequences.Next());
			node.SetKey(root);
			node.SetKey(root);
			// The span runs from the start token taken on entry to the last token the separated
			// sequence consumed.
			node.SetOwner(this.Inner.LookToken(-1));
			node.SetKey(this.fomh.Resolve(root));
			this.fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
		}
		catch (ScriptException2 ex)
		{
			ReportError(ex);
			this.Recover(this.Inner, ex);
			node.SetKey(this.fomh.Transform(this.Inner, (Token2)node.GetState(), this.Inner.LookToken(-1), ex));
		}
		return node;
	}
}
