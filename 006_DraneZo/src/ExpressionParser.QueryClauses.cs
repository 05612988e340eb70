/*
 * Recursive-descent parsing methods that each read a fixed shape of tokens from innerNode, build a
 * tree fragment through gwan, and return a result object holding that fragment (via SetFormat) and
 * a value object assembled from the parts. Every method records the lookahead at offset 1 as its
 * start before the try, records the value at offset -1 as its end, and ties both to the fragment
 * with SetAttribute. Each nested rule is reached by calling apgn, then the nested method, then
 * decrementing ParseDepthState.ghtp, and every caller here keeps that order. ParseSelectClause
 * drives ParseGroupClause and ParseOrderItem, and ParseFromClause drives ParseWhereClause and
 * ParseLimitClause. On ResolutionException a method passes the exception to two helpers and stores
 * a node built from the start token, the offset -1 value and the exception in place of the partial
 * tree.
 */
using System.Text;




internal sealed partial class ExpressionParser : NodeBinding
{
    /// <summary>
    /// Handles a statement that starts with token code 30 and may carry one name token of code 69.
    /// The result's textSource is a VisitableNode3 titled with that name's label, or with the
    /// initial empty name when no 69 follows the keyword.
    /// </summary>
    private ExpressionParser.CaseResult ParseUseStatement()

    {

        ExpressionParser.CaseResult result = new ExpressionParser.CaseResult();

        // Taken before the try so that the catch block can still build its error node from the
        // statement's first token.
        result.SetPrimaryValue((innerNode.__nac31369518414f91501dcc1c(1)));

        // root begins as the value from gwan.__nef1150d59ecea0ae25ab4adc and is replaced once the
        // keyword node is promoted, so later children hang under the keyword.
        INode root = null;

        IRankedItem nameToken = null;

        IRankedItem keywordToken = null;

        INode nameNode = null;

        INode keywordNode = null;

        // Stays at its initial empty value unless the optional name branch runs. It is copied into
        // the title after parsing.
        string name = string.Empty;

        try

        {

            root = gwan.__nef1150d59ecea0ae25ab4adc();

            // Each token call passes the code required at that position and an Expect set named
            // for it. The returned token is cast to IRankedItem so that it can become a node.
            keywordToken = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 30, ExpectUseKeyword));

            keywordNode = gwan.CreateNodeFromToken(keywordToken);

            // The return value must be stored back into root, because every later AppendChild call
            // and the final UnwrapNode work on root as it stands after this call.
            root = gwan.__n2ab7e272dc05015599cbdde7(keywordNode, root);

            // FindPreviousSeparator(null) runs only when the next code is 69. The same test is
            // then repeated to choose the branch.
            if (innerNode.__ne0ac0facaf7ba6b9eff0ec27((1)) == 69L)

            {

                FindPreviousSeparator(null);

            }

            // alternative 2 means no name. When the next code is 69, alternative becomes 1 and the
            // switch takes the name. For example, keyword then 69 gives a title equal to that
            // token's label, while keyword then any other code leaves the name empty.
            int alternative = 2;

            if (innerNode.__ne0ac0facaf7ba6b9eff0ec27((1)) == 69L)

            {

                alternative = 1;

            }

            switch (alternative)

            {

                case 1:

                    // The name token is attached under the keyword in the tree and is also read
                    // for its label.
                    nameToken = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 69, ExpectUseName));

                    nameNode = gwan.CreateNodeFromToken(nameToken);

                    gwan.AppendChild(root, nameNode);

                    name = nameToken.GetLabel();

                    break;

            }

            // The apgn call before ParsePrimary3 pairs with the ghtp decrement after it. The value
            // ParsePrimary3 returns is discarded here.
            apgn(ExpectUseEnd);

            ParsePrimary3();

            ParseDepthState.ghtp--;

            // textSource is set only on the success path. If the try fails before this point, this
            // method does not set it.
            result.textSource = (new VisitableNode3());

            result.textSource.SetTitle(name);

            // Read only after every sub-parse has returned, so the end value reflects the position
            // after the whole statement.
            result.SetSecondaryValue((innerNode.__nac31369518414f91501dcc1c(-1)));

            // The fragment is unwrapped from root before SetAttribute stamps it with the start and
            // end values captured above.
            result.SetFormat((gwan.UnwrapNode(root)));

            gwan.SetAttribute((result.GetFormat()), (IRankedItem)(result.GetPrimaryValue()), ((IRankedItem)(result.GetSecondaryValue())));

        }

        catch (ResolutionException ex)

        {

            // Only ResolutionException is caught. The two helpers run in this order before the
            // error node is made, and any other exception type leaves this method uncaught.
            __n818ded93a1d9589ccb44e978(ex);

            __n1633cf00fcca09e111911360(innerNode, ex);

            // The error node replaces the format. Any value objects already set on result before
            // the failure remain.
            result.SetFormat((gwan.CreateNodeFromParts(innerNode, ((IRankedItem)(result.GetPrimaryValue())), (innerNode.__nac31369518414f91501dcc1c(-1)), ex)));

        }

        return result;

    }



    /// <summary>
    /// Same shape as ParseUseStatement, but keyed on code 15 with the ExpectShow sets. The title
    /// goes onto a VisitableNode5 in result.textSource.
    /// </summary>
    private ExpressionParser.ShowStatementNode ParseShowStatement()

    {

        ExpressionParser.ShowStatementNode result = new ExpressionParser.ShowStatementNode();

        result.SetPrimaryValue((innerNode.__nac31369518414f91501dcc1c(1)));

        INode root = null;

        IRankedItem nameToken = null;

        IRankedItem keywordToken = null;

        INode nameNode = null;

        INode keywordNode = null;

        string name = string.Empty;

        try

        {

            root = gwan.__nef1150d59ecea0ae25ab4adc();

            keywordToken = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 15, ExpectShowKeyword));

            keywordNode = gwan.CreateNodeFromToken(keywordToken);

            root = gwan.__n2ab7e272dc05015599cbdde7(keywordNode, root);

            if (innerNode.__ne0ac0facaf7ba6b9eff0ec27((1)) == 69L)

            {

                FindPreviousSeparator(null);

            }

            int alternative = 2;

            // Without a 69 token next, the statement consists of the keyword and ParsePrimary3
            // only, and the title stays empty.
            if (innerNode.__ne0ac0facaf7ba6b9eff0ec27((1)) == 69L)

            {

                alternative = 1;

            }

            switch (alternative)

            {

                case 1:

                    nameToken = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 69, ExpectShowName));

                    nameNode = gwan.CreateNodeFromToken(nameToken);

                    gwan.AppendChild(root, nameNode);

                    name = nameToken.GetLabel();

                    break;

            }

            apgn(ExpectShowEnd);

            ParsePrimary3();

            ParseDepthState.ghtp--;

            // A new VisitableNode5 is created on each successful call, only after ParsePrimary3
            // has returned.
            result.textSource = (new VisitableNode5());

            result.textSource.SetTitle(name);

            result.SetSecondaryValue((innerNode.__nac31369518414f91501dcc1c(-1)));

            result.SetFormat((gwan.UnwrapNode(root)));

            gwan.SetAttribute((result.GetFormat()), (IRankedItem)(result.GetPrimaryValue()), ((IRankedItem)(result.GetSecondaryValue())));

        }

        catch (ResolutionException ex)

        {

            __n818ded93a1d9589ccb44e978(ex);

            __n1633cf00fcca09e111911360(innerNode, ex);

            result.SetFormat((gwan.CreateNodeFromParts(innerNode, ((IRankedItem)(result.GetPrimaryValue())), (innerNode.__nac31369518414f91501dcc1c(-1)), ex)));

        }

        return result;

    }



    /// <summary>
    /// Parses code 130, then an optional expression list chosen by 24 lookahead codes, then
    /// ParsePrimary3. The expression's nameSource is stored inside result.colorSource.
    /// </summary>
    private ExpressionParser.BreakResult ParseSetStatement()

    {

        int lookahead;

        ExpressionParser.BreakResult result = new ExpressionParser.BreakResult();

        result.SetPrimaryValue((innerNode.__nac31369518414f91501dcc1c(1)));

        INode root = null;

        ExpressionParser.ExpressionNode expression;

        IRankedItem keywordToken = null;

        expression = null;

        INode keywordNode = null;

        // colorSource is created before the try, so it exists even when parsing fails. SetInner is
        // called on it only when the expression branch runs.
        result.colorSource = (new VisitableWrapper());

        try

        {

            root = gwan.__nef1150d59ecea0ae25ab4adc();

            keywordToken = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 130, ExpectSetKeyword));

            keywordNode = gwan.CreateNodeFromToken(keywordToken);

            root = gwan.__n2ab7e272dc05015599cbdde7(keywordNode, root);

            // Called unconditionally here, unlike the use and show statements, where a 69 test
            // guards it.
            FindPreviousSeparator(null);

            int alternative = 2;

            // Any of these 24 codes means an expression list follows, and any other code skips
            // straight to ParsePrimary3. For example, 69 next selects the list, while 125 next
            // does not.
            switch ((lookahead = (innerNode.__ne0ac0facaf7ba6b9eff0ec27((1)))))

            {

                case 5:

                case 33:

                case 36:

                case 38:

                case 69:

                case 54:

                case 62:

                case 85:

                case 86:

                case 108:

                case 91:

                case 105:

                case 106:

                case 112:

                case 129:

                case 77:

                case 81:

                case 68:

                case 156:

                case 145:

                case 146:

                case 152:

                case 162:

                case 158:

                    alternative = 1;

                    break;

            }

            switch (alternative)

            {

                case 1:

                    apgn(ExpectSetTarget);

                    // The list's tree goes under the keyword root, and its nameSource is handed to
                    // SetInner below.
                    expression = ParseExpressionList();

                    ParseDepthState.ghtp--;

                    gwan.AppendChild(root, (expression.GetFormat()));

                    result.colorSource.SetInner(expression.nameSource);

                    break;

            }

            apgn(ExpectSetEnd);

            ParsePrimary3();

            ParseDepthState.ghtp--;

            result.SetSecondaryValue((innerNode.__nac31369518414f91501dcc1c(-1)));

            result.SetFormat((gwan.UnwrapNode(root)));

            gwan.SetAttribute((result.GetFormat()), (IRankedItem)(result.GetPrimaryValue()), ((IRankedItem)(result.GetSecondaryValue())));

        }

        catch (ResolutionException ex)

        {

            __n818ded93a1d9589ccb44e978(ex);

            __n1633cf00fcca09e111911360(innerNode, ex);

            result.SetFormat((gwan.CreateNodeFromParts(innerNode, ((IRankedItem)(result.GetPrimaryValue())), (innerNode.__nac31369518414f91501dcc1c(-1)), ex)));

        }

        return result;

    }



    /// <summary>
    /// Parses code 167, a 91 token, an expression list, a 131 token and an assignment. It builds a
    /// ScopedNode from the list's nameSource and the assignment's textSource.
    /// </summary>
    private ExpressionParser.AssignStatementNode ParseAssignStatement()

    {

        ExpressionParser.AssignStatementNode result = new ExpressionParser.AssignStatementNode();

        result.SetPrimaryValue((innerNode.__nac31369518414f91501dcc1c(1)));

        INode root = null;

        ExpressionParser.ExpressionNode target;

        ExpressionParser.OperandNode2 value;

        IRankedItem keywordToken = null;

        target = null;

        value = null;

        INode keywordNode = null;

        try

        {

            root = gwan.__nef1150d59ecea0ae25ab4adc();

            keywordToken = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 167, ExpectAssignKeyword));

            keywordNode = gwan.CreateNodeFromToken(keywordToken);

            root = gwan.__n2ab7e272dc05015599cbdde7(keywordNode, root);

            // The 91 token must be present but is discarded, so it never appears in the tree.
            _ = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 91, ExpectAssignEquals));

            apgn(ExpectAssignValue);

            // The target is parsed before the value, and the ScopedNode constructor below receives
            // them in that same order.
            target = ParseExpressionList();

            ParseDepthState.ghtp--;

            gwan.AppendChild(root, (target.GetFormat()));

            // Like the 91 token, code 131 must sit between target and value but leaves no node.
            _ = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 131, ExpectAssignSeparator));

            apgn(ExpectAssignTail);

            value = ParseAssignment();

            ParseDepthState.ghtp--;

            gwan.AppendChild(root, (value.GetFormat()));

            // Built only after both parts have parsed. A failure in either part means this method
            // does not set scope.
            result.scope = (new ScopedNode(target.nameSource, value.textSource));

            result.SetSecondaryValue((innerNode.__nac31369518414f91501dcc1c(-1)));

            result.SetFormat((gwan.UnwrapNode(root)));

            gwan.SetAttribute((result.GetFormat()), (IRankedItem)(result.GetPrimaryValue()), ((IRankedItem)(result.GetSecondaryValue())));

        }

        catch (ResolutionException ex)

        {

            __n818ded93a1d9589ccb44e978(ex);

            __n1633cf00fcca09e111911360(innerNode, ex);

            result.SetFormat((gwan.CreateNodeFromParts(innerNode, ((IRankedItem)(result.GetPrimaryValue())), (innerNode.__nac31369518414f91501dcc1c(-1)), ex)));

        }

        return result;

    }



    /// <summary>
    /// Parses codes 149 and 91, an expression list, then codes 131 and 85, all as siblings under
    /// root. A loop of group and order parts follows, ending with code 125. The value is a
    /// GroupNode4 with the list as header, at most one group clause as footer, and each order item
    /// as a child.
    /// </summary>
    private ExpressionParser.CaptionSlot ParseSelectClause()

    {

        ExpressionParser.CaptionSlot result = new ExpressionParser.CaptionSlot();

        result.SetPrimaryValue((innerNode.__nac31369518414f91501dcc1c(1)));

        INode root = null;

        ExpressionParser.ExpressionNode items;

        ExpressionParser.GroupClauseNode groupClause;

        ExpressionParser.OrderItemNode orderItem;

        GroupNode4 group;

        int groupCount;

        IRankedItem selectToken = null;

        IRankedItem equalsToken = null;

        IRankedItem fromToken = null;

        IRankedItem commaToken = null;

        IRankedItem endToken = null;

        items = null;

        groupClause = null;

        orderItem = null;

        INode selectNode = null;

        INode equalsNode = null;

        INode fromNode = null;

        INode commaNode = null;

        INode endNode = null;

        int lookahead;

        // The GroupNode4 is attached to result before the try, so callers receive it even when
        // parsing stops partway, with only the parts read so far filled in.
        group = new GroupNode4();

        result.textSource = (group);

        // Counts the group clauses read. The loop accepts a group clause only while this count is
        // 0.
        groupCount = 0;

        try

        {

            root = gwan.__nef1150d59ecea0ae25ab4adc();

            selectToken = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 149, ExpectSelectKeyword));

            selectNode = gwan.CreateNodeFromToken(selectToken);

            // Unlike most methods here, nothing is promoted to root. The select token and the
            // other fixed tokens become ordinary children in source order.
            gwan.AppendChild(root, (selectNode));

            equalsToken = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 91, ExpectSelectEquals));

            equalsNode = gwan.CreateNodeFromToken(equalsToken);

            gwan.AppendChild(root, (equalsNode));

            apgn(ExpectSelectItem);

            items = ParseExpressionList();

            ParseDepthState.ghtp--;

            gwan.AppendChild(root, (items.GetFormat()));

            group.SetHeader((items != null) ? (items.nameSource) : (null));

            fromToken = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 131, ExpectSelectFrom));

            fromNode = gwan.CreateNodeFromToken(fromToken);

            gwan.AppendChild(root, (fromNode));

            commaToken = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 85, ExpectSelectComma));

            commaNode = gwan.CreateNodeFromToken(commaToken);

            gwan.AppendChild(root, (commaNode));

            bool done = false;

            // Each pass checks the next code: 37 with no group yet picks the group clause, 21
            // picks an order item, and anything else ends the loop. Example: 21, 37, 21, 125 reads
            // an order item, a group clause and an order item, then stops at 125. With 21, 37, 37,
            // the second 37 arrives with groupCount 1 and ends the loop, so the closing check
            // below meets 37.
            do

            {

                int alternative = 3;

                switch ((lookahead = (innerNode.__ne0ac0facaf7ba6b9eff0ec27((1)))))

                {

                    case 37:

                        if ((groupCount == 0))

                        {

                            alternative = 1;

                        }

                        break;

                    case 21:

                        alternative = 2;

                        break;

                }

                switch (alternative)

                {

                    case 1:

                        if ((groupCount != 0))

                        {

                            throw new KeyValueNode((ICounterState)innerNode, StringDecoder2.GetString((1580835780)), StringDecoder2.GetString((1580835794)));

                        }

                        apgn(ExpectSelectAlias);

                        groupClause = ParseGroupClause();

                        ParseDepthState.ghtp--;

                        gwan.AppendChild(root, groupClause.GetFormat());

                        // Raised to 1 right after the first group clause, which keeps any later 37
                        // from selecting case 1.
                        groupCount++;

                        // SetFooter runs at most once per call, because groupCount blocks a second
                        // group clause.
                        group.SetFooter((groupClause != null) ? (groupClause.countSource) : (null));

                        break;

                    case 2:

                        apgn(gwne);

                        orderItem = ParseOrderItem();

                        ParseDepthState.ghtp--;

                        gwan.AppendChild(root, orderItem.GetFormat());

                        // One child is added per order item, in the order the items are read.
                        group.GetChildren().Add((null != orderItem) ? (orderItem.scoreSource) : (null));

                        break;

                    default:

                        done = true;

                        break;

                }

            }

            while (!done);

            // The loop ends on the first code it does not handle, and that code must be 125 here.
            endToken = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 125, ExpectSelectEnd));

            endNode = gwan.CreateNodeFromToken(endToken);

            gwan.AppendChild(root, (endNode));

            result.SetSecondaryValue((innerNode.__nac31369518414f91501dcc1c(-1)));

            result.SetFormat((gwan.UnwrapNode(root)));

            gwan.SetAttribute((result.GetFormat()), (IRankedItem)(result.GetPrimaryValue()), ((IRankedItem)(result.GetSecondaryValue())));

        }

        catch (ResolutionException ex)

        {

            __n818ded93a1d9589ccb44e978(ex);

            __n1633cf00fcca09e111911360(innerNode, ex);

            result.SetFormat((gwan.CreateNodeFromParts(innerNode, ((IRankedItem)(result.GetPrimaryValue())), (innerNode.__nac31369518414f91501dcc1c(-1)), ex)));

        }

        return result;

    }



    /// <summary>
    /// Parses code 21 as root, an expression list, a discarded code 27 token, then zero or more
    /// assignments. result.scoreSource, an ElementNode7 made before the try, receives the list
    /// through gaof and each assignment's textSource appended to gaog().GetItems().
    /// </summary>
    private ExpressionParser.OrderItemNode ParseOrderItem()

    {

        int lookahead;

        ExpressionParser.OrderItemNode result = new ExpressionParser.OrderItemNode();

        result.SetPrimaryValue((innerNode.__nac31369518414f91501dcc1c(1)));

        INode root = null;

        ExpressionParser.ExpressionNode expression;

        ExpressionParser.OperandNode2 operand;

        IRankedItem keywordToken = null;

        expression = null;

        operand = null;

        INode keywordNode = null;

        result.scoreSource = (new ElementNode7());

        try

        {

            root = gwan.__nef1150d59ecea0ae25ab4adc();

            keywordToken = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 21, ExpectOrderKeyword));

            keywordNode = gwan.CreateNodeFromToken(keywordToken);

            root = gwan.__n2ab7e272dc05015599cbdde7(keywordNode, root);

            apgn(ExpectOrderItem);

            expression = ParseExpressionList();

            ParseDepthState.ghtp--;

            gwan.AppendChild(root, expression.GetFormat());

            // Fed before the assignments are read, so the list is in place even if a later
            // assignment fails.
            result.scoreSource.gaof(((expression != null) ? (expression.nameSource) : (null)));

            // Code 27 must follow the expression list but is not kept in the tree.
            _ = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 27, ExpectOrderDirection));

            bool done = false;

            do

            {

                int alternative = 2;

                // These 37 codes keep the loop going. Codes 21, 37 and 125 are not among them, so
                // the loop stops on exactly the codes that ParseSelectClause's loop and closing
                // check act on. For example, after one assignment, a next code of 21 ends this
                // item and lets the caller start another.
                switch ((lookahead = (innerNode.__ne0ac0facaf7ba6b9eff0ec27((1)))))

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

                    case 69:

                    case 73:

                    case 77:

                    case 81:

                    case 68:

                    case 85:

                    case 86:

                    case 91:

                    case 108:

                    case 112:

                    case 105:

                    case 106:

                    case 130:

                    case 133:

                    case 146:

                    case 156:

                    case 157:

                    case 161:

                    case 149:

                    case 152:

                    case 158:

                    case 129:

                    case 145:

                    case 153:

                    case 162:

                    case 165:

                    case 167:

                        alternative = 1;

                        break;

                }

                switch (alternative)

                {

                    case 1:

                        apgn(ExpectOrderEnd);

                        operand = ParseAssignment();

                        ParseDepthState.ghtp--;

                        gwan.AppendChild(root, operand.GetFormat());

                        // AddLast keeps the assignments in source order.
                        result.scoreSource.gaog().GetItems().AddLast((null != operand) ? (operand.textSource) : (null));

                        break;

                    default:

                        done = true;

                        break;

                }

            }

            while (!done);

            result.SetSecondaryValue((innerNode.__nac31369518414f91501dcc1c(-1)));

            result.SetFormat((gwan.UnwrapNode(root)));

            gwan.SetAttribute((result.GetFormat()), (IRankedItem)(result.GetPrimaryValue()), ((IRankedItem)(result.GetSecondaryValue())));

        }

        catch (ResolutionException ex)

        {

            __n818ded93a1d9589ccb44e978(ex);

            __n1633cf00fcca09e111911360(innerNode, ex);

            result.SetFormat((gwan.CreateNodeFromParts(innerNode, ((IRankedItem)(result.GetPrimaryValue())), (innerNode.__nac31369518414f91501dcc1c(-1)), ex)));

        }

        return result;

    }



    /// <summary>
    /// Parses code 37 as root and a discarded code 27, then zero or more assignments gathered into
    /// result.countSource, a StatementList created before the try.
    /// </summary>
    private ExpressionParser.GroupClauseNode ParseGroupClause()

    {

        int lookahead;

        ExpressionParser.GroupClauseNode result = new ExpressionParser.GroupClauseNode();

        result.SetPrimaryValue((innerNode.__nac31369518414f91501dcc1c(1)));

        INode root = null;

        ExpressionParser.OperandNode2 operand;

        IRankedItem keywordToken = null;

        operand = null;

        INode keywordNode = null;

        result.countSource = (new StatementList());

        try

        {

            root = gwan.__nef1150d59ecea0ae25ab4adc();

            keywordToken = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 37, ExpectGroupKeyword));

            keywordNode = gwan.CreateNodeFromToken(keywordToken);

            root = gwan.__n2ab7e272dc05015599cbdde7(keywordNode, root);

            _ = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 27, ExpectGroupBy));

            bool done = false;

            do

            {

                int alternative = 2;

                // Same 37-code set as in ParseOrderItem. A following 21 therefore ends the group
                // clause and returns control to the select loop, which then reads an order item.
                switch ((lookahead = (innerNode.__ne0ac0facaf7ba6b9eff0ec27((1)))))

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

                    case 69:

                    case 73:

                    case 77:

                    case 81:

                    case 68:

                    case 85:

                    case 86:

                    case 91:

                    case 108:

                    case 112:

                    case 105:

                    case 106:

                    case 130:

                    case 133:

                    case 146:

                    case 156:

                    case 157:

                    case 161:

                    case 149:

                    case 152:

                    case 158:

                    case 129:

                    case 145:

                    case 153:

                    case 162:

                    case 165:

                    case 167:

                        alternative = 1;

                        break;

                }

                switch (alternative)

                {

                    case 1:

                        apgn(ExpectGroupItem);

                        operand = ParseAssignment();

                        ParseDepthState.ghtp--;

                        gwan.AppendChild(root, operand.GetFormat());

                        // Items are appended in source order. Zero assignments leave the list as
                        // the constructor made it.
                        result.countSource.GetItems().AddLast((null != operand) ? (operand.textSource) : (null));

                        break;

                    default:

                        done = true;

                        break;

                }

            }

            while (!done);

            result.SetSecondaryValue((innerNode.__nac31369518414f91501dcc1c(-1)));

            result.SetFormat((gwan.UnwrapNode(root)));

            gwan.SetAttribute((result.GetFormat()), (IRankedItem)(result.GetPrimaryValue()), ((IRankedItem)(result.GetSecondaryValue())));

        }

        catch (ResolutionException ex)

        {

            __n818ded93a1d9589ccb44e978(ex);

            __n1633cf00fcca09e111911360(innerNode, ex);

            result.SetFormat((gwan.CreateNodeFromParts(innerNode, ((IRankedItem)(result.GetPrimaryValue())), (innerNode.__nac31369518414f91501dcc1c(-1)), ex)));

        }

        return result;

    }



    /// <summary>
    /// Parses a code 69 token, a code 27 token and an assignment, keeping all three in the tree as
    /// children of root. It returns the assignment's textSource titled with the 69 token's label.
    /// </summary>
    private ExpressionParser.ItemNode ParseTableRef()

    {

        ExpressionParser.ItemNode result = new ExpressionParser.ItemNode();

        result.SetPrimaryValue((innerNode.__nac31369518414f91501dcc1c(1)));

        INode root = null;

        IRankedItem nameToken = null;

        ExpressionParser.OperandNode2 operand;

        IRankedItem aliasToken = null;

        operand = null;

        INode nameNode = null;

        INode aliasNode = null;

        try

        {

            root = gwan.__nef1150d59ecea0ae25ab4adc();

            nameToken = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 69, ExpectTableKeyword));

            nameNode = gwan.CreateNodeFromToken(nameToken);

            gwan.AppendChild(root, (nameNode));

            // Here code 27 is kept as a node, unlike in ParseOrderItem and ParseGroupClause, which
            // discard it.
            aliasToken = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 27, ExpectTableAlias));

            aliasNode = gwan.CreateNodeFromToken(aliasToken);

            gwan.AppendChild(root, (aliasNode));

            apgn(ExpectTableEnd);

            operand = ParseAssignment();

            ParseDepthState.ghtp--;

            gwan.AppendChild(root, (operand.GetFormat()));

            // itemTarget is taken from the operand rather than created here. Its title comes from
            // the first token, read only after the assignment has parsed.
            result.itemTarget = operand.textSource;

            result.itemTarget.SetTitle(nameToken.GetLabel());

            result.SetSecondaryValue((innerNode.__nac31369518414f91501dcc1c(-1)));

            result.SetFormat((gwan.UnwrapNode(root)));

            gwan.SetAttribute((result.GetFormat()), (IRankedItem)(result.GetPrimaryValue()), ((IRankedItem)(result.GetSecondaryValue())));

        }

        catch (ResolutionException ex)

        {

            __n818ded93a1d9589ccb44e978(ex);

            __n1633cf00fcca09e111911360(innerNode, ex);

            result.SetFormat((gwan.CreateNodeFromParts(innerNode, ((IRankedItem)(result.GetPrimaryValue())), (innerNode.__nac31369518414f91501dcc1c(-1)), ex)));

        }

        return result;

    }



    /// <summary>
    /// Parses code 153 as root, an expression list, then ParsePrimary3. The list's nameSource is
    /// wrapped in a WrapperNode stored as result.literalTarget.
    /// </summary>
    private ExpressionParser.JoinClauseNode ParseJoinClause()

    {

        ExpressionParser.JoinClauseNode result = new ExpressionParser.JoinClauseNode();

        result.SetPrimaryValue((innerNode.__nac31369518414f91501dcc1c(1)));

        INode root = null;

        ExpressionParser.ExpressionNode condition;

        IRankedItem keywordToken = null;

        condition = null;

        INode keywordNode = null;

        try

        {

            root = gwan.__nef1150d59ecea0ae25ab4adc();

            keywordToken = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 153, ExpectJoinKeyword));

            keywordNode = gwan.CreateNodeFromToken(keywordToken);

            root = gwan.__n2ab7e272dc05015599cbdde7(keywordNode, root);

            // Called unconditionally, as in ParseSetStatement.
            FindPreviousSeparator(null);

            apgn(ExpectJoinOn);

            condition = ParseExpressionList();

            ParseDepthState.ghtp--;

            gwan.AppendChild(root, (condition.GetFormat()));

            // Built right after the condition, so a failure inside ParsePrimary3 still leaves
            // literalTarget set.
            result.literalTarget = (new WrapperNode(condition.nameSource));

            apgn(ExpectJoinEnd);

            ParsePrimary3();

            ParseDepthState.ghtp--;

            result.SetSecondaryValue((innerNode.__nac31369518414f91501dcc1c(-1)));

            result.SetFormat((gwan.UnwrapNode(root)));

            gwan.SetAttribute((result.GetFormat()), (IRankedItem)(result.GetPrimaryValue()), ((IRankedItem)(result.GetSecondaryValue())));

        }

        catch (ResolutionException ex)

        {

            __n818ded93a1d9589ccb44e978(ex);

            __n1633cf00fcca09e111911360(innerNode, ex);

            result.SetFormat((gwan.CreateNodeFromParts(innerNode, ((IRankedItem)(result.GetPrimaryValue())), (innerNode.__nac31369518414f91501dcc1c(-1)), ex)));

        }

        return result;

    }



    /// <summary>
    /// Parses code 157 as root and a block. It then requires either a where clause (code 22),
    /// optionally followed by a limit clause (code 57), or a limit clause alone. The parts are fed
    /// into the ContainerNode4 in result.fieldTarget through SetInput, SetAttributes and SetOutput.
    /// </summary>
    private ExpressionParser.FieldNode ParseFromClause()

    {

        ExpressionParser.FieldNode result = new ExpressionParser.FieldNode();

        result.SetPrimaryValue((innerNode.__nac31369518414f91501dcc1c(1)));

        INode root = null;

        int alternative;

        ExpressionParser.BlockResult block;

        ExpressionParser.CodeSlot whereClause;

        ExpressionParser.LimitClauseNode limitAfterWhere;

        ExpressionParser.LimitClauseNode limitClause;

        IRankedItem keywordToken = null;

        block = null;

        whereClause = null;

        limitAfterWhere = null;

        limitClause = null;

        INode keywordNode = null;

        // Created before the try, so result.fieldTarget exists even when a later step fails.
        result.fieldTarget = (new ContainerNode4());

        try

        {

            root = gwan.__nef1150d59ecea0ae25ab4adc();

            keywordToken = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 157, ExpectFromKeyword));

            keywordNode = gwan.CreateNodeFromToken(keywordToken);

            root = gwan.__n2ab7e272dc05015599cbdde7(keywordNode, root);

            apgn(ExpectFromItem);

            block = ParseBlock2();

            ParseDepthState.ghtp--;

            gwan.AppendChild(root, block.GetFormat());

            // The block's countSource becomes the input before the clause choice is made.
            result.fieldTarget.SetInput(block.countSource);

            alternative = 2;

            // Only codes 22 and 57 are accepted here. Any other code throws DescribedItem2 with
            // 82, 0 and innerNode before either clause is tried. Example: block then 57 takes
            // alternative 2 and sets only the output, while block then 22 then 57 sets the
            // attributes and the output.
            switch ((innerNode.__ne0ac0facaf7ba6b9eff0ec27((1))))

            {

                case 22:

                    alternative = 1;

                    break;

                case 57:

                    alternative = 2;

                    break;

                default:

                    throw new DescribedItem2(string.Empty, (82), (0), (ICounterState)innerNode);

            }

            switch (alternative)

            {

                case 1:

                    apgn(ExpectFromJoin);

                    whereClause = ParseWhereClause();

                    ParseDepthState.ghtp--;

                    gwan.AppendChild(root, whereClause.GetFormat());

                    result.fieldTarget.SetAttributes(whereClause.flagSource);

                    int limitAlternative = 2;

                    // After a where clause, a limit clause is read only if code 57 follows.
                    // Otherwise SetOutput is never called, and the container holds only input and
                    // attributes.
                    if (innerNode.__ne0ac0facaf7ba6b9eff0ec27((1)) == 57L)

                    {

                        limitAlternative = 1;

                    }

                    switch (limitAlternative)

                    {

                        case 1:

                            // Both limit paths call ParseLimitClause but pass different sets:
                            // ExpectFromWhere here and ExpectFromTable in the other branch.
                            apgn((ExpectFromWhere));

                            limitAfterWhere = ParseLimitClause();

                            ParseDepthState.ghtp--;

                            gwan.AppendChild(root, limitAfterWhere.GetFormat());

                            result.fieldTarget.SetOutput(limitAfterWhere.uweSource);

                            break;

                    }

                    break;

                case 2:

                    apgn(ExpectFromTable);

                    limitClause = ParseLimitClause();

                    ParseDepthState.ghtp--;

                    gwan.AppendChild(root, limitClause.GetFormat());

                    result.fieldTarget.SetOutput(limitClause.uweSource);

                    break;

            }

            result.SetSecondaryValue((innerNode.__nac31369518414f91501dcc1c(-1)));

            result.SetFormat((gwan.UnwrapNode(root)));

            gwan.SetAttribute((result.GetFormat()), (IRankedItem)(result.GetPrimaryValue()), ((IRankedItem)(result.GetSecondaryValue())));

        }

        catch (ResolutionException ex)

        {

            __n818ded93a1d9589ccb44e978(ex);

            __n1633cf00fcca09e111911360(innerNode, ex);

            result.SetFormat((gwan.CreateNodeFromParts(innerNode, ((IRankedItem)(result.GetPrimaryValue())), (innerNode.__nac31369518414f91501dcc1c(-1)), ex)));

        }

        return result;

    }



    /// <summary>
    /// Parses code 22 as root, a discarded code 91, a code 69 token kept as a child, a discarded
    /// code 131, then a block. It pairs the 69 token's label with the block's countSource in a
    /// FlagSource.
    /// </summary>
    private ExpressionParser.CodeSlot ParseWhereClause()

    {

        ExpressionParser.CodeSlot result = new ExpressionParser.CodeSlot();

        result.SetPrimaryValue((innerNode.__nac31369518414f91501dcc1c(1)));

        INode root = null;

        IRankedItem valueToken = null;

        ExpressionParser.BlockResult block;

        IRankedItem keywordToken = null;

        block = null;

        INode valueNode = null;

        INode keywordNode = null;

        try

        {

            root = gwan.__nef1150d59ecea0ae25ab4adc();

            keywordToken = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 22, ExpectWhereKeyword));

            keywordNode = gwan.CreateNodeFromToken(keywordToken);

            root = gwan.__n2ab7e272dc05015599cbdde7(keywordNode, root);

            _ = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 91, ExpectWhereEquals));

            valueToken = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 69, ExpectWhereValue));

            valueNode = gwan.CreateNodeFromToken(valueToken);

            gwan.AppendChild(root, (valueNode));

            _ = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 131, ExpectWhereEnd));

            apgn(ExpectWhereCondition);

            block = ParseBlock2();

            ParseDepthState.ghtp--;

            gwan.AppendChild(root, block.GetFormat());

            // Built only once the block has returned. If the try fails earlier, this method does
            // not set flagSource, and ParseFromClause still reads it for SetAttributes.
            result.flagSource = (new FlagSource((null != valueToken) ? (valueToken.GetLabel()) : (null), (null != block) ? (block.countSource) : (null)));

            result.SetSecondaryValue((innerNode.__nac31369518414f91501dcc1c(-1)));

            result.SetFormat((gwan.UnwrapNode(root)));

            gwan.SetAttribute((result.GetFormat()), (IRankedItem)(result.GetPrimaryValue()), ((IRankedItem)(result.GetSecondaryValue())));

        }

        catch (ResolutionException ex)

        {

            __n818ded93a1d9589ccb44e978(ex);

            __n1633cf00fcca09e111911360(innerNode, ex);

            result.SetFormat((gwan.CreateNodeFromParts(innerNode, ((IRankedItem)(result.GetPrimaryValue())), (innerNode.__nac31369518414f91501dcc1c(-1)), ex)));

        }

        return result;

    }



    /// <summary>
    /// Parses code 57 as root, passing gwod as the set for that token, then a block whose
    /// countSource is wrapped in a ValueHolder24 stored as result.uweSource.
    /// </summary>
    private ExpressionParser.LimitClauseNode ParseLimitClause()

    {

        ExpressionParser.LimitClauseNode result = new ExpressionParser.LimitClauseNode();

        result.SetPrimaryValue((innerNode.__nac31369518414f91501dcc1c(1)));

        INode root = null;

        ExpressionParser.BlockResult block;

        IRankedItem keywordToken = null;

        block = null;

        INode keywordNode = null;

        try

        {

            root = gwan.__nef1150d59ecea0ae25ab4adc();

            keywordToken = (IRankedItem)(__n26480125a8969983427dba08(innerNode, 57, gwod));

            keywordNode = gwan.CreateNodeFromToken(keywordToken);

            root = gwan.__n2ab7e272dc05015599cbdde7(keywordNode, root);

            apgn(ExpectLimitValue);

            block = ParseBlock2();

            ParseDepthState.ghtp--;

            gwan.AppendChild(root, block.GetFormat());

            // ParseFromClause reads uweSource for SetOutput on both of its limit paths, so it is
            // set only when the block succeeds.
            result.uweSource = (new ValueHolder24((null != block) ? (block.countSource) : (null)));

            result.SetSecondaryValue((innerNode.__nac31369518414f91501dcc1c(-1)));

            result.SetFormat((gwan.UnwrapNode(root)));

            gwan.SetAttribute((result.GetFormat()), (IRankedItem)(result.GetPrimaryValue()), ((IRankedItem)(result.GetSecondaryValue())));

        }

        catch (ResolutionException ex)

        {

            __n818ded93a1d9589ccb44e978(ex);

            __n1633cf00fcca09e111911360(innerNode, ex);

            result.SetFormat((gwan.CreateNodeFromParts(innerNode, ((IRankedItem)(result.GetPrimaryValue())), (innerNode.__nac31369518414f91501dcc1c(-1)), ex)));

        }

        return result;

    }



}
