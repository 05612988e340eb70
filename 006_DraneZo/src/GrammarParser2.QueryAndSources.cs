internal sealed partial class GrammarParser2 : OperatorWrapper
{
    /// <summary>
    /// Parses an optional select list and returns it wrapped in an ElementHolder. If the next token
    /// cannot start a select list, nothing is consumed and the holder wraps the still-empty root
    /// node.
    /// </summary>
    private ElementHolder ParseQuery()
    {
        ElementHolder result = new ElementHolder();
        // The start token is recorded before the try so that the catch block can still span the
        // error node from the first token this rule looked at, even when the very first step
        // fails.
        result.SetState(Inner.LookToken(1));
        object root = null;
        try
        {
            root = fomh.CreateNil();
            int next = Inner.LookAhead(1);
            // These four token types are the only ones that enter the select list. Any other
            // lookahead skips the branch, and the rule succeeds with an empty root instead of
            // reporting an error.
            if (next == 17 || next == 24 || next == 36 || next == 37)
            {
                // Every nested rule call in this file follows the same bracket: PushFollow before
                // the call and a FollowDepth decrement after it, so the follow-set stack has the
                // same height after the call as before it.
                PushFollow(fosk);
                ObjectSlot22 selectList = ParseSelectList();
                // This pops the follow set pushed above. Dropping it would leave fosk on the stack
                // for every later rule and skew the recovery that uses that stack.
                ParseState.FollowDepth--;
                fomh.Assign(root, selectList.GetKey());
            }
            // The token just behind the cursor becomes the end token. Together with the start
            // token from above, it gives the range that Replace attaches to the built node.
            result.SetOwner(Inner.LookToken(-1));
            result.SetKey(fomh.Resolve(root));
            // The resolved root is stored as the result key first, and then the start and end
            // tokens are applied to that same key.
            fomh.Replace(result.GetKey(), (Token2)result.GetState(), (Token2)result.GetOwner());
        }
        catch (ScriptException2 error)
        {
            // The error is reported first. Recover then moves the input along, and Transform turns
            // the consumed span, from the recorded start to the current last token, into the
            // result key in place of a normal tree.
            ReportError(error);
            Recover(Inner, error);
            result.SetKey(fomh.Transform(Inner, (Token2)result.GetState(), Inner.LookToken(-1), error));
        }
        return result;
    }

    /// <summary>
    /// Parses one or more query bodies joined by separator choices. Only the bodies become children
    /// of the returned node.
    /// </summary>
    private ObjectSlot22 ParseSelectList()
    {
        ObjectSlot22 result = new ObjectSlot22();
        result.SetState(Inner.LookToken(1));
        object root = null;
        // The bodies and separators are buffered in collectors while parsing, and the tree is
        // built only after all input for the list has been consumed. Every separators collector in
        // this file gets the same decoded label argument.
        Evaluator5 bodies = new Evaluator5(fomh, StringDecoder2.GetString(1580398416));
        Evaluator5 separators = new Evaluator5(fomh, StringDecoder2.GetString(1580397726));
        try
        {
            PushFollow(fosl);
            // The first body is required, so the list always yields at least one body when it
            // succeeds.
            ColumnNode firstBody = ParseQueryBody();
            ParseState.FollowDepth--;
            bodies.Add(firstBody.GetKey());
            // The loop runs once per separator-plus-body pair. For example, for body 6 body 62
            // body it runs twice, and bodies ends up holding three keys.
            while (true)
            {
                int next = Inner.LookAhead(1);
                // Only token types 6 and 62 continue the list. Anything else ends it, and what
                // follows is left for the caller.
                if (next != 6 && next != 62)
                {
                    break;
                }
                PushFollow(fosm);
                AttributeNode separator = ParseSwitchChoice();
                ParseState.FollowDepth--;
                // Separator keys are collected but never attached to root below, so they do not
                // appear in the resulting tree.
                separators.Add(separator.GetKey());
                PushFollow(fosn);
                ColumnNode body = ParseQueryBody();
                ParseState.FollowDepth--;
                bodies.Add(body.GetKey());
            }
            // The root is created only after parsing finishes. If an exception is thrown mid-list,
            // no partial tree is assembled, and the catch builds the error node instead.
            root = fomh.CreateNil();
            // This drains the body collector in the order the bodies were parsed, attaching each
            // key to root as a child.
            while (bodies.HasNext())
            {
                fomh.Assign(root, bodies.Next());
            }
            // Reset is called after the drain so the collector's cursor goes back to the start.
            bodies.Reset();
            result.SetOwner(Inner.LookToken(-1));
            result.SetKey(fomh.Resolve(root));
            fomh.Replace(result.GetKey(), (Token2)result.GetState(), (Token2)result.GetOwner());
        }
        catch (ScriptException2 error)
        {
            ReportError(error);
            Recover(Inner, error);
            result.SetKey(fomh.Transform(Inner, (Token2)result.GetState(), Inner.LookToken(-1), error));
        }
        return result;
    }

    /// <summary>
    /// Parses a from-clause made of any number of leading 62 tokens, an optional source list, and,
    /// only when that list is present, any number of trailing 62 tokens.
    /// </summary>
    private FromClauseNode ParseFromClause2()
    {
        FromClauseNode result = new FromClauseNode();
        result.SetState(Inner.LookToken(1));
        object root = null;
        try
        {
            root = fomh.CreateNil();
            // Unlike the filler tokens in the reference rules, each leading 62 token here is
            // attached to root through fomh.GetValue, so these tokens do appear in the tree.
            while (Inner.LookAhead(1) == 62)
            {
                Token2 leading = (Token2)Match(Inner, 62, foso);
                fomh.Assign(root, fomh.GetValue(leading));
            }
            int next = Inner.LookAhead(1);
            // These six token types are exactly the cases ParseSourceItem accepts. A lookahead
            // outside this set means no source list, and the clause can consist of 62 tokens alone
            // or be empty.
            if (next == 30 || next == 46 || next == 50 || next == 52 || next == 53 || next == 58)
            {
                PushFollow(fosp);
                ObjectSlot36 sources = ParseSourceList();
                ParseState.FollowDepth--;
                fomh.Assign(root, sources.GetKey());
                // This trailing loop sits inside the branch, so 62 tokens after the leading run
                // are only consumed when a source list was parsed.
                while (Inner.LookAhead(1) == 62)
                {
                    Token2 trailing = (Token2)Match(Inner, 62, fosq);
                    fomh.Assign(root, fomh.GetValue(trailing));
                }
            }
            result.SetOwner(Inner.LookToken(-1));
            result.SetKey(fomh.Resolve(root));
            fomh.Replace(result.GetKey(), (Token2)result.GetState(), (Token2)result.GetOwner());
        }
        catch (ScriptException2 error)
        {
            ReportError(error);
            Recover(Inner, error);
            result.SetKey(fomh.Transform(Inner, (Token2)result.GetState(), Inner.LookToken(-1), error));
        }
        return result;
    }

    /// <summary>
    /// Parses one or more source items, with an optional separator choice between neighbours. Only
    /// the items become children of the result.
    /// </summary>
    private ObjectSlot36 ParseSourceList()
    {
        ObjectSlot36 result = new ObjectSlot36();
        result.SetState(Inner.LookToken(1));
        object root = null;
        Evaluator5 items = new Evaluator5(fomh, StringDecoder2.GetString(1580398434));
        Evaluator5 separators = new Evaluator5(fomh, StringDecoder2.GetString(1580397726));
        try
        {
            PushFollow(fosr);
            SourceItemNode firstItem = ParseSourceItem();
            ParseState.FollowDepth--;
            items.Add(firstItem.GetKey());
            // The decision to continue is delegated to fomk.Parse, not made from a single
            // lookahead. Only a result of 1 takes another item, and any other value ends the list.
            while (fomk.Parse(Inner) == 1)
            {
                int next = Inner.LookAhead(1);
                // The separator is optional: when the next token is neither 6 nor 62, the next
                // item is parsed directly, so two items may sit side by side.
                if (next == 6 || next == 62)
                {
                    PushFollow(foss);
                    AttributeNode separator = ParseSwitchChoice();
                    ParseState.FollowDepth--;
                    separators.Add(separator.GetKey());
                }
                PushFollow(fost);
                SourceItemNode item = ParseSourceItem();
                ParseState.FollowDepth--;
                items.Add(item.GetKey());
            }
            // As in the select list, the tree is built after all items are consumed. For example,
            // for item item 6 item, root gets three children and the one separator is left out.
            root = fomh.CreateNil();
            while (items.HasNext())
            {
                fomh.Assign(root, items.Next());
            }
            items.Reset();
            result.SetOwner(Inner.LookToken(-1));
            result.SetKey(fomh.Resolve(root));
            fomh.Replace(result.GetKey(), (Token2)result.GetState(), (Token2)result.GetOwner());
        }
        catch (ScriptException2 error)
        {
            ReportError(error);
            Recover(Inner, error);
            result.SetKey(fomh.Transform(Inner, (Token2)result.GetState(), Inner.LookToken(-1), error));
        }
        return result;
    }

    /// <summary>
    /// Parses one source item by dispatching on a single lookahead token to one of six reference or
    /// join rules. The chosen sub-rule's key becomes the sole child of root.
    /// </summary>
    private SourceItemNode ParseSourceItem()
    {
        SourceItemNode result = new SourceItemNode();
        result.SetState(Inner.LookToken(1));
        object root = null;
        try
        {
            // Each case creates its own root before calling the sub-rule, so root stays null only
            // on the default path, which throws before root is used.
            switch (Inner.LookAhead(1))
            {
                case 30:
                    root = fomh.CreateNil();
                    PushFollow(fosu);
                    JoinNode join = ParseJoinClause2();
                    ParseState.FollowDepth--;
                    fomh.Assign(root, join.GetKey());
                    break;
                case 58:
                    root = fomh.CreateNil();
                    PushFollow(fosv);
                    ObjectSlot7 typeReference = ParseTypeReference();
                    ParseState.FollowDepth--;
                    fomh.Assign(root, typeReference.GetKey());
                    break;
                case 50:
                    root = fomh.CreateNil();
                    PushFollow(fosw);
                    NumberRefNode numberReference = ParseNumberReference();
                    ParseState.FollowDepth--;
                    fomh.Assign(root, numberReference.GetKey());
                    break;
                case 46:
                    root = fomh.CreateNil();
                    // The follow sets are chosen per branch, so on recovery each sub-rule sees the
                    // follow tokens of its own position here.
                    PushFollow(Descriptor053);
                    ObjectSlot14 scalarReference = ParseScalarReference();
                    ParseState.FollowDepth--;
                    fomh.Assign(root, scalarReference.GetKey());
                    break;
                case 52:
                    root = fomh.CreateNil();
                    PushFollow(fosy);
                    ObjectSlot17 structTag = ParseStructTag();
                    ParseState.FollowDepth--;
                    fomh.Assign(root, structTag.GetKey());
                    break;
                case 53:
                    root = fomh.CreateNil();
                    PushFollow(Descriptor055);
                    ElementNode classTag = ParseClassTag();
                    ParseState.FollowDepth--;
                    fomh.Assign(root, classTag.GetKey());
                    break;
                default:
                    // Any other lookahead throws LocatedError, which carries position information
                    // taken from Inner through its IRowCounter view.
                    throw new LocatedError(string.Empty, 22, 0, (IRowCounter)Inner);
            }
            result.SetOwner(Inner.LookToken(-1));
            result.SetKey(fomh.Resolve(root));
            fomh.Replace(result.GetKey(), (Token2)result.GetState(), (Token2)result.GetOwner());
        }
        catch (ScriptException2 error)
        {
            ReportError(error);
            Recover(Inner, error);
            result.SetKey(fomh.Transform(Inner, (Token2)result.GetState(), Inner.LookToken(-1), error));
        }
        return result;
    }

    /// <summary>
    /// Parses a join form: the token of type 30, any 62 fillers, exactly six operands with a
    /// separator choice between each pair, more fillers, and a closing token of type 47.
    /// </summary>
    private JoinNode ParseJoinClause2()
    {
        JoinNode result = new JoinNode();
        result.SetState(Inner.LookToken(1));
        object root = null;
        // The ListCollector instances hold matched tokens, and NextNode later yields a tree node
        // for them. The Evaluator5 instances hold keys returned by sub-rules.
        ListCollector keywordTokens = new ListCollector(fomh, StringDecoder2.GetString(1580398345));
        ListCollector fillerTokens = new ListCollector(fomh, StringDecoder2.GetString(1580397751));
        ListCollector closeTokens = new ListCollector(fomh, StringDecoder2.GetString(1580398381));
        Evaluator5 operands = new Evaluator5(fomh, StringDecoder2.GetString(1580397708));
        Evaluator5 separators = new Evaluator5(fomh, StringDecoder2.GetString(1580397726));
        try
        {
            Token2 keyword = (Token2)Match(Inner, 30, fota);
            keywordTokens.Add(keyword);
            // Filler tokens are consumed and collected but never added to root, so they do not
            // appear in the tree.
            while (Inner.LookAhead(1) == 62)
            {
                Token2 leading = (Token2)Match(Inner, 62, fotb);
                fillerTokens.Add(leading);
            }

            // The operand count is fixed at six by straight-line code, with no loop or optional
            // part. Input with fewer operands fails at a later ParseOperand or separator call
            // instead of producing a shorter join.
            PushFollow(fotc);
            OperandNode operand1 = ParseOperand();
            ParseState.FollowDepth--;
            operands.Add(operand1.GetKey());
            PushFollow(fotd);
            AttributeNode separator1 = ParseSwitchChoice();
            ParseState.FollowDepth--;
            separators.Add(separator1.GetKey());

            PushFollow(fote);
            OperandNode operand2 = ParseOperand();
            ParseState.FollowDepth--;
            operands.Add(operand2.GetKey());
            PushFollow(fotf);
            AttributeNode separator2 = ParseSwitchChoice();
            ParseState.FollowDepth--;
            separators.Add(separator2.GetKey());

            PushFollow(fotg);
            OperandNode operand3 = ParseOperand();
            ParseState.FollowDepth--;
            operands.Add(operand3.GetKey());
            PushFollow(foth);
            AttributeNode separator3 = ParseSwitchChoice();
            ParseState.FollowDepth--;
            separators.Add(separator3.GetKey());

            PushFollow(foti);
            OperandNode operand4 = ParseOperand();
            ParseState.FollowDepth--;
            operands.Add(operand4.GetKey());
            PushFollow(Descriptor065);
            AttributeNode separator4 = ParseSwitchChoice();
            ParseState.FollowDepth--;
            separators.Add(separator4.GetKey());

            PushFollow(fotk);
            OperandNode operand5 = ParseOperand();
            ParseState.FollowDepth--;
            operands.Add(operand5.GetKey());
            PushFollow(fotl);
            AttributeNode separator5 = ParseSwitchChoice();
            ParseState.FollowDepth--;
            separators.Add(separator5.GetKey());

            PushFollow(fotm);
            OperandNode operand6 = ParseOperand();
            ParseState.FollowDepth--;
            operands.Add(operand6.GetKey());

            while (Inner.LookAhead(1) == 62)
            {
                Token2 trailing = (Token2)Match(Inner, 62, fotn);
                fillerTokens.Add(trailing);
            }
            // Every reference form in this file ends by matching token type 47, after the trailing
            // 62 tokens have been skipped.
            Token2 close = (Token2)Match(Inner, 47, foto);
            closeTokens.Add(close);

            // The tree has a fixed shape. For example, 30 op sep op sep op sep op sep op sep op 47
            // gives root eight children in this order: the keyword node, six operand keys, and the
            // close node. The separators and fillers are left out.
            root = fomh.CreateNil();
            fomh.Assign(root, keywordTokens.NextNode());
            while (operands.HasNext())
            {
                fomh.Assign(root, operands.Next());
            }
            // This rewinds the operand collector after it has been drained into root.
            operands.Reset();
            fomh.Assign(root, closeTokens.NextNode());
            result.SetOwner(Inner.LookToken(-1));
            result.SetKey(fomh.Resolve(root));
            fomh.Replace(result.GetKey(), (Token2)result.GetState(), (Token2)result.GetOwner());
        }
        catch (ScriptException2 error)
        {
            ReportError(error);
            Recover(Inner, error);
            result.SetKey(fomh.Transform(Inner, (Token2)result.GetState(), Inner.LookToken(-1), error));
        }
        return result;
    }

    /// <summary>
    /// Parses the form that starts with token type 58: one operand, optionally a separator choice
    /// and a second operand, then fillers and the closing 47 token. The tree holds the keyword, one
    /// or two operands, and the close.
    /// </summary>
    private ObjectSlot7 ParseTypeReference()
    {
        ObjectSlot7 result = new ObjectSlot7();
        result.SetState(Inner.LookToken(1));
        object root = null;
        ListCollector keywordTokens = new ListCollector(fomh, StringDecoder2.GetString(1580398398));
        ListCollector fillerTokens = new ListCollector(fomh, StringDecoder2.GetString(1580397751));
        ListCollector closeTokens = new ListCollector(fomh, StringDecoder2.GetString(1580398381));
        Evaluator5 operands = new Evaluator5(fomh, StringDecoder2.GetString(1580397708));
        Evaluator5 separators = new Evaluator5(fomh, StringDecoder2.GetString(1580397726));
        try
        {
            Token2 keyword = (Token2)Match(Inner, 58, fotp);
            keywordTokens.Add(keyword);
            while (Inner.LookAhead(1) == 62)
            {
                // Leading filler tokens are matched one at a time while the lookahead stays at 62.
                // Each match uses the same follow set on every iteration.
                Token2 leading = (Token2)Match(Inner, 62, Descriptor072);
                fillerTokens.Add(leading);
            }
            PushFollow(fotr);
            OperandNode firstOperand = ParseOperand();
            ParseState.FollowDepth--;
            operands.Add(firstOperand.GetKey());
            // Whether the second operand is present is decided by foml.Parse. A result of 1 parses
            // the separator and the second operand, and any other value goes straight to the
            // trailing fillers.
            if (foml.Parse(Inner) == 1)
            {
                PushFollow(fots);
                AttributeNode separator = ParseSwitchChoice();
                ParseState.FollowDepth--;
                separators.Add(separator.GetKey());
                PushFollow(fott);
                OperandNode secondOperand = ParseOperand();
                ParseState.FollowDepth--;
                operands.Add(secondOperand.GetKey());
            }
            while (Inner.LookAhead(1) == 62)
            {
                Token2 trailing = (Token2)Match(Inner, 62, fotu);
                fillerTokens.Add(trailing);
            }
            Token2 close = (Token2)Match(Inner, 47, fotv);
            closeTokens.Add(close);

            // The root's child count depends on the branch above: three children without the
            // optional pair, and four with it.
            root = fomh.CreateNil();
            fomh.Assign(root, keywordTokens.NextNode());
            while (operands.HasNext())
            {
                fomh.Assign(root, operands.Next());
            }
            operands.Reset();
            fomh.Assign(root, closeTokens.NextNode());
            result.SetOwner(Inner.LookToken(-1));
            result.SetKey(fomh.Resolve(root));
            fomh.Replace(result.GetKey(), (Token2)result.GetState(), (Token2)result.GetOwner());
        }
        catch (ScriptException2 error)
        {
            ReportError(error);
            Recover(Inner, error);
            result.SetKey(fomh.Transform(Inner, (Token2)result.GetState(), Inner.LookToken(-1), error));
        }
        return result;
    }

    /// <summary>
    /// Parses the form that starts with token type 50. It has the same shape as ParseTypeReference,
    /// with its own keyword collector label and follow sets.
    /// </summary>
    private NumberRefNode ParseNumberReference()
    {
        NumberRefNode result = new NumberRefNode();
        result.SetState(Inner.LookToken(1));
        object root = null;
        ListCollector keywordTokens = new ListCollector(fomh, StringDecoder2.GetString(1580398559));
        ListCollector fillerTokens = new ListCollector(fomh, StringDecoder2.GetString(1580397751));
        ListCollector closeTokens = new ListCollector(fomh, StringDecoder2.GetString(1580398381));
        Evaluator5 operands = new Evaluator5(fomh, StringDecoder2.GetString(1580397708));
        Evaluator5 separators = new Evaluator5(fomh, StringDecoder2.GetString(1580397726));
        try
        {
            Token2 keyword = (Token2)Match(Inner, 50, fotw);
            keywordTokens.Add(keyword);
            while (Inner.LookAhead(1) == 62)
            {
                Token2 leading = (Token2)Match(Inner, 62, fotx);
                fillerTokens.Add(leading);
            }
            PushFollow(foty);
            OperandNode firstOperand = ParseOperand();
            ParseState.FollowDepth--;
            operands.Add(firstOperand.GetKey());
            // The optional second operand here is chosen by fomm.Parse. As in the other reference
            // forms, only a result of 1 takes it.
            if (fomm.Parse(Inner) == 1)
            {
                PushFollow(Descriptor081);
                AttributeNode separator = ParseSwitchChoice();
                ParseState.FollowDepth--;
                separators.Add(separator.GetKey());
                PushFollow(foua);
                OperandNode secondOperand = ParseOperand();
                ParseState.FollowDepth--;
                operands.Add(secondOperand.GetKey());
            }
            while (Inner.LookAhead(1) == 62)
            {
                Token2 trailing = (Token2)Match(Inner, 62, foub);
                fillerTokens.Add(trailing);
            }
            Token2 close = (Token2)Match(Inner, 47, fouc);
            closeTokens.Add(close);

            // The keyword node, then the one or two operand keys, then the close node are
            // attached, so root ends with three or four children.
            root = fomh.CreateNil();
            fomh.Assign(root, keywordTokens.NextNode());
            while (operands.HasNext())
            {
                fomh.Assign(root, operands.Next());
            }
            operands.Reset();
            fomh.Assign(root, closeTokens.NextNode());
            result.SetOwner(Inner.LookToken(-1));
            result.SetKey(fomh.Resolve(root));
            fomh.Replace(result.GetKey(), (Token2)result.GetState(), (Token2)result.GetOwner());
        }
        catch (ScriptException2 error)
        {
            ReportError(error);
            Recover(Inner, error);
            result.SetKey(fomh.Transform(Inner, (Token2)result.GetState(), Inner.LookToken(-1), error));
        }
        return result;
    }

    /// <summary>
    /// Parses the form that starts with token type 46. After the first operand, it optionally takes
    /// two more separator-and-operand pairs together, so the operand count is one or three and
    /// never two.
    /// </summary>
    private ObjectSlot14 ParseScalarReference()
    {
        ObjectSlot14 result = new ObjectSlot14();
        result.SetState(Inner.LookToken(1));
        object root = null;
        ListCollector keywordTokens = new ListCollector(fomh, StringDecoder2.GetString(1580398560));
        ListCollector fillerTokens = new ListCollector(fomh, StringDecoder2.GetString(1580397751));
        ListCollector closeTokens = new ListCollector(fomh, StringDecoder2.GetString(1580398381));
        Evaluator5 operands = new Evaluator5(fomh, StringDecoder2.GetString(1580397708));
        Evaluator5 separators = new Evaluator5(fomh, StringDecoder2.GetString(1580397726));
        try
        {
            Token2 keyword = (Token2)Match(Inner, 46, foud);
            keywordTokens.Add(keyword);
            while (Inner.LookAhead(1) == 62)
            {
                Token2 leading = (Token2)Match(Inner, 62, foue);
                fillerTokens.Add(leading);
            }
            PushFollow(fouf);
            OperandNode firstOperand = ParseOperand();
            ParseState.FollowDepth--;
            operands.Add(firstOperand.GetKey());
            // A single fomn.Parse result of 1 commits to both pairs. If the second pair is
            // missing, the error comes from the nested rules, not from falling back to one
            // operand.
            if (fomn.Parse(Inner) == 1)
            {
                PushFollow(foug);
                AttributeNode firstSeparator = ParseSwitchChoice();
                ParseState.FollowDepth--;
                separators.Add(firstSeparator.GetKey());
                PushFollow(Descriptor089);
                OperandNode secondOperand = ParseOperand();
                ParseState.FollowDepth--;
                operands.Add(secondOperand.GetKey());
                PushFollow(foui);
                AttributeNode secondSeparator = ParseSwitchChoice();
                ParseState.FollowDepth--;
                separators.Add(secondSeparator.GetKey());
                PushFollow(fouj);
                OperandNode thirdOperand = ParseOperand();
                ParseState.FollowDepth--;
                operands.Add(thirdOperand.GetKey());
            }
            while (Inner.LookAhead(1) == 62)
            {
                Token2 trailing = (Token2)Match(Inner, 62, fouk);
                fillerTokens.Add(trailing);
            }
            Token2 close = (Token2)Match(Inner, 47, foul);
            closeTokens.Add(close);

            // For example, 46 op sep op sep op 47 gives root five children (keyword, three
            // operands, close), while 46 op 47 gives three.
            root = fomh.CreateNil();
            fomh.Assign(root, keywordTokens.NextNode());
            while (operands.HasNext())
            {
                fomh.Assign(root, operands.Next());
            }
            operands.Reset();
            fomh.Assign(root, closeTokens.NextNode());
            result.SetOwner(Inner.LookToken(-1));
            result.SetKey(fomh.Resolve(root));
            fomh.Replace(result.GetKey(), (Token2)result.GetState(), (Token2)result.GetOwner());
        }
        catch (ScriptException2 error)
        {
            ReportError(error);
            // On failure, Recover runs before Transform, so the error node's span ends at whatever
            // token Recover leaves as the last consumed one.
            Recover(Inner, error);
            result.SetKey(fomh.Transform(Inner, (Token2)result.GetState(), Inner.LookToken(-1), error));
        }
        return result;
    }
}
