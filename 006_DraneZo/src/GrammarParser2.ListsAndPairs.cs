/*
 * Rule methods that read lists, pairs, triples, blocks and tagged values from the token source
 * Inner and build a result tree for each rule through fomh. Each method stores a start token,
 * calls its sub-rules in grammar order, buffers their keys in Evaluator5 lists, then creates a
 * root with fomh, assigns the buffered keys to it in order, resolves it and links it to its start
 * and end tokens with fomh.Replace. The list rules repeat while a decision object (fomr, foms,
 * fomt or fomu) returns 1, and these objects are created by InitializeRules, which must therefore
 * run first. Wherever a token of type 6 or 62 is next, an optional separator is read with
 * ParseSwitchChoice. A ScriptException2 is caught inside the rule that raised it, and that node's
 * key then comes from a recovery call.
 */
using System;

internal sealed partial class GrammarParser2 : OperatorWrapper
{
    /// <summary>
    /// Parses one pair followed by zero or more further pairs, with an optional separator before
    /// each further pair, and returns a ListNode whose key is the resolved root holding every
    /// pair's key in source order.
    /// </summary>
    private ListNode ParseList()
    {
        ListNode node = new ListNode();
        // The state holds the token from Inner.__nac31369518414f91501dcc1c(1), read before
        // anything is consumed. It is later cast to Token2 and passed as the start token to
        // fomh.Replace, or to fomh.Transform on error.
        node.SetState(Inner.__nac31369518414f91501dcc1c(1));
        object root = null;
        Evaluator5 items;
        ItemNode first = null;
        AttributeNode separator = null;
        ItemNode next = null;
        // Pair keys are buffered here and attached to root only after the whole list has matched,
        // so a failure partway through leaves the buffer unused.
        items = new Evaluator5(fomh, StringDecoder2.GetString(1580396614));
        int alternative, lookahead;
        // Separator keys are collected here but never assigned to root, so separators do not
        // appear among the children of the result.
        Evaluator5 separators = new Evaluator5(fomh, StringDecoder2.GetString(1580397726));
        try
        {
            // Every sub-rule call in these methods has a giuw call before it and a ParseState.eazv
            // decrement right after it returns. Keep the two paired when adding or removing a
            // sub-rule call.
            giuw(foxe);
            first = ParsePair();
            ParseState.eazv--;
            items.Add(first.GetKey());
            while (true)
            {
                // The loop runs once for each time fomr.Parse returns 1. For input of three pairs,
                // fomr returns 1 twice and then something else, so items ends with three keys: the
                // first pair plus two from the loop.
                if (fomr.Parse(Inner) != 1)
                {
                    break;
                }
                alternative = 2;
                lookahead = Inner.__ne0ac0facaf7ba6b9eff0ec27(1);
                // The separator is optional and is chosen by one token of lookahead. For input
                // "pair, 6-token, pair, pair", ParseSwitchChoice runs before the second pair only,
                // and the third pair is parsed straight away.
                if (lookahead == 6 || lookahead == 62)
                {
                    alternative = 1;
                }
                if (alternative == 1)
                {
                    giuw(Descriptor165);
                    separator = ParseSwitchChoice();
                    ParseState.eazv--;
                    separators.Add(separator.GetKey());
                }
                giuw(foxg);
                next = ParsePair();
                ParseState.eazv--;
                items.Add(next.GetKey());
            }
            node.SetKey(root);
            new Evaluator5(fomh, StringDecoder2.GetString(1580397733), node != null ? node.GetKey() : null);
            // The root is created only after every sub-rule has succeeded. Its children are then
            // assigned in the same order in which the keys were added to items.
            root = fomh.__nef1150d59ecea0ae25ab4adc();
            while (items.HasNext())
            {
                fomh.Assign(root, items.Next());
            }
            // Resets the items iterator after it has been drained by the HasNext/Next loop.
            items.Reset();
            node.SetKey(root);
            node.SetKey(root);
            // The owner is the token from Inner.__nac31369518414f91501dcc1c(-1), read after the
            // last sub-rule, so state and owner bracket the tokens this rule consumed.
            node.SetOwner(Inner.__nac31369518414f91501dcc1c(-1));
            // The node's final key is whatever fomh.Resolve returns for root, and the following
            // Replace call is given that resolved value, not root itself.
            node.SetKey(fomh.Resolve(root));
            fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
        }
        catch (ScriptException2 ex)
        {
            __n818ded93a1d9589ccb44e978(ex);
            __n1633cf00fcca09e111911360(Inner, ex);
            // On a ScriptException2 the node is still returned. Its key comes from fomh.Transform,
            // given Inner, the saved start token, the current end token and the exception, so
            // callers always receive a node with GetKey available.
            node.SetKey(fomh.Transform(Inner, (Token2)node.GetState(), Inner.__nac31369518414f91501dcc1c(-1), ex));
        }
        return node;
    }

    /// <summary>
    /// Same shape as ParseList, but each element is a triple from ParseTriple and the loop is
    /// controlled by foms. At least one triple is required, and separators before later triples are
    /// optional on a 6 or 62 lookahead.
    /// </summary>
    private NameListNode ParseNameList()
    {
        NameListNode node = new NameListNode();
        node.SetState(Inner.__nac31369518414f91501dcc1c(1));
        object root = null;
        Evaluator5 items;
        ObjectSlot39 first = null;
        AttributeNode separator = null;
        ObjectSlot39 next = null;
        items = new Evaluator5(fomh, StringDecoder2.GetString(1580396640));
        int alternative, lookahead;
        Evaluator5 separators = new Evaluator5(fomh, StringDecoder2.GetString(1580397726));
        try
        {
            giuw(Descriptor167);
            first = ParseTriple();
            ParseState.eazv--;
            items.Add(first.GetKey());
            while (true)
            {
                // Repetition continues only while foms.Parse returns 1. Any other result ends the
                // list, even when a token of type 6 or 62 is next.
                if (foms.Parse(Inner) != 1)
                {
                    break;
                }
                alternative = 2;
                lookahead = Inner.__ne0ac0facaf7ba6b9eff0ec27(1);
                if (lookahead == 6 || lookahead == 62)
                {
                    alternative = 1;
                }
                if (alternative == 1)
                {
                    giuw(foxi);
                    separator = ParseSwitchChoice();
                    ParseState.eazv--;
                    separators.Add(separator.GetKey());
                }
                giuw(Descriptor169);
                next = ParseTriple();
                ParseState.eazv--;
                items.Add(next.GetKey());
            }
            node.SetKey(root);
            new Evaluator5(fomh, StringDecoder2.GetString(1580397733), node != null ? node.GetKey() : null);
            root = fomh.__nef1150d59ecea0ae25ab4adc();
            while (items.HasNext())
            {
                fomh.Assign(root, items.Next());
            }
            items.Reset();
            node.SetKey(root);
            node.SetKey(root);
            node.SetOwner(Inner.__nac31369518414f91501dcc1c(-1));
            node.SetKey(fomh.Resolve(root));
            fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
        }
        catch (ScriptException2 ex)
        {
            __n818ded93a1d9589ccb44e978(ex);
            __n1633cf00fcca09e111911360(Inner, ex);
            node.SetKey(fomh.Transform(Inner, (Token2)node.GetState(), Inner.__nac31369518414f91501dcc1c(-1), ex));
        }
        return node;
    }

    /// <summary>
    /// Reads one value, then more values while fomt.Parse returns 1, with optional separators
    /// between them. Unlike the sibling list rules, its error path calls ExecuteBatch instead of
    /// Transform.
    /// </summary>
    private KeyedNode ParseKeyedList()
    {
        KeyedNode node = new KeyedNode();
        node.SetState(Inner.__nac31369518414f91501dcc1c(1));
        object root = null;
        Evaluator5 items;
        ObjectSlot28 first = null;
        AttributeNode separator = null;
        ObjectSlot28 next = null;
        items = new Evaluator5(fomh, StringDecoder2.GetString(1580396573));
        int alternative, lookahead;
        Evaluator5 separators = new Evaluator5(fomh, StringDecoder2.GetString(1580397726));
        try
        {
            giuw(Descriptor170);
            first = ParseValue();
            ParseState.eazv--;
            items.Add(first.GetKey());
            while (true)
            {
                // fomt decides each further iteration. Two values in the input give one loop pass,
                // and items then holds two value keys.
                if (fomt.Parse(Inner) != 1)
                {
                    break;
                }
                alternative = 2;
                lookahead = Inner.__ne0ac0facaf7ba6b9eff0ec27(1);
                if (lookahead == 6 || lookahead == 62)
                {
                    alternative = 1;
                }
                if (alternative == 1)
                {
                    giuw(Descriptor171);
                    separator = ParseSwitchChoice();
                    ParseState.eazv--;
                    separators.Add(separator.GetKey());
                }
                giuw(foxm);
                next = ParseValue();
                ParseState.eazv--;
                items.Add(next.GetKey());
            }
            node.SetKey(root);
            new Evaluator5(fomh, StringDecoder2.GetString(1580397733), node != null ? node.GetKey() : null);
            root = fomh.__nef1150d59ecea0ae25ab4adc();
            while (items.HasNext())
            {
                fomh.Assign(root, items.Next());
            }
            items.Reset();
            node.SetKey(root);
            node.SetKey(root);
            node.SetOwner(Inner.__nac31369518414f91501dcc1c(-1));
            node.SetKey(fomh.Resolve(root));
            fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
        }
        catch (ScriptException2 ex)
        {
            // On failure the key comes from ExecuteBatch, given the code 25, a decoded string, the
            // exception and the items buffer. Whatever was buffered before the error is passed
            // along with it.
            node.SetKey(ExecuteBatch(25, StringDecoder2.GetString(1580396248), ex, items));
        }
        return node;
    }

    /// <summary>
    /// A value is exactly two operands with an optional separator between them. There is no loop,
    /// so a value with one operand fails inside the second ParseOperand call.
    /// </summary>
    private ObjectSlot28 ParseValue()
    {
        ObjectSlot28 node = new ObjectSlot28();
        node.SetState(Inner.__nac31369518414f91501dcc1c(1));
        object root = null;
        Evaluator5 operands;
        OperandNode first = null;
        AttributeNode separator = null;
        OperandNode second = null;
        operands = new Evaluator5(fomh, StringDecoder2.GetString(1580397708));
        int alternative, lookahead;
        Evaluator5 separators = new Evaluator5(fomh, StringDecoder2.GetString(1580397726));
        try
        {
            giuw(foxn);
            first = ParseOperand();
            ParseState.eazv--;
            operands.Add(first.GetKey());
            // The lookahead test is the same one the list rules use: only token types 6 and 62
            // select the separator branch, and any other type goes straight to the second operand.
            alternative = 2;
            lookahead = Inner.__ne0ac0facaf7ba6b9eff0ec27(1);
            if (lookahead == 6 || lookahead == 62)
            {
                alternative = 1;
            }
            if (alternative == 1)
            {
                giuw(Descriptor174);
                separator = ParseSwitchChoice();
                ParseState.eazv--;
                separators.Add(separator.GetKey());
            }
            giuw(foxp);
            second = ParseOperand();
            ParseState.eazv--;
            operands.Add(second.GetKey());
            node.SetKey(root);
            new Evaluator5(fomh, StringDecoder2.GetString(1580397733), node != null ? node.GetKey() : null);
            root = fomh.__nef1150d59ecea0ae25ab4adc();
            // Exactly two operand keys are attached, first operand then second, because both
            // ParseOperand calls are unconditional.
            while (operands.HasNext())
            {
                fomh.Assign(root, operands.Next());
            }
            operands.Reset();
            node.SetKey(root);
            node.SetKey(root);
            node.SetOwner(Inner.__nac31369518414f91501dcc1c(-1));
            node.SetKey(fomh.Resolve(root));
            fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
        }
        catch (ScriptException2 ex)
        {
            __n818ded93a1d9589ccb44e978(ex);
            __n1633cf00fcca09e111911360(Inner, ex);
            node.SetKey(fomh.Transform(Inner, (Token2)node.GetState(), Inner.__nac31369518414f91501dcc1c(-1), ex));
        }
        return node;
    }

    /// <summary>
    /// A pair is two values (four operands in all) with an optional separator between them. Its
    /// root holds the two value keys in order.
    /// </summary>
    private ItemNode ParsePair()
    {
        ItemNode node = new ItemNode();
        node.SetState(Inner.__nac31369518414f91501dcc1c(1));
        object root = null;
        Evaluator5 values;
        ObjectSlot28 first = null;
        AttributeNode separator = null;
        ObjectSlot28 second = null;
        values = new Evaluator5(fomh, StringDecoder2.GetString(1580396573));
        int alternative, lookahead;
        Evaluator5 separators = new Evaluator5(fomh, StringDecoder2.GetString(1580397726));
        try
        {
            giuw(ArgumentOpenTag);
            first = ParseValue();
            ParseState.eazv--;
            values.Add(first.GetKey());
            alternative = 2;
            lookahead = Inner.__ne0ac0facaf7ba6b9eff0ec27(1);
            if (lookahead == 6 || lookahead == 62)
            {
                alternative = 1;
            }
            if (alternative == 1)
            {
                giuw(foxr);
                separator = ParseSwitchChoice();
                ParseState.eazv--;
                separators.Add(separator.GetKey());
            }
            giuw(foxs);
            // The second value is required. If ParseValue fails, it handles the error inside
            // itself and still returns a node, so this rule goes on with whatever key that node
            // holds.
            second = ParseValue();
            ParseState.eazv--;
            values.Add(second.GetKey());
            node.SetKey(root);
            new Evaluator5(fomh, StringDecoder2.GetString(1580397733), node != null ? node.GetKey() : null);
            root = fomh.__nef1150d59ecea0ae25ab4adc();
            while (values.HasNext())
            {
                fomh.Assign(root, values.Next());
            }
            values.Reset();
            node.SetKey(root);
            node.SetKey(root);
            node.SetOwner(Inner.__nac31369518414f91501dcc1c(-1));
            node.SetKey(fomh.Resolve(root));
            fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
        }
        catch (ScriptException2 ex)
        {
            __n818ded93a1d9589ccb44e978(ex);
            __n1633cf00fcca09e111911360(Inner, ex);
            node.SetKey(fomh.Transform(Inner, (Token2)node.GetState(), Inner.__nac31369518414f91501dcc1c(-1), ex));
        }
        return node;
    }

    /// <summary>
    /// A triple is three values, with an optional separator allowed between the first and second
    /// and between the second and third. Each gap is decided by its own lookahead check, so zero,
    /// one or two separators can appear.
    /// </summary>
    private ObjectSlot39 ParseTriple()
    {
        ObjectSlot39 node = new ObjectSlot39();
        node.SetState(Inner.__nac31369518414f91501dcc1c(1));
        object root = null;
        Evaluator5 values;
        ObjectSlot28 first = null;
        AttributeNode firstSeparator = null;
        ObjectSlot28 second = null;
        AttributeNode secondSeparator = null;
        ObjectSlot28 third = null;
        values = new Evaluator5(fomh, StringDecoder2.GetString(1580396573));
        Evaluator5 separators = new Evaluator5(fomh, StringDecoder2.GetString(1580397726));
        try
        {
            giuw(foxt);
            first = ParseValue();
            ParseState.eazv--;
            values.Add(first.GetKey());
            int firstAlternative = 2;
            int firstLookahead = Inner.__ne0ac0facaf7ba6b9eff0ec27(1);
            if (firstLookahead == 6 || firstLookahead == 62)
            {
                firstAlternative = 1;
            }
            if (firstAlternative == 1)
            {
                giuw(Descriptor180);
                firstSeparator = ParseSwitchChoice();
                ParseState.eazv--;
                separators.Add(firstSeparator.GetKey());
            }
            giuw(Descriptor181);
            second = ParseValue();
            ParseState.eazv--;
            values.Add(second.GetKey());
            // The lookahead is taken again after the second value, because the token after it
            // decides the second gap independently of the first.
            int secondAlternative = 2;
            int secondLookahead = Inner.__ne0ac0facaf7ba6b9eff0ec27(1);
            if (secondLookahead == 6 || secondLookahead == 62)
            {
                secondAlternative = 1;
            }
            if (secondAlternative == 1)
            {
                giuw(Descriptor182);
                secondSeparator = ParseSwitchChoice();
                ParseState.eazv--;
                separators.Add(secondSeparator.GetKey());
            }
            giuw(foxx);
            third = ParseValue();
            ParseState.eazv--;
            values.Add(third.GetKey());
            node.SetKey(root);
            new Evaluator5(fomh, StringDecoder2.GetString(1580397733), node != null ? node.GetKey() : null);
            // Three value keys are attached in source order, so the root's children always number
            // three on success.
            root = fomh.__nef1150d59ecea0ae25ab4adc();
            while (values.HasNext())
            {
                fomh.Assign(root, values.Next());
            }
            values.Reset();
            node.SetKey(root);
            node.SetKey(root);
            node.SetOwner(Inner.__nac31369518414f91501dcc1c(-1));
            node.SetKey(fomh.Resolve(root));
            fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
        }
        catch (ScriptException2 ex)
        {
            __n818ded93a1d9589ccb44e978(ex);
            __n1633cf00fcca09e111911360(Inner, ex);
            node.SetKey(fomh.Transform(Inner, (Token2)node.GetState(), Inner.__nac31369518414f91501dcc1c(-1), ex));
        }
        return node;
    }

    /// <summary>
    /// Reads one block, then further blocks while fomu.Parse returns 1, each optionally preceded by
    /// a separator. The root holds one key per block, in source order.
    /// </summary>
    private ObjectSlot15 ParseOptionList()
    {
        ObjectSlot15 node = new ObjectSlot15();
        node.SetState(Inner.__nac31369518414f91501dcc1c(1));
        object root = null;
        Evaluator5 blocks;
        BlockNode first = null;
        AttributeNode separator = null;
        BlockNode next = null;
        blocks = new Evaluator5(fomh, StringDecoder2.GetString(1580396582));
        int alternative, lookahead;
        Evaluator5 separators = new Evaluator5(fomh, StringDecoder2.GetString(1580397726));
        try
        {
            giuw(foxy);
            first = ParseBlock();
            ParseState.eazv--;
            blocks.Add(first.GetKey());
            while (true)
            {
                // fomu is consulted before each further block. Without the InitializeRules
                // assignment of fomu, this call cannot run.
                if (fomu.Parse(Inner) != 1)
                {
                    break;
                }
                alternative = 2;
                lookahead = Inner.__ne0ac0facaf7ba6b9eff0ec27(1);
                if (lookahead == 6 || lookahead == 62)
                {
                    alternative = 1;
                }
                if (alternative == 1)
                {
                    giuw(Descriptor185);
                    separator = ParseSwitchChoice();
                    ParseState.eazv--;
                    separators.Add(separator.GetKey());
                }
                giuw(Descriptor186);
                next = ParseBlock();
                ParseState.eazv--;
                blocks.Add(next.GetKey());
            }
            node.SetKey(root);
            new Evaluator5(fomh, StringDecoder2.GetString(1580397733), node != null ? node.GetKey() : null);
            root = fomh.__nef1150d59ecea0ae25ab4adc();
            while (blocks.HasNext())
            {
                fomh.Assign(root, blocks.Next());
            }
            blocks.Reset();
            node.SetKey(root);
            node.SetKey(root);
            node.SetOwner(Inner.__nac31369518414f91501dcc1c(-1));
            node.SetKey(fomh.Resolve(root));
            fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
        }
        catch (ScriptException2 ex)
        {
            __n818ded93a1d9589ccb44e978(ex);
            __n1633cf00fcca09e111911360(Inner, ex);
            node.SetKey(fomh.Transform(Inner, (Token2)node.GetState(), Inner.__nac31369518414f91501dcc1c(-1), ex));
        }
        return node;
    }

    /// <summary>
    /// A block is three operands, a required separator, two tagged items and a tail value, with
    /// optional separators at four of the gaps. Its root gets exactly six children: three operands,
    /// two tags and one value, in that order.
    /// </summary>
    private BlockNode ParseBlock()
    {
        BlockNode node = new BlockNode();
        node.SetState(Inner.__nac31369518414f91501dcc1c(1));
        object root = null;
        Evaluator5 operands, separators, tags;
        OperandNode firstOperand = null;
        AttributeNode firstSeparator = null;
        OperandNode secondOperand = null;
        AttributeNode secondSeparator = null;
        OperandNode thirdOperand = null;
        AttributeNode thirdSeparator = null;
        ObjectSlot27 firstTag = null;
        AttributeNode fourthSeparator = null;
        ObjectSlot27 secondTag = null;
        AttributeNode fifthSeparator = null;
        ObjectSlot28 tailValue = null;
        operands = new Evaluator5(fomh, StringDecoder2.GetString(1580397708));
        separators = new Evaluator5(fomh, StringDecoder2.GetString(1580397726));
        tags = new Evaluator5(fomh, StringDecoder2.GetString(1580396739));
        Evaluator5 values = new Evaluator5(fomh, StringDecoder2.GetString(1580396573));
        try
        {
            giuw(BlockOpenTag);
            firstOperand = ParseOperand();
            ParseState.eazv--;
            operands.Add(firstOperand.GetKey());
            int firstAlternative = 2;
            int firstLookahead = Inner.__ne0ac0facaf7ba6b9eff0ec27(1);
            if (firstLookahead == 6 || firstLookahead == 62)
            {
                firstAlternative = 1;
            }
            if (firstAlternative == 1)
            {
                giuw(foyc);
                firstSeparator = ParseSwitchChoice();
                ParseState.eazv--;
                separators.Add(firstSeparator.GetKey());
            }
            giuw(foyd);
            secondOperand = ParseOperand();
            ParseState.eazv--;
            operands.Add(secondOperand.GetKey());
            int secondAlternative = 2;
            int secondLookahead = Inner.__ne0ac0facaf7ba6b9eff0ec27(1);
            if (secondLookahead == 6 || secondLookahead == 62)
            {
                secondAlternative = 1;
            }
            if (secondAlternative == 1)
            {
                giuw(foye);
                secondSeparator = ParseSwitchChoice();
                ParseState.eazv--;
                separators.Add(secondSeparator.GetKey());
            }
            giuw(BlockThirdTag);
            thirdOperand = ParseOperand();
            ParseState.eazv--;
            operands.Add(thirdOperand.GetKey());
            // This separator has no lookahead guard, so it is required between the third operand
            // and the first tag.
            giuw(BlockFourthSeparatorTag);
            thirdSeparator = ParseSwitchChoice();
            ParseState.eazv--;
            separators.Add(thirdSeparator.GetKey());
            // Tagged items go to their own tags buffer, so they can be attached after all three
            // operands regardless of where separators fell.
            giuw(BlockTagOpen);
            firstTag = ParseTagged();
            ParseState.eazv--;
            tags.Add(firstTag.GetKey());
            int thirdAlternative = 2;
            int thirdLookahead = Inner.__ne0ac0facaf7ba6b9eff0ec27(1);
            if (thirdLookahead == 6 || thirdLookahead == 62)
            {
                thirdAlternative = 1;
            }
            if (thirdAlternative == 1)
            {
                giuw(BlockTagSeparatorTag);
                fourthSeparator = ParseSwitchChoice();
                ParseState.eazv--;
                separators.Add(fourthSeparator.GetKey());
            }
            giuw(BlockTagClose);
            secondTag = ParseTagged();
            ParseState.eazv--;
            tags.Add(secondTag.GetKey());
            int fourthAlternative = 2;
            int fourthLookahead = Inner.__ne0ac0facaf7ba6b9eff0ec27(1);
            if (fourthLookahead == 6 || fourthLookahead == 62)
            {
                fourthAlternative = 1;
            }
            if (fourthAlternative == 1)
            {
                giuw(BlockTailSeparatorTag);
                fifthSeparator = ParseSwitchChoice();
                ParseState.eazv--;
                separators.Add(fifthSeparator.GetKey());
            }
            giuw(foyl);
            tailValue = ParseValue();
            ParseState.eazv--;
            values.Add(tailValue.GetKey());
            node.SetKey(root);
            new Evaluator5(fomh, StringDecoder2.GetString(1580397733), node != null ? node.GetKey() : null);
            // The buffers are drained with fixed Next calls instead of HasNext loops, so each
            // buffer must hold exactly the counts its calls expect: three operands, two tags and
            // one value.
            root = fomh.__nef1150d59ecea0ae25ab4adc();
            fomh.Assign(root, operands.Next());
            fomh.Assign(root, operands.Next());
            fomh.Assign(root, operands.Next());
            fomh.Assign(root, tags.Next());
            fomh.Assign(root, tags.Next());
            fomh.Assign(root, values.Next());
            node.SetKey(root);
            node.SetKey(root);
            node.SetOwner(Inner.__nac31369518414f91501dcc1c(-1));
            node.SetKey(fomh.Resolve(root));
            fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
        }
        catch (ScriptException2 ex)
        {
            __n818ded93a1d9589ccb44e978(ex);
            __n1633cf00fcca09e111911360(Inner, ex);
            node.SetKey(fomh.Transform(Inner, (Token2)node.GetState(), Inner.__nac31369518414f91501dcc1c(-1), ex));
        }
        return node;
    }

    /// <summary>
    /// Reads one tagged item. A type-36 or type-37 token is taken directly. A type-17 or type-24
    /// token is handled by reading the leading character of a token's text, mapping '1' to a
    /// type-37 value and '0' to a type-36 value, and trimming that character off.
    /// </summary>
    private ObjectSlot27 ParseTagged()
    {
        object root;
        ObjectSlot27 node = new ObjectSlot27();
        node.SetState(Inner.__nac31369518414f91501dcc1c(1));
        root = null;
        int lookahead, alternative;
        SourceSpan span;
        Token2 firstToken = null;
        Token2 secondToken = null;
        Token2 digitToken = null;
        object firstValue = null;
        object secondValue = null;
        try
        {
            // A single token of lookahead chooses the branch: 17 or 24 gives alternative 3, 36
            // gives 1, and 37 gives 2. Any other type throws LocatedError right away, before any
            // token is consumed.
            lookahead = Inner.__ne0ac0facaf7ba6b9eff0ec27(1);
            switch (lookahead)
            {
                case 17:
                case 24:
                    alternative = 3;
                    break;
                case 36:
                    alternative = 1;
                    break;
                case 37:
                    alternative = 2;
                    break;
                default:
                    throw new LocatedError(string.Empty, 76, 0, (IRowCounter)Inner);
            }
            switch (alternative)
            {
                // Alternatives 1 and 2 each take one token of the expected type through
                // __n26480125a8969983427dba08 and attach that token's fomh value as the only child
                // of root.
                case 1:
                    root = fomh.__nef1150d59ecea0ae25ab4adc();
                    firstToken = (Token2)__n26480125a8969983427dba08(Inner, 36, foym);
                    firstValue = fomh.GetValue(firstToken);
                    fomh.Assign(root, firstValue);
                    break;
                case 2:
                    root = fomh.__nef1150d59ecea0ae25ab4adc();
                    secondToken = (Token2)__n26480125a8969983427dba08(Inner, 37, foyn);
                    secondValue = fomh.GetValue(secondToken);
                    fomh.Assign(root, secondValue);
                    break;
                // Alternative 3 keeps the leading token, checks its type again, calls Inner.Reset
                // and clears ParseState.eazw before looking at the token text.
                case 3:
                    root = fomh.__nef1150d59ecea0ae25ab4adc();
                    digitToken = Inner.__nac31369518414f91501dcc1c(1);
                    if (Inner.__ne0ac0facaf7ba6b9eff0ec27(1) == 17 || Inner.__ne0ac0facaf7ba6b9eff0ec27(1) == 24)
                    {
                        Inner.Reset();
                        fomh.Assign(root, fomh.GetValue(digitToken));
                        ParseState.eazw = false;
                    }
                    else
                    {
                        throw new DiagnosticRecord((GrammarRule)null, (IRowCounter)Inner);
                    }
                    // The leading character of the text of the token at
                    // Inner.__nac31369518414f91501dcc1c(-1) picks the value. For text "10" the
                    // first character is '1', so the value named for type 37 is attached. A first
                    // character other than '1' or '0' throws DiagnosticRecord.
                    root = fomh.__nef1150d59ecea0ae25ab4adc();
                    span = (SourceSpan)(object)Inner.__nac31369518414f91501dcc1c(-1);
                    // GetText()[0] needs text of at least one character. An empty text throws
                    // IndexOutOfRangeException here before any check runs.
                    char digit = span.GetText()[0];
                    if (digit == '1')
                    {
                        object oneValue = fomh.GetValueByName(37, StringDecoder2.GetString(1580726572));
                        fomh.Assign(root, oneValue);
                    }
                    else if (digit == '0')
                    {
                        object zeroValue = fomh.GetValueByName(36, StringDecoder2.GetString(1580706923));
                        fomh.Assign(root, zeroValue);
                    }
                    else
                    {
                        throw new DiagnosticRecord((GrammarRule)null, (IRowCounter)Inner);
                    }
                    // When the text is longer than one character, only its first character is
                    // consumed. Text "10" becomes "0", and Inner.Decrement is called with
                    // GetTotal() - 1. Text "1" is left as it is.
                    if (span.GetText().Length != 1)
                    {
                        span.SetText(span.GetText().Substring(1));
                        Inner.Decrement(Inner.GetTotal() - 1);
                    }
                    break;
            }
            // All three alternatives end here. The owner and resolved key are set the same way as
            // in the other rules, so callers can treat a tagged item like any other child.
            node.SetOwner(Inner.__nac31369518414f91501dcc1c(-1));
            node.SetKey(fomh.Resolve(root));
            fomh.Replace(node.GetKey(), (Token2)node.GetState(), (Token2)node.GetOwner());
        }
        catch (ScriptException2 ex)
        {
            __n818ded93a1d9589ccb44e978(ex);
            __n1633cf00fcca09e111911360(Inner, ex);
            node.SetKey(fomh.Transform(Inner, (Token2)node.GetState(), Inner.__nac31369518414f91501dcc1c(-1), ex));
        }
        return node;
    }

    /// <summary>
    /// Creates the thirteen rule and decision objects, each given this parser. fomr, foms, fomt and
    /// fomu are the loop deciders for ParseList, ParseNameList, ParseKeyedList and ParseOptionList,
    /// so this method has to run before any of those rules.
    /// </summary>
    private void InitializeRules()
    {
        fomi = new CodeProfile10(this);
        ChunkDecoder = new CodeProfile14(this);
        fomk = new ClauseTester(this);
        foml = new ArgumentRule(this);
        fomm = new BlockRule(this);
        fomn = new CodeProfile32(this);
        fomo = new ChoiceSelector(this);
        fomp = new CodeProfile44(this);
        fomq = new ClauseRule(this);
        fomr = new CodeProfile61(this);
        foms = new CodeProfile63(this);
        fomt = new CodeProfile65(this);
        fomu = new CodeProfile71(this);
    }

    /// <summary>
    /// An ItemPair that keeps one object in a private field. SetKey stores the object and GetKey
    /// returns it unchanged, with no checks, so null is stored and returned as is.
    /// </summary>
    private sealed class ElementHolder : ItemPair
    {
        private object storedValue;

        [System.Runtime.CompilerServices.SpecialName]
        internal override object GetKey()
        {
            return storedValue;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal override void SetKey(object value)
        {
            storedValue = value;
        }
    }

    /// <summary>
    /// An ItemPair holding a single object. GetKey returns exactly what the last SetKey call
    /// stored, and null before any call.
    /// </summary>
    private sealed class AliasNode : ItemPair
    {
        private object storedValue;

        [System.Runtime.CompilerServices.SpecialName]
        internal override object GetKey()
        {
            return storedValue;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal override void SetKey(object value)
        {
            storedValue = value;
        }
    }

    /// <summary>
    /// An ItemPair holding a single object. SetKey replaces the stored object each time, and GetKey
    /// returns the current object.
    /// </summary>
    private sealed class KeyHolder : ItemPair
    {
        private object storedValue;

        [System.Runtime.CompilerServices.SpecialName]
        internal override object GetKey()
        {
            return storedValue;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal override void SetKey(object value)
        {
            storedValue = value;
        }
    }

    /// <summary>
    /// An ItemPair that stores one object. It has the same get and set behaviour as the other
    /// nested holders in this class.
    /// </summary>
    private sealed class BatchResult : ItemPair
    {
        private object storedValue;

        [System.Runtime.CompilerServices.SpecialName]
        internal override object GetKey()
        {
            return storedValue;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal override void SetKey(object value)
        {
            storedValue = value;
        }
    }

    /// <summary>
    /// An ItemPair holding one object in storedValue. GetKey and SetKey read and write that field
    /// directly, with no validation.
    /// </summary>
    private sealed class SourceItemNode : ItemPair
    {
        private object storedValue;

        [System.Runtime.CompilerServices.SpecialName]
        internal override object GetKey()
        {
            return storedValue;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal override void SetKey(object value)
        {
            storedValue = value;
        }
    }

    /// <summary>
    /// An ItemPair wrapping a single object. The last value given to SetKey is what GetKey returns,
    /// and null if SetKey was never called.
    /// </summary>
    private sealed class ArgumentListNode : ItemPair
    {
        private object storedValue;

        [System.Runtime.CompilerServices.SpecialName]
        internal override object GetKey()
        {
            return storedValue;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal override void SetKey(object value)
        {
            storedValue = value;
        }
    }
}
