internal sealed partial class ExpressionParser2 : ProxyNode
{
    /// <summary>
    /// Parses one statement, choosing among three alternatives with the prediction from
    /// ActionTable.RunStateMachine. The result pairs a semantic node (Statement) with a syntax tree
    /// whose bounds run from the first token of the statement to the last token consumed.
    /// </summary>
    private ItemNode ParseStatement3()
    {
        ItemNode retval = new ItemNode();
        // Records the first token before anything is consumed; it becomes the start of the tree
        // bounds and of the error node if parsing fails.
        retval.set_First(Input.LookAhead(1));
        Checkpoint root = null;
        BlockResult block;
        Cell33 expression;
        ArgumentResult function = null;
        block = null;
        expression = null;
        try
        {
            // The state machine only predicts an alternative from lookahead. Any value other than
            // 1 to 3 matches no case, so root stays null and Statement is never set.
            switch (ActionTable.RunStateMachine(Input))
            {
                case 1:
                    root = ActiveBuffer.CreateRoot();
                    // Even after prediction, alternative 1 still needs the next token to be type
                    // 85, the same token ParseBlock matches first. Otherwise it throws NamedPair
                    // before any tokens are consumed.
                    if (Input.ReadInt(1) != 85)
                        throw new NamedPair(Input, StringTable5.Lookup(-844375921), StringTable5.Lookup(-844375905));
                    // The follow set pushed here pairs with the Depth decrement after the call.
                    // Every sub-rule call in this file uses that push, call, decrement order.
                    PushFollowSet(CodeDescriptor191);
                    block = ParseBlock();
                    NestingTracker.Depth--;
                    // Sub-rules always return a new result object, even after an error. The null
                    // test therefore passes, but the field read from it can still hold whatever
                    // the sub-rule set before failing.
                    retval.Statement = block != null ? block.Link21 : null;
                    ActiveBuffer.AddChild(root, block.GetValue());
                    break;
                case 2:
                    root = ActiveBuffer.CreateRoot();
                    // Alternative 2 checks for type 62 the same way that alternative 1 checks for
                    // 85.
                    if (Input.ReadInt(1) != 62)
                        throw new NamedPair(Input, StringTable5.Lookup(-844375921), StringTable5.Lookup(-844375887));
                    PushFollowSet(CodeDescriptor192);
                    function = ParseFunction();
                    NestingTracker.Depth--;
                    retval.Statement = function.Link42;
                    ActiveBuffer.AddChild(root, function.GetValue());
                    break;
                case 3:
                    root = ActiveBuffer.CreateRoot();
                    PushFollowSet(CodeDescriptor193);
                    // Alternative 3 covers everything ParseExpression2 handles, including
                    // declarations, the empty statement and the ParseIndexedAccess form.
                    expression = ParseExpression2();
                    NestingTracker.Depth--;
                    retval.Statement = expression != null ? expression.Link33 : null;
                    ActiveBuffer.AddChild(root, expression.GetValue());
                    break;
            }
            // LookAhead(-1) is the last token consumed, so the bounds cover exactly the tokens
            // this rule used.
            retval.set_Second(Input.LookAhead(-1));
            retval.SetSyntax(ActiveBuffer.FinishTree(root));
            ActiveBuffer.SetBoundaries(retval.Syntax(), (ILayoutSettings)retval.get_First(), (ILayoutSettings)retval.get_Second());
        }
        catch (ParseException re)
        {
            Report(re);
            // Synchronize runs before the error node is built. The node's end token,
            // LookAhead(-1), therefore includes any tokens skipped during recovery.
            Synchronize(Input, re);
            retval.SetSyntax(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)retval.get_First(), Input.LookAhead(-1), re));
        }
        return retval;
    }

    /// <summary>
    /// Parses one of 13 statement forms predicted by Context.RunStateMachine. Each form's semantic
    /// node is copied into Link33 and its tree is placed under a fresh root. Afterwards, most
    /// result kinds are given the source text span they came from.
    /// </summary>
    private Cell33 ParseExpression2()
    {
        Cell33 retval = new Cell33();
        retval.set_First(Input.LookAhead(1));
        Checkpoint root = null;
        Cell52 declaration = null;
        AssignmentResult emptyStatement = null;
        StatementHolder expressionStatement = null;
        Cell25 ifStatement = null;
        ClauseHolder clause = null;
        Cell22 label = null;
        ClassResult literal = null;
        CallResult parameters = null;
        BindingNode binding = null;
        AnnotationNode annotation = null;
        ArgumentListNode arguments = null;
        Cell48 reference = null;
        ConditionResult qualifiedName = null;
        try
        {
            // The prediction may look ahead further than one token, which is why a state machine
            // is used here rather than a switch on ReadInt(1) as ParseOperator does.
            int altStmt = Context.RunStateMachine(Input);
            switch (altStmt)
            {
                case 1:
                    root = ActiveBuffer.CreateRoot();
                    PushFollowSet(CodeDescriptor194);
                    declaration = ParseDeclaration();
                    NestingTracker.Depth--;
                    // A declaration yields either a single ConfigEntry2 or an ItemSet, depending
                    // on how many declarators ParseDeclaration saw.
                    retval.Link33 = declaration != null ? declaration.Link52 : null;
                    ActiveBuffer.AddChild(root, declaration.GetValue());
                    break;
                case 2:
                    root = ActiveBuffer.CreateRoot();
                    PushFollowSet(CodeDescriptor195);
                    emptyStatement = ParseEmptyStatement();
                    NestingTracker.Depth--;
                    // The empty-statement rule always produces a Context7, set before its tree is
                    // finished.
                    retval.Link33 = emptyStatement != null ? emptyStatement.Link14 : null;
                    ActiveBuffer.AddChild(root, emptyStatement.GetValue());
                    break;
                case 3:
                    root = ActiveBuffer.CreateRoot();
                    PushFollowSet(CodeDescriptor196);
                    expressionStatement = ParseTypeSpecifier2();
                    NestingTracker.Depth--;
                    // The result here is a VisitableWrapper around the expression list.
                    // StatementHolder exposes it as Statement rather than a Link field.
                    retval.Link33 = expressionStatement != null ? expressionStatement.Statement : null;
                    ActiveBuffer.AddChild(root, expressionStatement.Syntax());
                    break;
                case 4:
                    root = ActiveBuffer.CreateRoot();
                    PushFollowSet(CodeDescriptor197);
                    ifStatement = ParseIndexedAccess();
                    NestingTracker.Depth--;
                    // Link25 is a Definition2 created before ParseIndexedAccess consumes anything,
                    // so it is never null here, even after an error.
                    retval.Link33 = ifStatement != null ? ifStatement.Link25 : null;
                    ActiveBuffer.AddChild(root, ifStatement.GetValue());
                    break;
                case 5:
                    root = ActiveBuffer.CreateRoot();
                    PushFollowSet(CodeDescriptor198);
                    clause = ParseOperator();
                    NestingTracker.Depth--;
                    retval.Link33 = clause != null ? clause.Statement : null;
                    ActiveBuffer.AddChild(root, clause.Syntax());
                    break;
                case 6:
                    root = ActiveBuffer.CreateRoot();
                    PushFollowSet(CodeDescriptor199);
                    label = ParseLabel();
                    NestingTracker.Depth--;
                    retval.Link33 = label != null ? label.Link22 : null;
                    ActiveBuffer.AddChild(root, label.GetValue());
                    break;
                case 7:
                    root = ActiveBuffer.CreateRoot();
                    PushFollowSet(CodeDescriptor200);
                    literal = ParseLiteral2();
                    NestingTracker.Depth--;
                    retval.Link33 = literal != null ? literal.Provider : null;
                    ActiveBuffer.AddChild(root, literal.GetSlotValue());
                    break;
                case 8:
                    root = ActiveBuffer.CreateRoot();
                    PushFollowSet(CodeDescriptor201);
                    parameters = ParseParameterList2();
                    NestingTracker.Depth--;
                    retval.Link33 = parameters != null ? parameters.Link29 : null;
                    ActiveBuffer.AddChild(root, parameters.GetValue());
                    break;
                case 9:
                    root = ActiveBuffer.CreateRoot();
                    PushFollowSet(CodeDescriptor202);
                    binding = ParseBinding();
                    NestingTracker.Depth--;
                    retval.Link33 = binding != null ? binding.Statement : null;
                    ActiveBuffer.AddChild(root, binding.Syntax());
                    break;
                case 10:
                    root = ActiveBuffer.CreateRoot();
                    PushFollowSet(CodeDescriptor203);
                    annotation = ParseAnnotation();
                    NestingTracker.Depth--;
                    retval.Link33 = annotation != null ? annotation.Link55 : null;
                    ActiveBuffer.AddChild(root, annotation.GetSlotValue());
                    break;
                case 11:
                    root = ActiveBuffer.CreateRoot();
                    PushFollowSet(CodeDescriptor204);
                    arguments = ParseArgumentList2();
                    NestingTracker.Depth--;
                    retval.Link33 = arguments != null ? arguments.Link40 : null;
                    ActiveBuffer.AddChild(root, arguments.GetValue());
                    break;
                case 12:
                    root = ActiveBuffer.CreateRoot();
                    PushFollowSet(CodeDescriptor205);
                    reference = ParseReference();
                    NestingTracker.Depth--;
                    retval.Link33 = reference != null ? reference.Link48 : null;
                    ActiveBuffer.AddChild(root, reference.GetValue());
                    break;
                case 13:
                    root = ActiveBuffer.CreateRoot();
                    PushFollowSet(CodeDescriptor206);
                    qualifiedName = ParseQualifiedName();
                    NestingTracker.Depth--;
                    retval.Link33 = qualifiedName != null ? qualifiedName.Body : null;
                    ActiveBuffer.AddChild(root, qualifiedName.Syntax());
                    break;
            }
            retval.set_Second(Input.LookAhead(-1));
            retval.SetValue(ActiveBuffer.FinishTree(root));
            ActiveBuffer.SetBoundaries(retval.GetValue(), (ILayoutSettings)retval.get_First(), (ILayoutSettings)retval.get_Second());
            // Spans are attached only to results outside the seven listed types. A Definition2
            // from alternative 4 gets no span here. ParseBlock attaches a span to its own
            // BlockNode5 itself. A null Link33, from an unmatched prediction or a failed sub-rule,
            // is skipped.
            if (retval.Link33 != null && !(retval.Link33 is LiteralNode) && !(retval.Link33 is BlockNode5) && !(retval.Link33 is NodePair) && !(retval.Link33 is FromRange) && !(retval.Link33 is NameNode) && !(retval.Link33 is VisitorNode) && !(retval.Link33 is Definition2))
                retval.Link33.SetOwner(ExtractSourceSpan((SourceLocation)retval.get_First(), (SourceLocation)retval.get_Second()));
        }
        catch (ParseException re)
        {
            Report(re);
            // On failure Link33 keeps whatever value it had. The error node replaces only the
            // syntax tree.
            Synchronize(Input, re);
            retval.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)retval.get_First(), Input.LookAhead(-1), re));
        }
        return retval;
    }

    /// <summary>
    /// Parses a block: a token of type 85, any number of statements, then a token of type 125. Each
    /// statement's semantic node is collected in order into the BlockNode5 in Link21.
    /// </summary>
    private BlockResult ParseBlock()
    {
        int next;
        BlockResult retval = new BlockResult();
        retval.set_First(Input.LookAhead(1));
        Checkpoint root = null;
        ItemNode statement;
        ILayoutSettings openToken = null;
        ILayoutSettings closeToken = null;
        statement = null;
        Checkpoint openNode = null;
        Checkpoint closeNode = null;
        // Link21 is created before the try, so callers always get a BlockNode5 even if the opening
        // token fails to match. On an early failure it holds no statements.
        retval.Link21 = new BlockNode5();
        try
        {
            root = ActiveBuffer.CreateRoot();
            // Match returns the consumed token. Its node becomes the first child of the block
            // tree, so the opening token is kept in the tree.
            openToken = (ILayoutSettings)Match(Input, 85, CodeDescriptor207);
            openNode = ActiveBuffer.CreateNode(openToken);
            ActiveBuffer.AddChild(root, openNode);
            // The loop continues while the next token can start a statement. On the first token
            // outside the list, it stops and control falls to the closing match. Example: tokens
            // 85, 133, 133, 125 run the loop twice and leave two statements. Tokens 85, 125
            // produce an empty block.
            while (true)
            {
                bool startsStatement;
                next = Input.ReadInt(1);
                // These 37 token types decide whether another statement follows. They include 85,
                // allowing nested blocks, and 161, 73, 133, 41, 165 and 59, which the other rules
                // in this file match first. Adding a new statement form means adding its first
                // token here, or the block will stop before it.
                switch (next)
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
                        startsStatement = true;
                        break;
                    default:
                        startsStatement = false;
                        break;
                }
                if (!startsStatement)
                    break;
                PushFollowSet(CodeDescriptor208);
                // ParseStatement3 recovers from its own errors and returns normally. A bad
                // statement does not end the loop; parsing continues with whatever token recovery
                // left next.
                statement = ParseStatement3();
                NestingTracker.Depth--;
                ActiveBuffer.AddChild(root, statement.Syntax());
                // A statement with no semantic node still adds a null entry, so the list order and
                // count follow the statements parsed.
                retval.Link21.Statements().AddLast(statement != null ? statement.Statement : null);
            }
            // Any token that cannot start a statement must be type 125 here. Otherwise Match fails
            // and the catch below replaces the tree with an error node.
            closeToken = (ILayoutSettings)Match(Input, 125, CodeDescriptor209);
            closeNode = ActiveBuffer.CreateNode(closeToken);
            ActiveBuffer.AddChild(root, closeNode);
            retval.set_Second(Input.LookAhead(-1));
            retval.SetValue(ActiveBuffer.FinishTree(root));
            ActiveBuffer.SetBoundaries(retval.GetValue(), (ILayoutSettings)retval.get_First(), (ILayoutSettings)retval.get_Second());
            // The block receives its source span here, which is why ParseExpression2 does not do
            // it again for BlockNode5.
            retval.Link21.SetOwner(ExtractSourceSpan((SourceLocation)retval.get_First(), (SourceLocation)retval.get_Second()));
        }
        catch (ParseException re)
        {
            Report(re);
            Synchronize(Input, re);
            retval.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)retval.get_First(), Input.LookAhead(-1), re));
        }
        return retval;
    }

    /// <summary>
    /// Parses a declaration: a token of type 161, one or more declarators separated by type 28,
    /// then an atom parsed by ParseAtom. For every declared name, it pushes a text-only, disabled
    /// ConfigEntry2 copy onto the front of PendingDeclarations.
    /// </summary>
    private Cell52 ParseDeclaration()
    {
        Cell52 retval = new Cell52();
        retval.set_First(Input.LookAhead(1));
        Checkpoint root = null;
        ItemSet declarations;
        Cell54 firstDeclarator, nextDeclarator;
        ConfigEntry2 entry, singleEntry;
        ILayoutSettings keywordToken = null;
        ILayoutSettings commaToken = null;
        firstDeclarator = null;
        nextDeclarator = null;
        AtomResult terminator = null;
        Checkpoint keywordNode = null;
        Checkpoint commaNode = null;
        // The ItemSet is created up front but becomes the result only once a second declarator
        // appears.
        declarations = new ItemSet();
        try
        {
            root = ActiveBuffer.CreateRoot();
            keywordToken = (ILayoutSettings)Match(Input, 161, CodeDescriptor210);
            keywordNode = ActiveBuffer.CreateNode(keywordToken);
            ActiveBuffer.AddChild(root, keywordNode);
            PushFollowSet(CodeDescriptor211);
            firstDeclarator = ParseDeclarator();
            NestingTracker.Depth--;
            ActiveBuffer.AddChild(root, firstDeclarator.GetValue());
            // ParseDeclarator creates its entry enabled. The declaration disables each entry once
            // it has been attached.
            firstDeclarator.Link54.SetEnabled(false);
            // With a single declarator, Link52 stays the ConfigEntry2 itself rather than a
            // one-item set.
            retval.Link52 = firstDeclarator.Link54;
            // Each pass consumes one type-28 token and one more declarator. The loop ends on the
            // first lookahead that is not 28, and the terminating atom must follow.
            while (true)
            {
                int next = Input.ReadInt(1);
                if (next != 28)
                    break;
                commaToken = (ILayoutSettings)Match(Input, 28, CodeDescriptor212);
                commaNode = ActiveBuffer.CreateNode(commaToken);
                ActiveBuffer.AddChild(root, commaNode);
                // On the first separator only, the existing single entry moves into the set and
                // the set becomes Link52. Example: for three declarators the set ends up holding
                // all three in source order, and Link52 is the set.
                if (declarations.Items().Count == 0)
                {
                    declarations.Items().Add(retval.Link52);
                    retval.Link52 = declarations;
                }
                PushFollowSet(CodeDescriptor213);
                nextDeclarator = ParseDeclarator();
                NestingTracker.Depth--;
                ActiveBuffer.AddChild(root, nextDeclarator.GetValue());
                declarations.Items().Add(nextDeclarator.Link54);
                // Later declarators are added to the set before being disabled, matching what is
                // done to the first.
                nextDeclarator.Link54.SetEnabled(false);
            }
            PushFollowSet(CodeDescriptor214);
            terminator = ParseAtom();
            NestingTracker.Depth--;
            ActiveBuffer.AddChild(root, terminator.GetValue());
            retval.set_Second(Input.LookAhead(-1));
            retval.SetValue(ActiveBuffer.FinishTree(root));
            ActiveBuffer.SetBoundaries(retval.GetValue(), (ILayoutSettings)retval.get_First(), (ILayoutSettings)retval.get_Second());
            // An empty set means no separator was seen, so only the first declarator needs an
            // entry. This test is how the two shapes of Link52 are told apart here.
            if (declarations.Items().Count > 0)
            {
                // AddFirst while iterating in source order reverses the names. Declarators a, b, c
                // leave c, b, a at the front of PendingDeclarations, ahead of any older entries.
                foreach (object item in declarations.Items())
                {
                    entry = new ConfigEntry2();
                    entry.SetEnabled(false);
                    // Each copy carries only the text and a disabled flag. Any initializer target
                    // set by ParseDeclarator stays on the original entry, not on this copy.
                    entry.SetText(((ConfigEntry2)item).GetText());
                    PendingDeclarations.AddFirst(entry);
                }
            }
            else
            {
                singleEntry = new ConfigEntry2();
                singleEntry.SetEnabled(false);
                singleEntry.SetText(firstDeclarator.Link54.GetText());
                PendingDeclarations.AddFirst(singleEntry);
            }
        }
        catch (ParseException re)
        {
            // If a ParseException reaches here, nothing is added to PendingDeclarations, because
            // that step is the last one in the try.
            Report(re);
            Synchronize(Input, re);
            retval.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)retval.get_First(), Input.LookAhead(-1), re));
        }
        return retval;
    }

    /// <summary>
    /// Parses one declarator: a type-69 token whose GetFamilyName becomes the entry text,
    /// optionally followed by a type-11 token and an initializer from ParseRelational2.
    /// </summary>
    private Cell54 ParseDeclarator()
    {
        Cell54 retval = new Cell54();
        retval.set_First(Input.LookAhead(1));
        Checkpoint root = null;
        ILayoutSettings nameToken = null;
        ArgumentNode initializer;
        ILayoutSettings assignToken = null;
        initializer = null;
        Checkpoint nameNode = null;
        Checkpoint assignNode = null;
        // The entry exists before the try, so ParseDeclaration can always read Link54 and call
        // SetEnabled on it, even after a failure here.
        retval.Link54 = new ConfigEntry2();
        retval.Link54.SetEnabled(true);
        try
        {
            root = ActiveBuffer.CreateRoot();
            nameToken = (ILayoutSettings)Match(Input, 69, CodeDescriptor215);
            nameNode = ActiveBuffer.CreateNode(nameToken);
            ActiveBuffer.AddChild(root, nameNode);
            retval.Link54.SetText(nameToken.GetFamilyName());
            // This is a one-token decision. Alternative 2, no initializer, is the default, and
            // only a type-11 lookahead selects alternative 1.
            int altStmt = 2;
            int next = Input.ReadInt(1);
            if (next == 11)
                altStmt = 1;
            if (altStmt == 1)
            {
                assignToken = (ILayoutSettings)Match(Input, 11, CodeDescriptor216);
                assignNode = ActiveBuffer.CreateNode(assignToken);
                // BecomeRoot makes the type-11 node the root of this tree, with the name node
                // already under the old root below it. The initializer is then added as its next
                // child.
                root = ActiveBuffer.BecomeRoot(assignNode, root);
                PushFollowSet(CodeDescriptor217);
                initializer = ParseRelational2();
                NestingTracker.Depth--;
                ActiveBuffer.AddChild(root, initializer.GetValue());
                // The initializer's semantic node becomes the entry's target. Without the optional
                // part, the target is never set.
                retval.Link54.SetTarget(initializer.Link10);
            }
            retval.set_Second(Input.LookAhead(-1));
            retval.SetValue(ActiveBuffer.FinishTree(root));
            ActiveBuffer.SetBoundaries(retval.GetValue(), (ILayoutSettings)retval.get_First(), (ILayoutSettings)retval.get_Second());
        }
        catch (ParseException re)
        {
            Report(re);
            Synchronize(Input, re);
            retval.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)retval.get_First(), Input.LookAhead(-1), re));
        }
        return retval;
    }

    /// <summary>
    /// Same shape as ParseDeclarator, but the initializer comes from ParseRelationalChain and its
    /// Link05 becomes the target. The entry is created enabled, and no caller in this file disables
    /// it.
    /// </summary>
    private Cell35 ParseParameter()
    {
        Cell35 retval = new Cell35();
        retval.set_First(Input.LookAhead(1));
        Checkpoint root = null;
        ILayoutSettings nameToken = null;
        Cell05 initializer;
        ILayoutSettings assignToken = null;
        initializer = null;
        Checkpoint nameNode = null;
        Checkpoint assignNode = null;
        retval.Link35 = new ConfigEntry2();
        retval.Link35.SetEnabled(true);
        try
        {
            root = ActiveBuffer.CreateRoot();
            nameToken = (ILayoutSettings)Match(Input, 69, CodeDescriptor218);
            nameNode = ActiveBuffer.CreateNode(nameToken);
            ActiveBuffer.AddChild(root, nameNode);
            retval.Link35.SetText(nameToken.GetFamilyName());
            // As in ParseDeclarator, the initializer is parsed only when the very next token is
            // type 11.
            int altStmt = 2;
            int next = Input.ReadInt(1);
            if (next == 11)
                altStmt = 1;
            if (altStmt == 1)
            {
                assignToken = (ILayoutSettings)Match(Input, 11, CodeDescriptor219);
                assignNode = ActiveBuffer.CreateNode(assignToken);
                // The type-11 node becomes the root over the name node, so the tree reads as that
                // operator applied to the name and the initializer.
                root = ActiveBuffer.BecomeRoot(assignNode, root);
                PushFollowSet(CodeDescriptor220);
                initializer = ParseRelationalChain();
                NestingTracker.Depth--;
                ActiveBuffer.AddChild(root, initializer.GetValue());
                retval.Link35.SetTarget(initializer.Link05);
            }
            retval.set_Second(Input.LookAhead(-1));
            retval.SetValue(ActiveBuffer.FinishTree(root));
            ActiveBuffer.SetBoundaries(retval.GetValue(), (ILayoutSettings)retval.get_First(), (ILayoutSettings)retval.get_Second());
        }
        catch (ParseException re)
        {
            Report(re);
            Synchronize(Input, re);
            retval.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)retval.get_First(), Input.LookAhead(-1), re));
        }
        return retval;
    }

    /// <summary>
    /// Matches a single type-133 token and produces a Context7. The matched token is never added to
    /// the tree, so the finished tree has no children.
    /// </summary>
    private AssignmentResult ParseEmptyStatement()
    {
        AssignmentResult retval = new AssignmentResult();
        retval.set_First(Input.LookAhead(1));
        Checkpoint root = null;
        try
        {
            root = ActiveBuffer.CreateRoot();
            Match(Input, 133, CodeDescriptor221);
            // Context7 is assigned only after the match succeeds. If the match fails, Link14 stays
            // unset and ParseExpression2 receives null for this alternative.
            retval.Link14 = new Context7();
            retval.set_Second(Input.LookAhead(-1));
            retval.SetValue(ActiveBuffer.FinishTree(root));
            ActiveBuffer.SetBoundaries(retval.GetValue(), (ILayoutSettings)retval.get_First(), (ILayoutSettings)retval.get_Second());
        }
        catch (ParseException re)
        {
            Report(re);
            Synchronize(Input, re);
            retval.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)retval.get_First(), Input.LookAhead(-1), re));
        }
        return retval;
    }

    /// <summary>
    /// Parses an expression list followed by an atom, wrapping the list's semantic node in a
    /// VisitableWrapper.
    /// </summary>
    private StatementHolder ParseTypeSpecifier2()
    {
        StatementHolder retval = new StatementHolder();
        retval.set_First(Input.LookAhead(1));
        Checkpoint root = null;
        ValueResult expressions = null;
        try
        {
            root = ActiveBuffer.CreateRoot();
            PushFollowSet(CodeDescriptor222);
            expressions = ParseExpressionList();
            NestingTracker.Depth--;
            ActiveBuffer.AddChild(root, expressions.GetValue());
            PushFollowSet(CodeDescriptor223);
            // The atom's result is discarded. Its tokens are consumed and counted in the bounds,
            // but its tree is not added under root.
            ParseAtom();
            NestingTracker.Depth--;
            // The wrapper is built even when the list produced no semantic node, so Statement is a
            // non-null wrapper around null in that case.
            retval.Statement = new VisitableWrapper(expressions != null ? expressions.Link02 : null);
            retval.set_Second(Input.LookAhead(-1));
            retval.SetSyntax(ActiveBuffer.FinishTree(root));
            ActiveBuffer.SetBoundaries(retval.Syntax(), (ILayoutSettings)retval.get_First(), (ILayoutSettings)retval.get_Second());
        }
        catch (ParseException re)
        {
            Report(re);
            Synchronize(Input, re);
            retval.SetSyntax(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)retval.get_First(), Input.LookAhead(-1), re));
        }
        return retval;
    }

    /// <summary>
    /// Parses a type-73 token, a condition between tokens of type 91 and 131, a then-statement, and
    /// optionally a type-45 token with an else-statement, filling a Definition2.
    /// </summary>
    private Cell25 ParseIndexedAccess()
    {
        Cell25 retval = new Cell25();
        retval.set_First(Input.LookAhead(1));
        Checkpoint root = null;
        ItemNode thenStatement, elseStatement;
        ValueResult condition;
        Definition2 definition;
        ILayoutSettings keywordToken = null;
        ILayoutSettings openToken = null;
        ILayoutSettings closeToken = null;
        ILayoutSettings elseToken = null;
        thenStatement = null;
        elseStatement = null;
        condition = null;
        Checkpoint keywordNode = null;
        Checkpoint openNode = null;
        Checkpoint closeNode = null;
        Checkpoint elseNode = null;
        // The Definition2 is in Link25 before parsing starts. Parts are set one by one as each is
        // parsed, so after an error it holds only the parts reached.
        definition = new Definition2();
        retval.Link25 = definition;
        try
        {
            root = ActiveBuffer.CreateRoot();
            keywordToken = (ILayoutSettings)Match(Input, 73, CodeDescriptor224);
            keywordNode = ActiveBuffer.CreateNode(keywordToken);
            ActiveBuffer.AddChild(root, keywordNode);
            openToken = (ILayoutSettings)Match(Input, 91, CodeDescriptor225);
            openNode = ActiveBuffer.CreateNode(openToken);
            ActiveBuffer.AddChild(root, openNode);
            PushFollowSet(CodeDescriptor226);
            // The condition is parsed with ParseExpressionList, so a list of expressions is
            // accepted between the two tokens.
            condition = ParseExpressionList();
            NestingTracker.Depth--;
            ActiveBuffer.AddChild(root, condition.GetValue());
            definition.SetCondition(condition != null ? condition.Link02 : null);
            closeToken = (ILayoutSettings)Match(Input, 131, CodeDescriptor227);
            closeNode = ActiveBuffer.CreateNode(closeToken);
            ActiveBuffer.AddChild(root, closeNode);
            PushFollowSet(CodeDescriptor228);
            // The then-statement is a full ParseStatement3, so it can be a block or another
            // statement of this same form.
            thenStatement = ParseStatement3();
            NestingTracker.Depth--;
            ActiveBuffer.AddChild(root, thenStatement.Syntax());
            definition.SetThen(thenStatement != null ? thenStatement.Statement : null);
            // The else-part is optional and defaults to absent. The value from ReadInt(2) is not
            // used; the choice rests on ReadInt(1) alone. Any type-45 token after the
            // then-statement is therefore taken by the innermost call of this rule that is still
            // open, and an outer call never sees it.
            int altStmt = 2;
            int next = Input.ReadInt(1);
            if (next == 45)
            {
                Input.ReadInt(2);
                if (Input.ReadInt(1) == 45)
                    altStmt = 1;
            }
            if (altStmt == 1)
            {
                // This check repeats the one that chose alternative 1, so it passes whenever that
                // branch is reached.
                if (Input.ReadInt(1) != 45)
                    throw new NamedPair(Input, StringTable5.Lookup(-844375727), StringTable5.Lookup(-844375697));
                elseToken = (ILayoutSettings)Match(Input, 45, CodeDescriptor229);
                elseNode = ActiveBuffer.CreateNode(elseToken);
                ActiveBuffer.AddChild(root, elseNode);
                PushFollowSet(CodeDescriptor230);
                // The else-statement is also a full ParseStatement3, so chains of this form nest
                // through the else branch.
                elseStatement = ParseStatement3();
                NestingTracker.Depth--;
                ActiveBuffer.AddChild(root, elseStatement.Syntax());
                definition.SetElse(elseStatement != null ? elseStatement.Statement : null);
            }
            retval.set_Second(Input.LookAhead(-1));
            retval.SetValue(ActiveBuffer.FinishTree(root));
            ActiveBuffer.SetBoundaries(retval.GetValue(), (ILayoutSettings)retval.get_First(), (ILayoutSettings)retval.get_Second());
        }
        catch (ParseException re)
        {
            Report(re);
            Synchronize(Input, re);
            retval.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)retval.get_First(), Input.LookAhead(-1), re));
        }
        return retval;
    }

    /// <summary>
    /// Chooses one of three clause rules from a single lookahead token (41, 165 or 59) and copies
    /// the chosen clause's semantic node into Statement.
    /// </summary>
    private ClauseHolder ParseOperator()
    {
        ClauseHolder retval = new ClauseHolder();
        retval.set_First(Input.LookAhead(1));
        Checkpoint root = null;
        int altStmt;
        FromClause fromClause = null;
        Cell45 whereClause = null;
        BinaryResult orderClause = null;
        try
        {
            // Unlike ParseExpression2, this decision is a plain switch on one token, with no state
            // machine.
            int next = Input.ReadInt(1);
            switch (next)
            {
                case 41:
                    altStmt = 1;
                    break;
                case 165:
                    altStmt = 2;
                    break;
                case 59:
                    altStmt = 3;
                    break;
                default:
                    // Any other token throws DiagnosticMessage before anything is consumed. It is
                    // handled by the catch below only if that type is a ParseException.
                    throw new DiagnosticMessage(string.Empty, 64, 0, Input);
            }
            switch (altStmt)
            {
                case 1:
                    root = ActiveBuffer.CreateRoot();
                    PushFollowSet(CodeDescriptor231);
                    fromClause = ParseFromClause();
                    NestingTracker.Depth--;
                    // fromClause.Statement is read without a null check. ParseFromClause, like
                    // every rule here, returns a result object even after an error.
                    retval.Statement = fromClause.Statement;
                    ActiveBuffer.AddChild(root, fromClause.Syntax());
                    break;
                case 2:
                    root = ActiveBuffer.CreateRoot();
                    PushFollowSet(CodeDescriptor232);
                    whereClause = ParseWhereClause();
                    NestingTracker.Depth--;
                    retval.Statement = whereClause.Link45;
                    ActiveBuffer.AddChild(root, whereClause.GetValue());
                    break;
                case 3:
                    root = ActiveBuffer.CreateRoot();
                    PushFollowSet(CodeDescriptor233);
                    orderClause = ParseOrderClause();
                    NestingTracker.Depth--;
                    // Link36 is cast through object to ItemBase3. The cast is checked at run time
                    // and throws if the node is of another type.
                    retval.Statement = (ItemBase3)(object)orderClause.Link36;
                    ActiveBuffer.AddChild(root, orderClause.GetValue());
                    break;
            }
            retval.set_Second(Input.LookAhead(-1));
            // The tree holds only the chosen clause's subtree, under a fresh root.
            retval.SetSyntax(ActiveBuffer.FinishTree(root));
            ActiveBuffer.SetBoundaries(retval.Syntax(), (ILayoutSettings)retval.get_First(), (ILayoutSettings)retval.get_Second());
        }
        catch (ParseException re)
        {
            Report(re);
            Synchronize(Input, re);
            retval.SetSyntax(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)retval.get_First(), Input.LookAhead(-1), re));
        }
        return retval;
    }
}
