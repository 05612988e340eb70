internal sealed partial class ExpressionParser : NodeBinding
{
    /// <summary>
    /// Parses one element of a block's body. It picks one of three alternatives with State.Scan,
    /// runs the matching sub-rule, and returns an OperandNode2. That result holds the sub-rule's
    /// tree as its format, the span from its first to its last token, and in textSource the object
    /// the sub-rule produced. ParseBlock2 and both branches of ParseFunction call this, so blocks
    /// and branch bodies nest through it.
    /// </summary>
    private ExpressionParser.OperandNode2 ParseAssignment()
    {
        ExpressionParser.OperandNode2 result = new ExpressionParser.OperandNode2();
        // The primary value is the first token of the rule, read before anything is consumed.
        // Together with the secondary value set after parsing, it gives the span stored by
        // SetAttribute and by the error node in the catch.
        result.SetPrimaryValue(this.innerNode.PeekToken(1));
        INode root = null;
        ExpressionParser.BlockResult blockResult;
        ExpressionParser.SourceSlot statementResult;
        ExpressionParser.ArgumentResult2 functionResult = null;
        blockResult = null;
        statementResult = null;
        try
        {
            int alternative = 3;
            // The 3 set above is always overwritten by State.Scan, which chooses the alternative
            // from the upcoming tokens; case 3 (a full ParseStatement) is the general path.
            alternative = this.State.Scan(this.innerNode);
            switch (alternative)
            {
            case 1:
                root = this.gwan.CreateEmptyNode();
                // Alternative 1 is only valid when the next token is type 85, the same type
                // ParseBlock2 matches first. Any other type throws KeyValueNode, which leaves this
                // method and reaches neither the block parser nor the catch below.
                if (this.innerNode.PeekType(1) != 85)
                {
                    throw new KeyValueNode(this.innerNode, StringDecoder2.GetString(1580834954), StringDecoder2.GetString(1580834970));
                }
                // PushFollow is paired with the followDepth decrement after the call. The entry
                // pushed here only lives while ParseBlock2 runs.
                this.PushFollow(ExpressionParser.AssignToken);
                blockResult = this.ParseBlock2();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, blockResult.GetFormat());
                // For a block, textSource becomes the StatementList that ParseBlock2 fills and
                // stamps with its own source span.
                result.textSource = ((blockResult != null) ? blockResult.countSource : null);
                break;
            case 2:
                root = this.gwan.CreateEmptyNode();
                // Alternative 2 likewise requires the next token to be type 62 before
                // ParseFunctionDeclaration is entered.
                if (this.innerNode.PeekType(1) != 62)
                {
                    throw new KeyValueNode(this.innerNode, StringDecoder2.GetString(1580834954), StringDecoder2.GetString(1580835000));
                }
                this.PushFollow(ExpressionParser.CloseAngleToken2);
                functionResult = this.ParseFunctionDeclaration();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, functionResult.GetFormat());
                // Unlike the other two branches, this copies functionResult.textSource without a
                // null test.
                result.textSource = functionResult.textSource;
                break;
            case 3:
                root = this.gwan.CreateEmptyNode();
                this.PushFollow(ExpressionParser.SemicolonToken);
                // Alternative 3 hands the whole statement to ParseStatement, which also attaches a
                // source span to most statement objects.
                statementResult = this.ParseStatement();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, statementResult.GetFormat());
                result.textSource = ((statementResult != null) ? statementResult.textSource : null);
                break;
            }
            // PeekToken(-1) is the last token consumed, so primary and secondary together bound
            // exactly the tokens this rule ate. If nothing was consumed, the secondary token
            // precedes the primary one.
            result.SetSecondaryValue(this.innerNode.PeekToken(-1));
            // UnwrapNode turns the collected child list under root into this rule's tree.
            // SetAttribute then records the start and stop tokens on it.
            result.SetFormat(this.gwan.UnwrapNode(root));
            this.gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException ex)
        {
            // The error is reported first, and then Recover advances the stream. The error node
            // below spans from the rule's first token to whatever token Recover left as the last
            // consumed, so the caller still gets a non-null format to append.
            this.ReportError(ex);
            this.Recover(this.innerNode, ex);
            result.SetFormat(this.gwan.CreateNodeFromParts(this.innerNode, (IRankedItem)result.GetPrimaryValue(), this.innerNode.PeekToken(-1), ex));
        }
        // After an error, textSource keeps whatever was set before the failure. Callers that read
        // it must allow null.
        return result;
    }

    /// <summary>
    /// Parses one statement. Reader.Scan picks one of thirteen alternatives, and each calls a
    /// sub-rule, keeps its tree and copies its semantic object into textSource. Each sub-rule's
    /// result type names that object differently (textSource, scopeItem, colorSource, scope,
    /// itemTarget, literalTarget, fieldTarget), which is why every branch reads a different member.
    /// </summary>
    private ExpressionParser.SourceSlot ParseStatement()
    {
        ExpressionParser.SourceSlot result = new ExpressionParser.SourceSlot();
        result.SetPrimaryValue(this.innerNode.PeekToken(1));
        INode root = null;
        ExpressionParser.AnchorSlot conditionalResult = null;
        ExpressionParser.DescriptionSlot emptyResult = null;
        ExpressionParser.LevelSlot loopResult = null;
        ExpressionParser.FunctionResult functionResult = null;
        ExpressionParser.ActiveItemSlot jumpResult = null;
        ExpressionParser.CaseResult useResult = null;
        ExpressionParser.ShowStatementNode showResult = null;
        ExpressionParser.BreakResult setResult = null;
        ExpressionParser.AssignStatementNode assignResult = null;
        ExpressionParser.ItemNode tableResult = null;
        ExpressionParser.CaptionSlot selectResult = null;
        ExpressionParser.JoinClauseNode joinResult = null;
        ExpressionParser.FieldNode fromResult = null;
        try
        {
            int num = 13;
            // The initial 13 is replaced by Reader.Scan's choice. The cases below are the only
            // values handled.
            num = this.Reader.Scan(this.innerNode);
            switch (num)
            {
            // Every case has the same shape: a fresh empty root, a follow entry pushed, the
            // sub-rule call, the entry popped by the followDepth decrement, the sub-tree appended,
            // and the semantic object copied with a null guard.
            case 1:
                root = this.gwan.CreateEmptyNode();
                this.PushFollow(ExpressionParser.TokenKind194);
                // Alternative 1 parses the declaration form. Its textSource is either a single
                // SavedState or an ElementList5 of them, depending on how many names were
                // declared.
                conditionalResult = this.ParseConditional2();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, conditionalResult.GetFormat());
                result.textSource = ((conditionalResult != null) ? conditionalResult.textSource : null);
                break;
            case 2:
                root = this.gwan.CreateEmptyNode();
                this.PushFollow(ExpressionParser.DoKeywordToken);
                emptyResult = this.ParseEmptyStatement();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, emptyResult.GetFormat());
                result.textSource = ((emptyResult != null) ? emptyResult.textSource : null);
                break;
            case 3:
                root = this.gwan.CreateEmptyNode();
                this.PushFollow(ExpressionParser.TokenKind196);
                loopResult = this.ParseLoop();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, loopResult.GetFormat());
                result.textSource = ((loopResult != null) ? loopResult.textSource : null);
                break;
            case 4:
                root = this.gwan.CreateEmptyNode();
                this.PushFollow(ExpressionParser.ForKeywordToken);
                // Alternative 4's object is the LinkedNode3 created by ParseFunction. That type is
                // excluded from span attachment further down.
                functionResult = this.ParseFunction();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, functionResult.GetFormat());
                result.textSource = ((functionResult != null) ? functionResult.scopeItem : null);
                break;
            case 5:
                root = this.gwan.CreateEmptyNode();
                this.PushFollow(ExpressionParser.ReturnKeywordToken);
                // ParseJump chooses its own sub-rule from the next token, so any token it does not
                // expect fails there rather than here.
                jumpResult = this.ParseJump();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, jumpResult.GetFormat());
                result.textSource = ((jumpResult != null) ? jumpResult.textSource : null);
                break;
            case 6:
                root = this.gwan.CreateEmptyNode();
                this.PushFollow(ExpressionParser.IfKeywordToken);
                useResult = this.ParseUseStatement();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, useResult.GetFormat());
                result.textSource = ((useResult != null) ? useResult.textSource : null);
                break;
            case 7:
                root = this.gwan.CreateEmptyNode();
                this.PushFollow(ExpressionParser.ElseKeywordToken);
                showResult = this.ParseShowStatement();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, showResult.GetFormat());
                result.textSource = ((showResult != null) ? showResult.textSource : null);
                break;
            case 8:
                root = this.gwan.CreateEmptyNode();
                this.PushFollow(ExpressionParser.SwitchKeywordToken);
                // Here the object comes from BreakResult.colorSource rather than a textSource
                // field.
                setResult = this.ParseSetStatement();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, setResult.GetFormat());
                result.textSource = ((setResult != null) ? setResult.colorSource : null);
                break;
            case 9:
                root = this.gwan.CreateEmptyNode();
                this.PushFollow(ExpressionParser.CaseKeywordToken);
                assignResult = this.ParseAssignStatement();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, assignResult.GetFormat());
                result.textSource = ((assignResult != null) ? assignResult.scope : null);
                break;
            case 10:
                root = this.gwan.CreateEmptyNode();
                this.PushFollow(ExpressionParser.TokenKind203);
                // For this and the next two alternatives, the stored members are itemTarget,
                // literalTarget and fieldTarget respectively.
                tableResult = this.ParseTableRef();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, tableResult.GetFormat());
                result.textSource = ((tableResult != null) ? tableResult.itemTarget : null);
                break;
            case 11:
                root = this.gwan.CreateEmptyNode();
                this.PushFollow(ExpressionParser.ThrowKeywordToken);
                selectResult = this.ParseSelectClause();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, selectResult.GetFormat());
                result.textSource = ((selectResult != null) ? selectResult.textSource : null);
                break;
            case 12:
                root = this.gwan.CreateEmptyNode();
                this.PushFollow(ExpressionParser.TokenKind205);
                joinResult = this.ParseJoinClause();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, joinResult.GetFormat());
                result.textSource = ((joinResult != null) ? joinResult.literalTarget : null);
                break;
            case 13:
                root = this.gwan.CreateEmptyNode();
                this.PushFollow(ExpressionParser.LockKeywordToken);
                fromResult = this.ParseFromClause();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, fromResult.GetFormat());
                result.textSource = ((fromResult != null) ? fromResult.fieldTarget : null);
                break;
            }
            // The span ends at the last consumed token, so statements that consumed nothing have
            // no real extent.
            result.SetSecondaryValue(this.innerNode.PeekToken(-1));
            result.SetFormat(this.gwan.UnwrapNode(root));
            this.gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
            // Only objects whose types are outside this list get their source span attached here.
            // StatementList and LinkedNode3 are in the list, so block and ParseFunction results
            // are skipped here. ParseBlock2 sets its own span. A branch that leaves textSource
            // null is skipped as well.
            if (result.textSource != null && !(result.textSource is QuadNode) && !(result.textSource is StatementList) && !(result.textSource is NodePair2) && !(result.textSource is VisitorPair) && !(result.textSource is GroupNode4) && !(result.textSource is ContainerNode4) && !(result.textSource is LinkedNode3))
            {
                // The primary and secondary values are cast to TextSpan2 here, while SetAttribute
                // above receives them as IRankedItem. Both casts must hold for any token the
                // stream returns.
                result.textSource.SetLinkedTarget(this.GetSourceSpan((TextSpan2)result.GetPrimaryValue(), (TextSpan2)result.GetSecondaryValue()));
            }
        }
        catch (ResolutionException ex)
        {
            // Span attachment is inside the try, so a statement that fails in this method never
            // gets a linked target.
            this.ReportError(ex);
            this.Recover(this.innerNode, ex);
            result.SetFormat(this.gwan.CreateNodeFromParts(this.innerNode, (IRankedItem)result.GetPrimaryValue(), this.innerNode.PeekToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// Parses a token of type 85, then statements while the lookahead is in a fixed set of token
    /// types, then a token of type 125. Each statement's object is collected into the StatementList
    /// kept in countSource. ParseAssignment's first alternative calls this.
    /// </summary>
    private ExpressionParser.BlockResult ParseBlock2()
    {
        ExpressionParser.BlockResult result = new ExpressionParser.BlockResult();
        result.SetPrimaryValue(this.innerNode.PeekToken(1));
        INode root = null;
        ExpressionParser.OperandNode2 statement = null;
        IRankedItem openToken = null;
        IRankedItem closeToken = null;
        statement = null;
        INode openNode = null;
        INode closeNode = null;
        // The list is created before the try, so even a failed block returns a non-null
        // countSource. It may be empty or partly filled.
        result.countSource = new StatementList();
        try
        {
            root = this.gwan.CreateEmptyNode();
            // MatchToken both checks the type and consumes the token. A mismatch surfaces as a
            // ResolutionException handled by this method's catch.
            openToken = (IRankedItem)this.MatchToken(this.innerNode, 85, ExpressionParser.OpenParenToken);
            openNode = this.gwan.CreateNodeFromToken(openToken);
            this.gwan.AppendChild(root, openNode);
            for (;;)
            {
                int num = 2;
                // The loop continues only while the next token type is in this case list. The list
                // includes 85 and 62, which ParseAssignment's first two alternatives test, and 41,
                // 59 and 165, which ParseJump dispatches on, so each listed type can begin an
                // element. Any other type, including 125, ends the loop.
                int kind = this.innerNode.PeekType(1);
                switch (kind)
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
                    num = 1;
                    break;
                }
                // With num still 2, the token is not in the list. The loop exits and the closing
                // match follows.
                if (num != 1)
                {
                    break;
                }
                this.PushFollow(ExpressionParser.StatementStartToken);
                // Each element goes through ParseAssignment, so a nested block recurses back into
                // ParseBlock2 through that method's alternative 1.
                statement = this.ParseAssignment();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, statement.GetFormat());
                // The statement's textSource is appended even when it is null, as it is after a
                // failed element. The list therefore has one entry per parsed element, in source
                // order.
                result.countSource.GetItems().AddLast((statement != null) ? statement.textSource : null);
            }
            // If the loop stopped on a token other than type 125, this match fails and the block
            // goes through the catch without getting its span.
            closeToken = (IRankedItem)this.MatchToken(this.innerNode, 125, ExpressionParser.CloseBraceToken);
            closeNode = this.gwan.CreateNodeFromToken(closeToken);
            this.gwan.AppendChild(root, closeNode);
            result.SetSecondaryValue(this.innerNode.PeekToken(-1));
            result.SetFormat(this.gwan.UnwrapNode(root));
            this.gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
            // This is where a block gets its source span. ParseStatement deliberately leaves
            // StatementList alone, so this line is the only place it is set for blocks.
            result.countSource.SetLinkedTarget(this.GetSourceSpan((TextSpan2)result.GetPrimaryValue(), (TextSpan2)result.GetSecondaryValue()));
        }
        catch (ResolutionException ex)
        {
            this.ReportError(ex);
            this.Recover(this.innerNode, ex);
            result.SetFormat(this.gwan.CreateNodeFromParts(this.innerNode, (IRankedItem)result.GetPrimaryValue(), this.innerNode.PeekToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// Parses a type-161 keyword, one or more comma-separated declarators and a trailing
    /// ParsePrimary3 part. The result's textSource is a lone SavedState for one name, or an
    /// ElementList5 holding every declarator's SavedState for several. Copies of the declared names
    /// are also pushed onto pendingDeclarations.
    /// </summary>
    private ExpressionParser.AnchorSlot ParseConditional2()
    {
        ExpressionParser.AnchorSlot result = new ExpressionParser.AnchorSlot();
        result.SetPrimaryValue(this.innerNode.PeekToken(1));
        INode root = null;
        // The list is allocated up front but only becomes the result once a comma is seen. Its
        // count doubles as the "more than one declarator" flag.
        ElementList5 declarations = new ElementList5();
        try
        {
            root = this.gwan.CreateEmptyNode();
            IRankedItem keywordToken = (IRankedItem)this.MatchToken(this.innerNode, 161, ExpressionParser.OpenBracketToken2);
            INode keywordNode = this.gwan.CreateNodeFromToken(keywordToken);
            this.gwan.AppendChild(root, keywordNode);
            this.PushFollow(ExpressionParser.TokenKind211);
            ExpressionParser.DeclaratorResult firstDeclarator = this.ParseDeclarator();
            this.parseState.followDepth--;
            this.gwan.AppendChild(root, firstDeclarator.GetFormat());
            // ParseDeclarator creates the state enabled, and this turns it off before it is
            // stored.
            firstDeclarator.rateSource.SetEnabled(false);
            result.textSource = firstDeclarator.rateSource;
            for (;;)
            {
                int num = 2;
                // Only a type-28 token continues the list. Anything else ends the declarators and
                // moves on to the trailing part.
                if (this.innerNode.PeekType(1) == 28)
                {
                    num = 1;
                }
                if (num != 1)
                {
                    break;
                }
                IRankedItem commaToken = (IRankedItem)this.MatchToken(this.innerNode, 28, ExpressionParser.CommaToken);
                INode commaNode = this.gwan.CreateNodeFromToken(commaToken);
                this.gwan.AppendChild(root, commaNode);
                // On the first comma only, the single SavedState already in textSource is moved
                // into the list and the list replaces it. For "a, b, c", the first comma gives
                // [a], b is added, the second comma finds a count of 1 and skips this step, and c
                // is added, ending at [a, b, c].
                if (declarations.GetElements().Count == 0)
                {
                    declarations.GetElements().Add(result.textSource);
                    result.textSource = declarations;
                }
                this.PushFollow(ExpressionParser.ListItemToken);
                ExpressionParser.DeclaratorResult nextDeclarator = this.ParseDeclarator();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, nextDeclarator.GetFormat());
                // Later declarators are added first and disabled afterwards. The object in the
                // list is the same one, so it ends up disabled just like the first.
                declarations.GetElements().Add(nextDeclarator.rateSource);
                nextDeclarator.rateSource.SetEnabled(false);
            }
            this.PushFollow(ExpressionParser.EndListToken);
            // The trailing part's tree is appended, but its result is not kept in textSource.
            ExpressionParser.ArrayResult primaryResult = this.ParsePrimary3();
            this.parseState.followDepth--;
            this.gwan.AppendChild(root, primaryResult.GetFormat());
            result.SetSecondaryValue(this.innerNode.PeekToken(-1));
            result.SetFormat(this.gwan.UnwrapNode(root));
            this.gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
            // This runs only after the whole rule, including the trailing part, has parsed without
            // an exception reaching this method. A failure caught here adds nothing to
            // pendingDeclarations.
            if (declarations.GetElements().Count > 0)
            {
                // Every element is a SavedState, because only rateSource objects are ever added,
                // so the cast holds.
                foreach (object element in declarations.GetElements())
                {
                    SavedState saved = new SavedState();
                    saved.SetEnabled(false);
                    saved.SetDescription(((SavedState)element).GetDescription());
                    // New disabled SavedState copies carrying only the name are pushed, not the
                    // objects kept in textSource. AddFirst puts them at the front in reverse
                    // order: for [a, b, c] the front becomes c, b, a.
                    this.pendingDeclarations.AddFirst(saved);
                }
            }
            else
            {
                // With one declarator the list stays empty, so a single copy of the first name is
                // pushed instead.
                SavedState saved2 = new SavedState();
                saved2.SetEnabled(false);
                saved2.SetDescription(firstDeclarator.rateSource.GetDescription());
                this.pendingDeclarations.AddFirst(saved2);
            }
        }
        catch (ResolutionException ex)
        {
            this.ReportError(ex);
            this.Recover(this.innerNode, ex);
            result.SetFormat(this.gwan.CreateNodeFromParts(this.innerNode, (IRankedItem)result.GetPrimaryValue(), this.innerNode.PeekToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// Parses a type-69 name with an optional type-11 token followed by an operand list. Its
    /// SavedState in rateSource carries the name as its description and, when present, the operand
    /// list's target as metadata.
    /// </summary>
    private ExpressionParser.DeclaratorResult ParseDeclarator()
    {
        ExpressionParser.DeclaratorResult result = new ExpressionParser.DeclaratorResult();
        result.SetPrimaryValue(this.innerNode.PeekToken(1));
        INode root = null;
        IRankedItem nameToken = null;
        ExpressionParser.ExpressionResult expression = null;
        IRankedItem colonToken = null;
        expression = null;
        INode nameNode = null;
        INode colonNode = null;
        // The state starts enabled. ParseConditional2, the caller shown here, disables it after
        // the call.
        result.rateSource = new SavedState();
        result.rateSource.SetEnabled(true);
        try
        {
            root = this.gwan.CreateEmptyNode();
            nameToken = (IRankedItem)this.MatchToken(this.innerNode, 69, ExpressionParser.IdentifierToken2);
            nameNode = this.gwan.CreateNodeFromToken(nameToken);
            this.gwan.AppendChild(root, nameNode);
            // GetLabel is read from the matched token. If MatchToken throws, the description is
            // never set and rateSource keeps an empty state.
            result.rateSource.SetDescription(nameToken.GetLabel());
            int num = 2;
            // The optional part is taken only when the very next token is type 11. Otherwise the
            // rule ends after the name.
            if (this.innerNode.PeekType(1) == 11)
            {
                num = 1;
            }
            if (num == 1)
            {
                colonToken = (IRankedItem)this.MatchToken(this.innerNode, 11, ExpressionParser.ColonToken2);
                colonNode = this.gwan.CreateNodeFromToken(colonToken);
                // MakeRoot returns a new root built from the type-11 node and the tree so far.
                // Later children are appended to that returned root, so the reassignment is
                // required.
                root = this.gwan.MakeRoot(colonNode, root);
                this.PushFollow(ExpressionParser.DeclaratorStartToken);
                expression = this.ParseOperandList();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, expression.GetFormat());
                // Metadata is set only on the optional path, so a bare name leaves it unset.
                result.rateSource.SetMetadata(expression.target);
            }
            result.SetSecondaryValue(this.innerNode.PeekToken(-1));
            result.SetFormat(this.gwan.UnwrapNode(root));
            this.gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException ex)
        {
            this.ReportError(ex);
            this.Recover(this.innerNode, ex);
            result.SetFormat(this.gwan.CreateNodeFromParts(this.innerNode, (IRankedItem)result.GetPrimaryValue(), this.innerNode.PeekToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// Has the same shape as ParseDeclarator, with its own follow entries, ParseListOperands for
    /// the optional part, and the operands' nameSource stored as metadata.
    /// </summary>
    private ExpressionParser.HeightSlot ParseParameter()
    {
        ExpressionParser.HeightSlot result = new ExpressionParser.HeightSlot();
        result.SetPrimaryValue(this.innerNode.PeekToken(1));
        INode root = null;
        IRankedItem nameToken = null;
        ExpressionParser.OffsetSlot operands = null;
        IRankedItem colonToken = null;
        operands = null;
        INode nameNode = null;
        INode colonNode = null;
        result.rateSource = new SavedState();
        result.rateSource.SetEnabled(true);
        try
        {
            root = this.gwan.CreateEmptyNode();
            // The token type 69 is the same as in ParseDeclarator. Only the follow token passed to
            // MatchToken differs.
            nameToken = (IRankedItem)this.MatchToken(this.innerNode, 69, ExpressionParser.ParameterIdentifierToken);
            nameNode = this.gwan.CreateNodeFromToken(nameToken);
            this.gwan.AppendChild(root, nameNode);
            result.rateSource.SetDescription(nameToken.GetLabel());
            int num = 2;
            if (this.innerNode.PeekType(1) == 11)
            {
                num = 1;
            }
            if (num == 1)
            {
                colonToken = (IRankedItem)this.MatchToken(this.innerNode, 11, ExpressionParser.ParameterColonToken);
                colonNode = this.gwan.CreateNodeFromToken(colonToken);
                root = this.gwan.MakeRoot(colonNode, root);
                this.PushFollow(ExpressionParser.ParameterStartToken);
                // ParseListOperands is used here instead of ParseOperandList, and its nameSource
                // rather than a target field becomes the metadata.
                operands = this.ParseListOperands();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, operands.GetFormat());
                result.rateSource.SetMetadata(operands.nameSource);
            }
            result.SetSecondaryValue(this.innerNode.PeekToken(-1));
            result.SetFormat(this.gwan.UnwrapNode(root));
            this.gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException ex)
        {
            this.ReportError(ex);
            this.Recover(this.innerNode, ex);
            result.SetFormat(this.gwan.CreateNodeFromParts(this.innerNode, (IRankedItem)result.GetPrimaryValue(), this.innerNode.PeekToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// Matches a single type-133 token and yields a new VisitTarget as its object.
    /// </summary>
    private ExpressionParser.DescriptionSlot ParseEmptyStatement()
    {
        ExpressionParser.DescriptionSlot result = new ExpressionParser.DescriptionSlot();
        result.SetPrimaryValue(this.innerNode.PeekToken(1));
        INode root = null;
        try
        {
            root = this.gwan.CreateEmptyNode();
            // The matched token is not turned into a node, so root stays empty and this rule's
            // tree has no children. The span from the primary and secondary values still covers
            // the token.
            this.MatchToken(this.innerNode, 133, ExpressionParser.BreakKeywordToken);
            // The VisitTarget is created only after a successful match. On failure textSource
            // stays null, and ParseStatement then skips span attachment.
            result.textSource = new VisitTarget();
            result.SetSecondaryValue(this.innerNode.PeekToken(-1));
            result.SetFormat(this.gwan.UnwrapNode(root));
            this.gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException ex)
        {
            this.ReportError(ex);
            this.Recover(this.innerNode, ex);
            result.SetFormat(this.gwan.CreateNodeFromParts(this.innerNode, (IRankedItem)result.GetPrimaryValue(), this.innerNode.PeekToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// Parses an expression list and then a ParsePrimary3 part. The expression list's nameSource is
    /// wrapped in a new PayloadNode.
    /// </summary>
    private ExpressionParser.LevelSlot ParseLoop()
    {
        ExpressionParser.LevelSlot result = new ExpressionParser.LevelSlot();
        result.SetPrimaryValue(this.innerNode.PeekToken(1));
        INode root = null;
        ExpressionParser.ExpressionNode expressionList = null;
        try
        {
            root = this.gwan.CreateEmptyNode();
            this.PushFollow(ExpressionParser.CaseLabelToken);
            // Only this sub-tree is appended to root.
            expressionList = this.ParseExpressionList();
            this.parseState.followDepth--;
            this.gwan.AppendChild(root, expressionList.GetFormat());
            this.PushFollow(ExpressionParser.CaseEndToken);
            // ParsePrimary3's result is neither appended nor stored, so its tokens count toward
            // the span but have no subtree here.
            this.ParsePrimary3();
            this.parseState.followDepth--;
            // PayloadNode is built even if nameSource is null, so textSource is non-null whenever
            // this line is reached.
            result.textSource = new PayloadNode((expressionList != null) ? expressionList.nameSource : null);
            result.SetSecondaryValue(this.innerNode.PeekToken(-1));
            result.SetFormat(this.gwan.UnwrapNode(root));
            this.gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException ex)
        {
            this.ReportError(ex);
            this.Recover(this.innerNode, ex);
            result.SetFormat(this.gwan.CreateNodeFromParts(this.innerNode, (IRankedItem)result.GetPrimaryValue(), this.innerNode.PeekToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// Parses type 73 and type 91 tokens, a condition, a type-131 token, a body and an optional
    /// type-45 token with a second body. It links them through one LinkedNode3: the condition's
    /// nameSource as owner, the first body as previous, the second as next.
    /// </summary>
    private ExpressionParser.FunctionResult ParseFunction()
    {
        ExpressionParser.FunctionResult result = new ExpressionParser.FunctionResult();
        result.SetPrimaryValue(this.innerNode.PeekToken(1));
        INode root = null;
        ExpressionParser.OperandNode2 body = null;
        ExpressionParser.OperandNode2 elseBody = null;
        ExpressionParser.ExpressionNode condition = null;
        IRankedItem keywordToken = null;
        IRankedItem openToken = null;
        IRankedItem closeToken = null;
        IRankedItem elseToken = null;
        body = null;
        elseBody = null;
        condition = null;
        INode keywordNode = null;
        INode openNode = null;
        INode closeNode = null;
        INode elseNode = null;
        // Created before the try and stored at once in scopeItem, so even a failed parse returns
        // the node. Any parts parsed before the failure are already linked.
        LinkedNode3 linkedNode = new LinkedNode3();
        result.scopeItem = linkedNode;
        try
        {
            root = this.gwan.CreateEmptyNode();
            keywordToken = (IRankedItem)this.MatchToken(this.innerNode, 73, ExpressionParser.OpenSquareToken);
            keywordNode = this.gwan.CreateNodeFromToken(keywordToken);
            this.gwan.AppendChild(root, keywordNode);
            openToken = (IRankedItem)this.MatchToken(this.innerNode, 91, ExpressionParser.CloseSquareToken);
            openNode = this.gwan.CreateNodeFromToken(openToken);
            this.gwan.AppendChild(root, openNode);
            this.PushFollow(ExpressionParser.TokenKind226);
            condition = this.ParseExpressionList();
            this.parseState.followDepth--;
            this.gwan.AppendChild(root, condition.GetFormat());
            // The condition's nameSource is linked as soon as it is parsed, before the type-131
            // token is matched.
            linkedNode.SetOwner((condition != null) ? condition.nameSource : null);
            closeToken = (IRankedItem)this.MatchToken(this.innerNode, 131, ExpressionParser.OpenChevronToken);
            closeNode = this.gwan.CreateNodeFromToken(closeToken);
            this.gwan.AppendChild(root, closeNode);
            this.PushFollow(ExpressionParser.TokenKind228);
            // The body goes through ParseAssignment, so it may be a block or any statement,
            // including another instance of this rule.
            body = this.ParseAssignment();
            this.parseState.followDepth--;
            this.gwan.AppendChild(root, body.GetFormat());
            linkedNode.SetPrevious((body != null) ? body.textSource : null);
            // The second part is taken only when the next token is type 45. Because the body above
            // is parsed first, a nested instance of this rule consumes a following type-45 token
            // itself, so that part binds to the innermost instance.
            int num = 2;
            if (this.innerNode.PeekType(1) == 45)
            {
                // The returned value is discarded. The decision still rests only on PeekType(1).
                this.innerNode.PeekType(2);
                if (this.innerNode.PeekType(1) == 45)
                {
                    num = 1;
                }
            }
            if (num == 1)
            {
                if (this.innerNode.PeekType(1) != 45)
                {
                    throw new KeyValueNode(this.innerNode, StringDecoder2.GetString(1580835672), StringDecoder2.GetString(1580835690));
                }
                // The type-45 token becomes a node in the tree before the second body is parsed.
                elseToken = (IRankedItem)this.MatchToken(this.innerNode, 45, ExpressionParser.OpenBlockToken2);
                elseNode = this.gwan.CreateNodeFromToken(elseToken);
                this.gwan.AppendChild(root, elseNode);
                this.PushFollow(ExpressionParser.BlockStartToken);
                elseBody = this.ParseAssignment();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, elseBody.GetFormat());
                // The second body's textSource goes into next. Without a type-45 token, next is
                // never set.
                linkedNode.SetNext((elseBody != null) ? elseBody.textSource : null);
            }
            result.SetSecondaryValue(this.innerNode.PeekToken(-1));
            result.SetFormat(this.gwan.UnwrapNode(root));
            this.gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException ex)
        {
            this.ReportError(ex);
            this.Recover(this.innerNode, ex);
            result.SetFormat(this.gwan.CreateNodeFromParts(this.innerNode, (IRankedItem)result.GetPrimaryValue(), this.innerNode.PeekToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// Chooses among three sub-rules from the next token type alone: 41 leads to ParseAssignment2,
    /// 165 to ParseComparison and 59 to ParseSequence2. That sub-rule's object is stored as
    /// textSource.
    /// </summary>
    private ExpressionParser.ActiveItemSlot ParseJump()
    {
        ExpressionParser.ActiveItemSlot result = new ExpressionParser.ActiveItemSlot();
        result.SetPrimaryValue(this.innerNode.PeekToken(1));
        INode root = null;
        int num;
        ExpressionParser.AssignmentNode returnResult = null;
        ExpressionParser.ComparisonNode throwResult = null;
        ExpressionParser.LabelResult labelResult = null;
        try
        {
            // The 3 is always overwritten, because every case below either assigns num or throws.
            num = 3;
            switch (this.innerNode.PeekType(1))
            {
            case 41:
                num = 1;
                break;
            case 59:
                num = 3;
                break;
            case 165:
                num = 2;
                break;
            default:
                // Any other token type throws DescribedItem2 before a root is created. If that
                // exception is not a ResolutionException it leaves this method uncaught.
                throw new DescribedItem2(string.Empty, 64, 0, this.innerNode);
            }
            // The numbering here is independent of the token types: type 165 maps to case 2 and
            // type 59 to case 3.
            switch (num)
            {
            case 1:
                root = this.gwan.CreateEmptyNode();
                this.PushFollow(ExpressionParser.ReturnValueToken);
                returnResult = this.ParseAssignment2();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, returnResult.GetFormat());
                result.textSource = returnResult.textSource;
                break;
            case 2:
                root = this.gwan.CreateEmptyNode();
                this.PushFollow(ExpressionParser.ThrowValueToken);
                throwResult = this.ParseComparison();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, throwResult.GetFormat());
                // The comparison result supplies its object through Image rather than a textSource
                // field.
                result.textSource = throwResult.Image;
                break;
            case 3:
                root = this.gwan.CreateEmptyNode();
                this.PushFollow(ExpressionParser.LabelToken);
                labelResult = this.ParseSequence2();
                this.parseState.followDepth--;
                this.gwan.AppendChild(root, labelResult.GetFormat());
                // idSource is cast to ElementBase5, so a label result holding any other type
                // throws InvalidCastException here.
                result.textSource = (ElementBase5)labelResult.idSource;
                break;
            }
            result.SetSecondaryValue(this.innerNode.PeekToken(-1));
            result.SetFormat(this.gwan.UnwrapNode(root));
            this.gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException ex)
        {
            this.ReportError(ex);
            this.Recover(this.innerNode, ex);
            result.SetFormat(this.gwan.CreateNodeFromParts(this.innerNode, (IRankedItem)result.GetPrimaryValue(), this.innerNode.PeekToken(-1), ex));
        }
        return result;
    }
}
