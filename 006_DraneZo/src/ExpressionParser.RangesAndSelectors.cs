internal sealed partial class ExpressionParser : NodeBinding
{
    /// <summary>
    /// Parses a fixed sequence into a flat tree: token 41, an assignment, token 165, token 91, an
    /// expression list, token 131, then a ParsePrimary3 body. Every matched token stays in the tree
    /// as a sibling under a nil root through AppendChild. ParseComparison differs: it makes its
    /// keyword the root and drops its delimiters. The result carries a VisitorPair of the
    /// expression list's nameSource and the assignment's textSource; the body's result goes only
    /// into the tree.
    /// </summary>
    private AssignmentNode ParseAssignment2()
    {
        AssignmentNode result = new AssignmentNode();
        // The first lookahead token is recorded as the start of this rule's span before anything
        // is consumed, and the catch block uses it to build the error node.
        result.SetPrimaryValue(innerNode.LookAheadToken(1));
        INode root = null;
        OperandNode2 target;
        ExpressionNode values;
        IRankedItem keywordToken = null;
        IRankedItem secondToken = null;
        IRankedItem openToken = null;
        IRankedItem closeToken = null;
        target = null;
        values = null;
        ArrayResult body = null;
        INode keywordNode = null;
        INode secondNode = null;
        INode openNode = null;
        INode closeNode = null;
        try
        {
            // The nil root collects children in match order; UnwrapNode at the end turns it into
            // the final tree for this rule.
            root = treeAdaptor.CreateNil();
            keywordToken = (IRankedItem)Match(innerNode, 41, TokenExpectation01);
            keywordNode = treeAdaptor.CreateNodeFromToken(keywordToken);
            treeAdaptor.AppendChild(root, keywordNode);
            // Each PushFollow before a subrule call is paired with a Depth decrement after the
            // call returns; keep the two together when adding or moving subrule calls.
            PushFollow(TokenExpectation02);
            target = ParseAssignment();
            ParseDepthState.Depth--;
            treeAdaptor.AppendChild(root, target.GetFormat());
            secondToken = (IRankedItem)Match(innerNode, 165, TokenExpectation03);
            secondNode = treeAdaptor.CreateNodeFromToken(secondToken);
            treeAdaptor.AppendChild(root, secondNode);
            openToken = (IRankedItem)Match(innerNode, 91, TokenExpectation04);
            openNode = treeAdaptor.CreateNodeFromToken(openToken);
            treeAdaptor.AppendChild(root, openNode);
            PushFollow(TokenExpectation05);
            values = ParseExpressionList();
            ParseDepthState.Depth--;
            treeAdaptor.AppendChild(root, values.GetFormat());
            closeToken = (IRankedItem)Match(innerNode, 131, TokenExpectation06);
            closeNode = treeAdaptor.CreateNodeFromToken(closeToken);
            treeAdaptor.AppendChild(root, closeNode);
            PushFollow(TokenExpectation07);
            body = ParsePrimary3();
            ParseDepthState.Depth--;
            treeAdaptor.AppendChild(root, body.GetFormat());
            // Both sides are null-guarded, so a missing sub-result gives a null entry in the pair
            // rather than an exception here.
            result.textSource = new VisitorPair(values != null ? values.nameSource : null, target != null ? target.textSource : null);
            // LookAheadToken(-1) is the last token consumed, so the primary and secondary values
            // bracket exactly the tokens this rule used.
            result.SetSecondaryValue(innerNode.LookAheadToken(-1));
            result.SetFormat(treeAdaptor.UnwrapNode(root));
            // The start and stop tokens are stamped onto the unwrapped node, so this must follow
            // SetFormat to reach the final tree.
            treeAdaptor.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException e)
        {
            // On a ResolutionException the error is reported and the input is resynchronised. The
            // tree is then replaced by a node built from the start token, the last consumed token
            // and the exception, so the caller still receives a result object.
            ReportError(e);
            Recover(innerNode, e);
            result.SetFormat(treeAdaptor.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.LookAheadToken(-1), e));
        }
        return result;
    }

    /// <summary>
    /// Parses token 165, then an expression list between tokens 91 and 131, then an assignment.
    /// Token 165 becomes the root, so the list and the assignment hang beneath it. Tokens 91 and
    /// 131 are checked but leave no node. Image pairs the list's nameSource with the assignment's
    /// textSource, with null-guards on both.
    /// </summary>
    private ComparisonNode ParseComparison()
    {
        ComparisonNode result = new ComparisonNode();
        result.SetPrimaryValue(innerNode.LookAheadToken(1));
        INode root = null;
        ExpressionNode values;
        OperandNode2 target;
        IRankedItem keywordToken = null;
        values = null;
        target = null;
        INode keywordNode = null;
        try
        {
            root = treeAdaptor.CreateNil();
            keywordToken = (IRankedItem)Match(innerNode, 165, TokenExpectation08);
            keywordNode = treeAdaptor.CreateNodeFromToken(keywordToken);
            // BecomeRoot makes the keyword node the parent, and later AppendChild calls add under
            // it instead of as siblings.
            root = treeAdaptor.BecomeRoot(keywordNode, root);
            // The discard keeps the check that token 91 is present without adding a node for it;
            // the same holds for token 131 below.
            _ = (IRankedItem)Match(innerNode, 91, TokenExpectation09);
            PushFollow(TokenExpectation10);
            values = ParseExpressionList();
            ParseDepthState.Depth--;
            treeAdaptor.AppendChild(root, values.GetFormat());
            _ = (IRankedItem)Match(innerNode, 131, TokenExpectation11);
            PushFollow(TokenExpectation12);
            target = ParseAssignment();
            ParseDepthState.Depth--;
            treeAdaptor.AppendChild(root, target.GetFormat());
            result.Image = new NodePair2(values != null ? values.nameSource : null, target != null ? target.textSource : null);
            result.SetSecondaryValue(innerNode.LookAheadToken(-1));
            result.SetFormat(treeAdaptor.UnwrapNode(root));
            treeAdaptor.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException e)
        {
            ReportError(e);
            Recover(innerNode, e);
            result.SetFormat(treeAdaptor.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.LookAheadToken(-1), e));
        }
        return result;
    }

    /// <summary>
    /// Parses token 59 as the root, then a term between tokens 91 and 131, then an assignment. The
    /// term's idSource becomes this result's idSource, and is then given the assignment's
    /// textSource through SetHoverStyle, so the order term-then-assignment matters.
    /// </summary>
    private LabelResult ParseSequence2()
    {
        LabelResult result = new LabelResult();
        result.SetPrimaryValue(innerNode.LookAheadToken(1));
        INode root = null;
        IdentitySlot term;
        OperandNode2 target;
        IRankedItem keywordToken = null;
        term = null;
        target = null;
        INode keywordNode = null;
        try
        {
            root = treeAdaptor.CreateNil();
            keywordToken = (IRankedItem)Match(innerNode, 59, TokenExpectation13);
            keywordNode = treeAdaptor.CreateNodeFromToken(keywordToken);
            root = treeAdaptor.BecomeRoot(keywordNode, root);
            _ = (IRankedItem)Match(innerNode, 91, TokenExpectation14);
            PushFollow(TokenExpectation15);
            term = ParseTerm();
            ParseDepthState.Depth--;
            treeAdaptor.AppendChild(root, term.GetFormat());
            // term cannot be null here, because ParseTerm always returns the object it creates;
            // only its idSource may be unset.
            result.idSource = term.idSource;
            _ = (IRankedItem)Match(innerNode, 131, TokenExpectation16);
            PushFollow(TokenExpectation17);
            target = ParseAssignment();
            ParseDepthState.Depth--;
            treeAdaptor.AppendChild(root, target.GetFormat());
            // The null-conditional skips the call when the term produced no idSource, so a term
            // with no descriptor does not stop the rule.
            result.idSource?.SetHoverStyle(target.textSource);
            result.SetSecondaryValue(innerNode.LookAheadToken(-1));
            result.SetFormat(treeAdaptor.UnwrapNode(root));
            treeAdaptor.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException e)
        {
            ReportError(e);
            Recover(innerNode, e);
            result.SetFormat(treeAdaptor.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.LookAheadToken(-1), e));
        }
        return result;
    }

    /// <summary>
    /// Chooses one of three term forms by a single token of lookahead. Token 161 leads to
    /// ParseRangeList, token 133 to ParseOrderList, and any of 24 listed token types to
    /// ParseSelectorList. Whichever branch runs, its descriptor (idSource, Function or
    /// conditionTarget) becomes this result's idSource, and its sub-tree is the only child of the
    /// nil root.
    /// </summary>
    private IdentitySlot ParseTerm()
    {
        IdentitySlot result = new IdentitySlot();
        result.SetPrimaryValue(innerNode.LookAheadToken(1));
        INode root = null;
        RangeListNode rangeList = null;
        IccValueCell selectorList = null;
        ConditionNode orderList = null;
        try
        {
            int alternative;
            int next = innerNode.LookAhead(1);
            switch (next)
            {
                case 161:
                    alternative = 1;
                    break;
                case 133:
                    alternative = 3;
                    break;
                // These 24 types are the same set that the range, selector and order rules test to
                // decide whether an optional expression list follows a 133 token; keep all the
                // copies in step.
                case 5: case 33: case 36: case 38: case 54: case 62:
                case 68: case 69: case 77: case 81: case 85: case 86:
                case 91: case 105: case 106: case 108: case 112: case 129:
                case 145: case 146: case 152: case 156: case 158: case 162:
                    alternative = 2;
                    break;
                // Any other lookahead token throws DescribedItem2 with 65 before any token is
                // consumed, so no branch runs.
                default:
                    throw new DescribedItem2(string.Empty, 65, 0, (ICounterState)innerNode);
            }
            // Only the branch chosen above runs; root is created inside each case, so a new
            // alternative must create it too.
            switch (alternative)
            {
                case 1:
                    root = treeAdaptor.CreateNil();
                    PushFollow(TokenExpectation18);
                    rangeList = ParseRangeList();
                    ParseDepthState.Depth--;
                    treeAdaptor.AppendChild(root, rangeList.GetFormat());
                    result.idSource = rangeList.idSource;
                    break;
                case 2:
                    root = treeAdaptor.CreateNil();
                    PushFollow(TokenExpectation19);
                    selectorList = ParseSelectorList();
                    ParseDepthState.Depth--;
                    treeAdaptor.AppendChild(root, selectorList.GetFormat());
                    result.idSource = selectorList.Function;
                    break;
                case 3:
                    root = treeAdaptor.CreateNil();
                    PushFollow(TokenExpectation20);
                    orderList = ParseOrderList();
                    ParseDepthState.Depth--;
                    treeAdaptor.AppendChild(root, orderList.GetFormat());
                    // ParseOrderList creates conditionTarget before its try block, so this is a
                    // QuadNode even when that rule hit an error.
                    result.idSource = orderList.conditionTarget;
                    break;
            }
            result.SetSecondaryValue(innerNode.LookAheadToken(-1));
            result.SetFormat(treeAdaptor.UnwrapNode(root));
            treeAdaptor.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException e)
        {
            ReportError(e);
            Recover(innerNode, e);
            result.SetFormat(treeAdaptor.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.LookAheadToken(-1), e));
        }
        return result;
    }

    /// <summary>
    /// Parses token 161 and a first parameter, then one of two tails chosen by the next token. With
    /// token 76, an expression list follows and a RequestContext holding that list becomes
    /// idSource. With token 28 or 133, further parameters separated by 28 come first, then two 133
    /// tokens, each optionally followed by an expression list, and a QuadNode becomes idSource. On
    /// success, a disabled SavedState copying each parameter's description is added to
    /// pendingDeclarations.
    /// </summary>
    private RangeListNode ParseRangeList()
    {
        RangeListNode result = new RangeListNode();
        result.SetPrimaryValue(innerNode.LookAheadToken(1));
        INode root = null;
        HeightSlot firstParameter = null;
        ExpressionNode values = null;
        HeightSlot nextParameter = null;
        ExpressionNode lowerBound = null;
        ExpressionNode upperBound = null;
        IRankedItem keywordToken = null;
        IRankedItem assignToken = null;
        IRankedItem commaToken = null;
        IRankedItem firstSeparatorToken = null;
        IRankedItem secondSeparatorToken = null;
        INode keywordNode = null;
        INode assignNode = null;
        INode commaNode = null;
        INode firstSeparatorNode = null;
        INode secondSeparatorNode = null;
        // range and context are both built up front and styled with the parameter source; only one
        // of them ends up as idSource, depending on the tail.
        QuadNode range = new QuadNode();
        RequestContext context = new RequestContext();
        // Stays empty unless at least one comma follows the first parameter; its count later
        // decides which declarations are queued.
        ElementList5 parameters = new ElementList5();
        try
        {
            root = treeAdaptor.CreateNil();
            keywordToken = (IRankedItem)Match(innerNode, 161, TokenExpectation21);
            keywordNode = treeAdaptor.CreateNodeFromToken(keywordToken);
            treeAdaptor.AppendChild(root, keywordNode);
            PushFollow(TokenExpectation22);
            firstParameter = ParseParameter();
            ParseDepthState.Depth--;
            treeAdaptor.AppendChild(root, firstParameter.GetFormat());
            range.SetStyle(firstParameter.rateSource);
            context.SetStyle(firstParameter.rateSource);
            // The first parameter's rateSource is disabled right after parsing, as each later
            // parameter is inside the loop.
            firstParameter.rateSource.SetEnabled(false);
            int alternative = 2;
            int next = innerNode.LookAhead(1);
            // alternative starts at 2, but the else throws, so only tokens 76, 28 and 133 get past
            // this point; for example token 133 goes straight to the slice tail with a single
            // parameter.
            if (next == 76)
            {
                alternative = 1;
            }
            else if (next == 28 || next == 133)
            {
                alternative = 2;
            }
            else
            {
                // Any other token throws DescribedItem2 with 69 after the keyword and first
                // parameter were already consumed.
                throw new DescribedItem2(string.Empty, 69, 0, (ICounterState)innerNode);
            }
            switch (alternative)
            {
                case 1:
                    assignToken = (IRankedItem)Match(innerNode, 76, TokenExpectation23);
                    assignNode = treeAdaptor.CreateNodeFromToken(assignToken);
                    treeAdaptor.AppendChild(root, assignNode);
                    PushFollow(TokenExpectation24);
                    values = ParseExpressionList();
                    ParseDepthState.Depth--;
                    treeAdaptor.AppendChild(root, values.GetFormat());
                    result.idSource = context;
                    context.SetSettings(values != null ? values.nameSource : null);
                    break;
                case 2:
                    // Loops once per comma; for input 161 p1 28 p2 28 p3 133 133 it runs twice and
                    // parses p2 and p3.
                    while (innerNode.LookAhead(1) == 28)
                    {
                        commaToken = (IRankedItem)Match(innerNode, 28, TokenExpectation25);
                        commaNode = treeAdaptor.CreateNodeFromToken(commaToken);
                        treeAdaptor.AppendChild(root, commaNode);
                        // On the first comma the first parameter is promoted into the list: range
                        // and context are restyled to the list, and the first parameter is added
                        // ahead of the new one. With p1 28 p2 28 p3 the list holds p1, p2, p3 in
                        // order, and the check is false for every later comma.
                        if (parameters.GetElements().Count == 0)
                        {
                            context.SetStyle(parameters);
                            range.SetStyle(parameters);
                            parameters.GetElements().Add((ElementBase5)firstParameter.rateSource);
                        }
                        PushFollow(TokenExpectation26);
                        nextParameter = ParseParameter();
                        ParseDepthState.Depth--;
                        treeAdaptor.AppendChild(root, nextParameter.GetFormat());
                        nextParameter.rateSource.SetEnabled(false);
                        parameters.GetElements().Add((ElementBase5)nextParameter.rateSource);
                    }
                    // The tail requires both 133 tokens. Whether an expression list follows each
                    // one is decided by one-token lookahead on the 24-type set, and hasLower or
                    // hasUpper stays 2 when none follows.
                    firstSeparatorToken = (IRankedItem)Match(innerNode, 133, TokenExpectation27);
                    firstSeparatorNode = treeAdaptor.CreateNodeFromToken(firstSeparatorToken);
                    treeAdaptor.AppendChild(root, firstSeparatorNode);
                    int hasLower = 2;
                    switch (innerNode.LookAhead(1))
                    {
                        case 5: case 33: case 36: case 38: case 54: case 62:
                        case 68: case 69: case 77: case 81: case 85: case 86:
                        case 91: case 105: case 106: case 108: case 112: case 129:
                        case 145: case 146: case 152: case 156: case 158: case 162:
                            hasLower = 1;
                            break;
                    }
                    if (hasLower == 1)
                    {
                        PushFollow(TokenExpectation28);
                        lowerBound = ParseExpressionList();
                        ParseDepthState.Depth--;
                        treeAdaptor.AppendChild(root, lowerBound.GetFormat());
                        // The lower list goes to the right child and the upper list to the top
                        // child. For 133 e 133 only the right child is set, and the top child
                        // keeps whatever QuadNode starts with.
                        range.SetRightChild(lowerBound != null ? lowerBound.nameSource : null);
                    }
                    secondSeparatorToken = (IRankedItem)Match(innerNode, 133, TokenExpectation29);
                    secondSeparatorNode = treeAdaptor.CreateNodeFromToken(secondSeparatorToken);
                    treeAdaptor.AppendChild(root, secondSeparatorNode);
                    int hasUpper = 2;
                    switch (innerNode.LookAhead(1))
                    {
                        case 5: case 33: case 36: case 38: case 54: case 62:
                        case 68: case 69: case 77: case 81: case 85: case 86:
                        case 91: case 105: case 106: case 108: case 112: case 129:
                        case 145: case 146: case 152: case 156: case 158: case 162:
                            hasUpper = 1;
                            break;
                    }
                    if (hasUpper == 1)
                    {
                        PushFollow(TokenExpectation30);
                        upperBound = ParseExpressionList();
                        ParseDepthState.Depth--;
                        treeAdaptor.AppendChild(root, upperBound.GetFormat());
                        range.SetTopChild(upperBound != null ? upperBound.nameSource : null);
                    }
                    // The QuadNode becomes idSource whether or not any bound was parsed, so a bare
                    // 133 133 still yields a range descriptor.
                    result.idSource = range;
                    break;
            }
            result.SetSecondaryValue(innerNode.LookAheadToken(-1));
            result.SetFormat(treeAdaptor.UnwrapNode(root));
            treeAdaptor.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
            // Declarations are queued only when the whole rule succeeded, because this runs after
            // the tree is finished and inside the try. With one or more commas, each listed
            // parameter, the first included, yields one entry. Otherwise, including the 76 tail,
            // only the first parameter does. AddFirst is called in list order: p1, then p2, then
            // p3.
            if (parameters.GetElements().Count > 0)
            {
                foreach (object item in parameters.GetElements())
                {
                    SavedState declaration = new SavedState();
                    declaration.SetEnabled(false);
                    // Each list element is read back as a SavedState, so the rateSource values
                    // added above must be SavedState instances for this cast to succeed.
                    declaration.SetDescription(((SavedState)item).GetDescription());
                    pendingDeclarations.AddFirst((ElementBase5)declaration);
                }
            }
            else
            {
                SavedState declaration = new SavedState();
                declaration.SetEnabled(false);
                declaration.SetDescription(firstParameter.rateSource.GetDescription());
                pendingDeclarations.AddFirst((ElementBase5)declaration);
            }
        }
        catch (ResolutionException e)
        {
            ReportError(e);
            Recover(innerNode, e);
            result.SetFormat(treeAdaptor.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.LookAheadToken(-1), e));
        }
        return result;
    }

    /// <summary>
    /// Parses a list expression, then either token 76 and an expression list, or the same two-133
    /// slice tail as ParseRangeList, without its comma-separated parameter loop. The list
    /// expression's nameSource styles both a RequestContext and a QuadNode. The context becomes
    /// Function for the 76 tail, and the QuadNode for the slice tail.
    /// </summary>
    private IccValueCell ParseSelectorList()
    {
        IccValueCell result = new IccValueCell();
        result.SetPrimaryValue(innerNode.LookAheadToken(1));
        INode root = null;
        ExpressionNode values = null;
        ItemNode2 source = null;
        ExpressionNode upperBound = null;
        IRankedItem assignToken = null;
        IRankedItem firstSeparatorToken = null;
        IRankedItem secondSeparatorToken = null;
        INode assignNode = null;
        INode firstSeparatorNode = null;
        INode secondSeparatorNode = null;
        QuadNode range = new QuadNode();
        RequestContext context = new RequestContext();
        // A fresh one-slot array is created per call and passed to IsMemberTokenCached, so nothing
        // in it carries over between calls.
        object[] cache = new object[1];
        try
        {
            root = treeAdaptor.CreateNil();
            PushFollow(TokenExpectation31);
            source = ParseListExpression();
            ParseDepthState.Depth--;
            treeAdaptor.AppendChild(root, source.GetFormat());
            range.SetStyle(source.nameSource);
            context.SetStyle(source.nameSource);
            int alternative = 2;
            int next = innerNode.LookAhead(1);
            if (next == 76)
            {
                alternative = 1;
            }
            else if (next == 133)
            {
                alternative = 2;
            }
            else
            {
                // Only tokens 76 and 133 may follow the list expression; any other token throws
                // DescribedItem2 with 72 after the source was consumed.
                throw new DescribedItem2(string.Empty, 72, 0, (ICounterState)innerNode);
            }
            switch (alternative)
            {
                case 1:
                    // The 76 tail is accepted only when IsMemberTokenCached approves the parsed
                    // source; otherwise KeyValueNode is thrown before token 76 is consumed.
                    if (!IsMemberTokenCached(source.nameSource, cache))
                    {
                        throw new KeyValueNode((ICounterState)innerNode, StringDecoder2.GetString(1580835598), StringDecoder2.GetString(1580835603));
                    }
                    assignToken = (IRankedItem)Match(innerNode, 76, TokenExpectation32);
                    assignNode = treeAdaptor.CreateNodeFromToken(assignToken);
                    treeAdaptor.AppendChild(root, assignNode);
                    PushFollow(TokenExpectation33);
                    values = ParseExpressionList();
                    ParseDepthState.Depth--;
                    treeAdaptor.AppendChild(root, values.GetFormat());
                    result.Function = context;
                    // Unlike ParseRangeList, this reads nameSource without a null check, so
                    // ParseExpressionList must return an object here.
                    context.SetSettings(values.nameSource);
                    break;
                case 2:
                    firstSeparatorToken = (IRankedItem)Match(innerNode, 133, TokenExpectation34);
                    firstSeparatorNode = treeAdaptor.CreateNodeFromToken(firstSeparatorToken);
                    treeAdaptor.AppendChild(root, firstSeparatorNode);
                    int hasLower = 2;
                    switch (innerNode.LookAhead(1))
                    {
                        case 5: case 33: case 36: case 38: case 54: case 62:
                        case 68: case 69: case 77: case 81: case 85: case 86:
                        case 91: case 105: case 106: case 108: case 112: case 129:
                        case 145: case 146: case 152: case 156: case 158: case 162:
                            hasLower = 1;
                            break;
                    }
                    if (hasLower == 1)
                    {
                        PushFollow(TokenExpectation35);
                        // values is reused for the lower bound; only one of the two tails runs, so
                        // it never holds both the 76 list and a lower bound.
                        values = ParseExpressionList();
                        ParseDepthState.Depth--;
                        treeAdaptor.AppendChild(root, values.GetFormat());
                        range.SetRightChild(values.nameSource);
                    }
                    secondSeparatorToken = (IRankedItem)Match(innerNode, 133, TokenExpectation36);
                    secondSeparatorNode = treeAdaptor.CreateNodeFromToken(secondSeparatorToken);
                    treeAdaptor.AppendChild(root, secondSeparatorNode);
                    int hasUpper = 2;
                    switch (innerNode.LookAhead(1))
                    {
                        case 5: case 33: case 36: case 38: case 54: case 62:
                        case 68: case 69: case 77: case 81: case 85: case 86:
                        case 91: case 105: case 106: case 108: case 112: case 129:
                        case 145: case 146: case 152: case 156: case 158: case 162:
                            hasUpper = 1;
                            break;
                    }
                    if (hasUpper == 1)
                    {
                        PushFollow(TokenExpectation37);
                        upperBound = ParseExpressionList();
                        ParseDepthState.Depth--;
                        treeAdaptor.AppendChild(root, upperBound.GetFormat());
                        range.SetTopChild(upperBound.nameSource);
                    }
                    // As in ParseRangeList, the QuadNode becomes Function even when both bounds
                    // are absent.
                    result.Function = range;
                    break;
            }
            result.SetSecondaryValue(innerNode.LookAheadToken(-1));
            result.SetFormat(treeAdaptor.UnwrapNode(root));
            treeAdaptor.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException e)
        {
            ReportError(e);
            Recover(innerNode, e);
            result.SetFormat(treeAdaptor.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.LookAheadToken(-1), e));
        }
        return result;
    }

    /// <summary>
    /// Parses the slice form on its own: token 133, an optional expression list, token 133, then
    /// another optional expression list. The lower list becomes the right child and the upper list
    /// the top child of conditionTarget. For 133 133 neither child is set; for 133 133 e only the
    /// top child is set.
    /// </summary>
    private ConditionNode ParseOrderList()
    {
        ConditionNode result = new ConditionNode();
        result.SetPrimaryValue(innerNode.LookAheadToken(1));
        INode root = null;
        ExpressionNode lowerBound = null;
        ExpressionNode upperBound = null;
        IRankedItem firstSeparatorToken = null;
        IRankedItem secondSeparatorToken = null;
        INode firstSeparatorNode = null;
        INode secondSeparatorNode = null;
        // Created before the try so ParseTerm can read conditionTarget even when this rule fails
        // and the catch runs.
        result.conditionTarget = new QuadNode();
        try
        {
            root = treeAdaptor.CreateNil();
            firstSeparatorToken = (IRankedItem)Match(innerNode, 133, TokenExpectation38);
            firstSeparatorNode = treeAdaptor.CreateNodeFromToken(firstSeparatorToken);
            treeAdaptor.AppendChild(root, firstSeparatorNode);
            int hasLower = 2;
            switch (innerNode.LookAhead(1))
            {
                case 5: case 33: case 36: case 38: case 54: case 62:
                case 68: case 69: case 77: case 81: case 85: case 86:
                case 91: case 105: case 106: case 108: case 112: case 129:
                case 145: case 146: case 152: case 156: case 158: case 162:
                    hasLower = 1;
                    break;
            }
            // hasLower is 1 only when the token after the first 133 is one of the 24 listed types;
            // a second 133 right away leaves it 2 and skips the lower bound.
            if (hasLower == 1)
            {
                PushFollow(TokenExpectation39);
                lowerBound = ParseExpressionList();
                ParseDepthState.Depth--;
                treeAdaptor.AppendChild(root, lowerBound.GetFormat());
                result.conditionTarget.SetRightChild(lowerBound.nameSource);
            }
            secondSeparatorToken = (IRankedItem)Match(innerNode, 133, TokenExpectation40);
            secondSeparatorNode = treeAdaptor.CreateNodeFromToken(secondSeparatorToken);
            treeAdaptor.AppendChild(root, secondSeparatorNode);
            int hasUpper = 2;
            switch (innerNode.LookAhead(1))
            {
                case 5: case 33: case 36: case 38: case 54: case 62:
                case 68: case 69: case 77: case 81: case 85: case 86:
                case 91: case 105: case 106: case 108: case 112: case 129:
                case 145: case 146: case 152: case 156: case 158: case 162:
                    hasUpper = 1;
                    break;
            }
            if (hasUpper == 1)
            {
                PushFollow(TokenExpectation41);
                upperBound = ParseExpressionList();
                ParseDepthState.Depth--;
                treeAdaptor.AppendChild(root, upperBound.GetFormat());
                // upperBound.nameSource is read without a null check, so ParseExpressionList must
                // return an object here, as for the lower bound.
                result.conditionTarget.SetTopChild(upperBound.nameSource);
            }
            result.SetSecondaryValue(innerNode.LookAheadToken(-1));
            result.SetFormat(treeAdaptor.UnwrapNode(root));
            treeAdaptor.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException e)
        {
            ReportError(e);
            Recover(innerNode, e);
            result.SetFormat(treeAdaptor.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.LookAheadToken(-1), e));
        }
        return result;
    }
}
