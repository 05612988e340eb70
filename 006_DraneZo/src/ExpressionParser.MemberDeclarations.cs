/*
 * Parses member-level constructs from the token stream held in innerNode: value declarations,
 * brace-delimited property bodies and their member entries, accessor keywords, names, dotted type
 * suffixes, bracketed argument lists and object initializers. Each method builds a subtree through
 * gwan and returns a typed result object. Each one follows the same steps: record the item at
 * innerNode offset 1, choose an alternative from lookahead token types (throwing DescribedItem2
 * when none fits), match tokens or call nested rules, then record offset -1, unwrap the root and
 * pass both markers to SetAttribute. A ResolutionException raised inside is caught, passed to two
 * handler methods and turned into an error node, so for that exception type the caller still
 * receives a result object. ParsePropertyBody drives ParseMemberEntry, which calls
 * ParseAccessorKind and ParseIdentifierName, while ParseTypeSuffix and ParseMemberAccess call each
 * other to handle dotted chains.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ExpressionParser : NodeBinding
{
    /// <summary>
    /// Parses one value. When the next token type can start an expression, it delegates to
    /// ParseOperandList and keeps that expression's target. When the next type is 28 or 126 it
    /// matches nothing and sets identifierTarget to a NamedItem4 or to null. For example, lookahead
    /// 126 selects alternative 3, leaves the 126 unconsumed and returns a null identifierTarget.
    /// Any other lookahead type throws DescribedItem2.
    /// </summary>
    ExpressionParser.ArgumentResult ParseValueDeclaration()
    {
        // num holds the lookahead token type and num2 the chosen alternative (1 expression, 2 for
        // type 28, 3 for type 126).
        int num, num2;
        ExpressionParser.ArgumentResult result = new ExpressionParser.ArgumentResult();
        // This is captured before anything is matched, so it marks where the span starts; the
        // catch block reuses it as the start of the error node.
        result.SetPrimaryValue(this.innerNode.__nac31369518414f91501dcc1c(1));
        global::INode root = null;
        ExpressionParser.ExpressionResult expression = null;
        try
        {
            // root starts with no children; each matched token or nested result is appended to it,
            // and UnwrapNode turns it into the final format at the end.
            root = this.gwan.__nef1150d59ecea0ae25ab4adc();
            num2 = 3;
            num = this.innerNode.__ne0ac0facaf7ba6b9eff0ec27(1);
            // This case list is the set of types on which ParseOperandList is entered. The
            // identical set guards the list items in ParseTypeArgumentList and
            // ParseObjectInitializer, so changing one without the others makes these rules
            // disagree on what may start an expression.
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
                // Type 28 leads to alternative 2 and type 126 (below) to alternative 3.
                case 28:
                    this.innerNode.__ne0ac0facaf7ba6b9eff0ec27(2);
                    if (this.innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 28)
                    {
                        num2 = 2;
                    }
                    else if (this.innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 126)
                    {
                        num2 = 3;
                    }
                    else
                    {
                        throw new DescribedItem2(string.Empty, 9, 2, (ICounterState)this.innerNode);
                    }
                    break;
                case 126:
                    this.innerNode.__ne0ac0facaf7ba6b9eff0ec27(2);
                    if (this.innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 28)
                    {
                        num2 = 2;
                    }
                    else if (this.innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 126)
                    {
                        num2 = 3;
                    }
                    else
                    {
                        throw new DescribedItem2(string.Empty, 9, 3, (ICounterState)this.innerNode);
                    }
                    break;
                default:
                    // A lookahead type not listed above, such as 125, has no alternative here and
                    // raises DescribedItem2 carrying 9 and the stream state.
                    throw new DescribedItem2(string.Empty, 9, 0, (ICounterState)this.innerNode);
            }
            switch (num2)
            {
                case 1:
                    {
                        // Every nested rule call in this file is wrapped the same way: apgn with a
                        // rule constant before the call and a decrement of apgh.ghtp right after
                        // it returns. Adding a call without both halves leaves that counter
                        // unbalanced for every later rule.
                        this.apgn(TokenKind036);
                        expression = this.ParseOperandList();
                        this.apgh.ghtp--;
                        this.gwan.AppendChild(root, expression.GetFormat());
                        // The value's identifier target is the target of the parsed expression
                        // itself.
                        result.identifierTarget = expression.target;
                        break;
                    }
                case 2:
                    {
                        // This re-checks type 28 before committing; on a mismatch it throws
                        // KeyValueNode with two decoded strings instead of DescribedItem2.
                        if (this.innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) != 28)
                        {
                            throw new KeyValueNode((ICounterState)this.innerNode, StringDecoder2.GetString(1580835220), StringDecoder2.GetString(1580835236));
                        }
                        // No token is consumed in this alternative, so the 28 remains the next
                        // token and root stays without children.
                        result.identifierTarget = new NamedItem4(StringDecoder2.GetString(1580452586));
                        break;
                    }
                case 3:
                    {
                        if (this.innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) != 126)
                        {
                            throw new KeyValueNode((ICounterState)this.innerNode, StringDecoder2.GetString(1580835220), StringDecoder2.GetString(1580834891));
                        }
                        // Type 126 yields no target; callers reading identifierTarget must allow
                        // null.
                        result.identifierTarget = null;
                        break;
                    }
            }
            // The item at offset -1 is read after all matching. Together with the primary value it
            // brackets the consumed span, and both are handed to SetAttribute on the unwrapped
            // tree.
            result.SetSecondaryValue(this.innerNode.__nac31369518414f91501dcc1c(-1));
            result.SetFormat(this.gwan.UnwrapNode(root));
            this.gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException ex)
        {
            // After the two handler calls, the error node spanning from the primary marker to
            // offset -1 replaces the format. identifierTarget keeps whatever was set before the
            // failure.
            this.__n818ded93a1d9589ccb44e978(ex);
            this.__n1633cf00fcca09e111911360(this.innerNode, ex);
            result.SetFormat(this.gwan.CreateNodeFromParts(this.innerNode, (IRankedItem)result.GetPrimaryValue(), this.innerNode.__nac31369518414f91501dcc1c(-1), ex));
        }
        return result;
    }
    /// <summary>
    /// Parses a block opened by type 85 and closed by type 125 that holds zero or more member
    /// entries separated by type 28. Each entry's widthSource goes to
    /// result.sourceUrl.HandleRequest in source order. For example, 85 69 27 … 28 36 27 … 125 gives
    /// two entries, and 85 125 leaves the PropertyMap empty.
    /// </summary>
    ExpressionParser.CallResult ParsePropertyBody()
    {
        ExpressionParser.CallResult result = new ExpressionParser.CallResult();
        result.SetPrimaryValue(this.innerNode.__nac31369518414f91501dcc1c(1));
        global::INode root = null;
        ExpressionParser.MemberResult member = null;
        ExpressionParser.MemberResult nextMember = null;
        IRankedItem openToken = null;
        IRankedItem separatorToken = null;
        IRankedItem closeToken = null;
        global::INode openNode = null;
        global::INode separatorNode = null;
        global::INode closeNode = null;
        // The map is created before the try, so a failed parse still returns a non-null sourceUrl
        // holding the entries handled before the failure.
        result.sourceUrl = new PropertyMap();
        try
        {
            root = this.gwan.__nef1150d59ecea0ae25ab4adc();
            // The opening type 85 must match here. The matched object is turned into a node and
            // appended, so the tree keeps the opening token alongside the entries.
            openToken = (IRankedItem)this.__n26480125a8969983427dba08(this.innerNode, 85, AccessorStartToken);
            openNode = this.gwan.CreateNodeFromToken(openToken);
            this.gwan.AppendChild(root, openNode);
            int num = 2;
            int num2 = this.innerNode.__ne0ac0facaf7ba6b9eff0ec27(1);
            // {36, 68, 69, 112, 145} is exactly the set of first tokens ParseMemberEntry accepts.
            // Any other type skips the entries and goes straight to the closing match.
            if (num2 == 36 || (num2 >= 68 && num2 <= 69) || num2 == 112 || num2 == 145)
            {
                num = 1;
            }
            if (num == 1)
            {
                this.apgn(NameRule);
                member = this.ParseMemberEntry();
                this.apgh.ghtp--;
                this.gwan.AppendChild(root, member.GetFormat());
                result.sourceUrl.HandleRequest(member.widthSource);
                // The loop runs once per type 28 seen before an entry. A 28 followed directly by
                // 125 sends ParseMemberEntry into its default branch, which throws DescribedItem2.
                while (true)
                {
                    int num4 = 2;
                    if (this.innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 28)
                    {
                        num4 = 1;
                    }
                    if (num4 != 1)
                    {
                        break;
                    }
                    separatorToken = (IRankedItem)this.__n26480125a8969983427dba08(this.innerNode, 28, SeparatorToken);
                    separatorNode = this.gwan.CreateNodeFromToken(separatorToken);
                    this.gwan.AppendChild(root, separatorNode);
                    this.apgn(ItemRule);
                    nextMember = this.ParseMemberEntry();
                    this.apgh.ghtp--;
                    this.gwan.AppendChild(root, nextMember.GetFormat());
                    result.sourceUrl.HandleRequest(nextMember.widthSource);
                }
            }
            // The closing 125 is required even when there are no entries.
            closeToken = (IRankedItem)this.__n26480125a8969983427dba08(this.innerNode, 125, BlockEndToken);
            closeNode = this.gwan.CreateNodeFromToken(closeToken);
            this.gwan.AppendChild(root, closeNode);
            result.SetSecondaryValue(this.innerNode.__nac31369518414f91501dcc1c(-1));
            result.SetFormat(this.gwan.UnwrapNode(root));
            this.gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException ex)
        {
            // Entries already handed to HandleRequest before the failure stay in sourceUrl.
            this.__n818ded93a1d9589ccb44e978(ex);
            this.__n1633cf00fcca09e111911360(this.innerNode, ex);
            result.SetFormat(this.gwan.CreateNodeFromParts(this.innerNode, (IRankedItem)result.GetPrimaryValue(), this.innerNode.__nac31369518414f91501dcc1c(-1), ex));
        }
        return result;
    }
    /// <summary>
    /// Parses one entry in one of two forms. The accessor form is an accessor keyword, a name, an
    /// optional parameter list and a block. The field form is a name, type 27 and an expression.
    /// The choice needs two tokens of lookahead only when the first is 69: 69 69 … or 69 145 …
    /// gives the accessor form, while 69 27 … gives the field form.
    /// </summary>
    ExpressionParser.MemberResult ParseMemberEntry()
    {
        ExpressionParser.MemberResult result = new ExpressionParser.MemberResult();
        result.SetPrimaryValue(this.innerNode.__nac31369518414f91501dcc1c(1));
        global::INode root = null;
        ExpressionParser.AccessorResult accessor = null;
        ExpressionParser.NameResult name = null;
        ExpressionParser.ArgumentListResult parameters = null;
        ExpressionParser.BlockNode block = null;
        ExpressionParser.NameResult fieldName = null;
        ExpressionParser.ExpressionResult expression = null;
        IRankedItem colonToken = null;
        global::INode colonNode = null;
        // widthSource is created before the try, so it exists even on failure. holder is a
        // separate object that only the accessor form fills.
        result.widthSource = new Node11();
        SerializableHolder holder = new SerializableHolder();
        try
        {
            int num2 = 2;
            int num3 = this.innerNode.__ne0ac0facaf7ba6b9eff0ec27(1);
            // Type 69 can be both the accessor keyword and a plain name, so offset 2 decides. A
            // name-start type there means accessor form, type 27 means field form, and anything
            // else throws with 13 and 1.
            if (num3 == 69)
            {
                int num = this.innerNode.__ne0ac0facaf7ba6b9eff0ec27(2);
                if (num == 36 || (num >= 68 && num <= 69) || num == 112 || num == 145)
                {
                    num2 = 1;
                }
                else if (num == 27)
                {
                    num2 = 2;
                }
                else
                {
                    throw new DescribedItem2(string.Empty, 13, 1, (ICounterState)this.innerNode);
                }
            }
            else
            {
                // A first token other than 69 can only begin a name, so only the field form is
                // possible. These four types match ParseIdentifierName's number and string cases.
                switch (num3)
                {
                    case 36:
                    case 68:
                    case 112:
                    case 145:
                        num2 = 2;
                        break;
                    default:
                        throw new DescribedItem2(string.Empty, 13, 0, (ICounterState)this.innerNode);
                }
            }
            switch (num2)
            {
                case 1:
                    {
                        root = this.gwan.__nef1150d59ecea0ae25ab4adc();
                        this.apgn(AccessorRule);
                        accessor = this.ParseAccessorKind();
                        this.apgh.ghtp--;
                        this.gwan.AppendChild(root, accessor.GetFormat());
                        // The accessor kind goes into widthSource as its info. holder is passed to
                        // SetLeft here and filled afterwards through the same variable by the
                        // Title, Names and Source calls.
                        result.widthSource.SetInfo(accessor.linkSource);
                        result.widthSource.SetLeft(holder);
                        this.apgn(ModifierRule);
                        name = this.ParseIdentifierName();
                        this.apgh.ghtp--;
                        this.gwan.AppendChild(root, name.GetFormat());
                        // The parsed name text is used twice: as the holder's title and as the
                        // entry's label.
                        holder.Title(name.text);
                        result.widthSource.SetLabel(name.text);
                        int num5 = 2;
                        // Type 91 introduces an optional parameter list. Without it,
                        // holder.Names() receives nothing.
                        if (this.innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 91)
                        {
                            num5 = 1;
                        }
                        if (num5 == 1)
                        {
                            this.apgn(ArgumentListRule);
                            parameters = this.ParseParameterList();
                            this.apgh.ghtp--;
                            this.gwan.AppendChild(root, parameters.GetFormat());
                            int num6 = 0;
                            // Each parameter in pathSource is converted with ToString and appended
                            // in order. A Count of 0 adds nothing.
                            while (num6 < parameters.pathSource.Count)
                            {
                                holder.Names().Add(parameters.pathSource[num6].ToString());
                                num6++;
                            }
                        }
                        this.apgn(ReturnRule);
                        // The accessor form always requires a block; its blockScope is stored on
                        // holder through Source.
                        block = this.ParseBlock3();
                        this.apgh.ghtp--;
                        this.gwan.AppendChild(root, block.GetFormat());
                        holder.Source(block.blockScope);
                        break;
                    }
                case 2:
                    {
                        root = this.gwan.__nef1150d59ecea0ae25ab4adc();
                        this.apgn(ParameterNameRule);
                        fieldName = this.ParseIdentifierName();
                        this.apgh.ghtp--;
                        this.gwan.AppendChild(root, fieldName.GetFormat());
                        result.widthSource.SetLabel(fieldName.text);
                        // Type 27 is required between the field name and its value.
                        colonToken = (IRankedItem)this.__n26480125a8969983427dba08(this.innerNode, 27, ColonToken);
                        colonNode = this.gwan.CreateNodeFromToken(colonToken);
                        this.gwan.AppendChild(root, colonNode);
                        this.apgn(DefaultValueRule);
                        expression = this.ParseOperandList();
                        this.apgh.ghtp--;
                        this.gwan.AppendChild(root, expression.GetFormat());
                        // In this form, the slot filled by SetLeft gets the expression's target,
                        // whereas the accessor form puts holder there. The same slot therefore
                        // holds different kinds depending on the form.
                        result.widthSource.SetLeft(expression.target);
                        break;
                    }
            }
            result.SetSecondaryValue(this.innerNode.__nac31369518414f91501dcc1c(-1));
            result.SetFormat(this.gwan.UnwrapNode(root));
            this.gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException ex)
        {
            // widthSource keeps any label or info set before the failure point.
            this.__n818ded93a1d9589ccb44e978(ex);
            this.__n1633cf00fcca09e111911360(this.innerNode, ex);
            result.SetFormat(this.gwan.CreateNodeFromParts(this.innerNode, (IRankedItem)result.GetPrimaryValue(), this.innerNode.__nac31369518414f91501dcc1c(-1), ex));
        }
        return result;
    }
    /// <summary>
    /// Matches a type 69 token and requires its label to equal one of two decoded strings. The
    /// first string maps to AccessorKind.Get and the second to AccessorKind.Set. Any other label
    /// throws KeyValueNode after the token has already been consumed and its node appended.
    /// </summary>
    ExpressionParser.AccessorResult ParseAccessorKind()
    {
        ExpressionParser.AccessorResult result = new ExpressionParser.AccessorResult();
        result.SetPrimaryValue(this.innerNode.__nac31369518414f91501dcc1c(1));
        global::INode root = null;
        IRankedItem token = null;
        global::INode tokenNode = null;
        try
        {
            root = this.gwan.__nef1150d59ecea0ae25ab4adc();
            token = (IRankedItem)this.__n26480125a8969983427dba08(this.innerNode, 69, AccessorKeywordToken);
            tokenNode = this.gwan.CreateNodeFromToken(token);
            this.gwan.AppendChild(root, tokenNode);
            // C# string == compares by value, ordinal and case-sensitive, so a label differing
            // only in case does not pass.
            bool flag = token.GetLabel() == StringDecoder2.GetString(1580572031) || token.GetLabel() == StringDecoder2.GetString(1580438273);
            if (!flag)
            {
                throw new KeyValueNode((ICounterState)this.innerNode, StringDecoder2.GetString(1580834921), StringDecoder2.GetString(1580834942));
            }
            // flag guarantees that at least one of the two checks below assigns linkSource.
            if (token.GetLabel() == StringDecoder2.GetString(1580572031))
            {
                result.linkSource = AccessorKind.Get;
            }
            if (token.GetLabel() == StringDecoder2.GetString(1580438273))
            {
                result.linkSource = AccessorKind.Set;
            }
            result.SetSecondaryValue(this.innerNode.__nac31369518414f91501dcc1c(-1));
            result.SetFormat(this.gwan.UnwrapNode(root));
            this.gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException ex)
        {
            // If the failure happens before the label checks, linkSource is never assigned by this
            // method.
            this.__n818ded93a1d9589ccb44e978(ex);
            this.__n1633cf00fcca09e111911360(this.innerNode, ex);
            result.SetFormat(this.gwan.CreateNodeFromParts(this.innerNode, (IRankedItem)result.GetPrimaryValue(), this.innerNode.__nac31369518414f91501dcc1c(-1), ex));
        }
        return result;
    }
    /// <summary>
    /// Produces the text of a name from three kinds of token. Type 69 uses its raw label, type 145
    /// passes its label through UnescapeLiteral, and types 36, 68 and 112 go through ParseNumber
    /// and take weightValue.ToString(). Both member-entry forms use this text as their label.
    /// </summary>
    ExpressionParser.NameResult ParseIdentifierName()
    {
        ExpressionParser.NameResult result = new ExpressionParser.NameResult();
        result.SetPrimaryValue(this.innerNode.__nac31369518414f91501dcc1c(1));
        global::INode root = null;
        IRankedItem identifierToken = null;
        IRankedItem stringToken = null;
        ExpressionParser.InitializerNode number = null;
        global::INode identifierNode = null;
        global::INode stringNode = null;
        try
        {
            // The initial 3 is always replaced by the switch, and every remaining path throws
            // DescribedItem2 with 14 and 0.
            int num2 = 3;
            int num3 = this.innerNode.__ne0ac0facaf7ba6b9eff0ec27(1);
            switch (num3)
            {
                case 69:
                    num2 = 1;
                    break;
                case 145:
                    num2 = 2;
                    break;
                case 36:
                case 68:
                case 112:
                    num2 = 3;
                    break;
                default:
                    throw new DescribedItem2(string.Empty, 14, 0, (ICounterState)this.innerNode);
            }
            switch (num2)
            {
                case 1:
                    {
                        root = this.gwan.__nef1150d59ecea0ae25ab4adc();
                        identifierToken = (IRankedItem)this.__n26480125a8969983427dba08(this.innerNode, 69, IdentifierToken);
                        identifierNode = this.gwan.CreateNodeFromToken(identifierToken);
                        this.gwan.AppendChild(root, identifierNode);
                        result.text = identifierToken.GetLabel();
                        break;
                    }
                case 2:
                    {
                        root = this.gwan.__nef1150d59ecea0ae25ab4adc();
                        stringToken = (IRankedItem)this.__n26480125a8969983427dba08(this.innerNode, 145, StringLiteralToken);
                        stringNode = this.gwan.CreateNodeFromToken(stringToken);
                        this.gwan.AppendChild(root, stringNode);
                        // The string literal's label is passed through UnescapeLiteral rather than
                        // stored as the raw token spelling.
                        result.text = this.UnescapeLiteral(stringToken.GetLabel());
                        break;
                    }
                case 3:
                    {
                        root = this.gwan.__nef1150d59ecea0ae25ab4adc();
                        this.apgn(QualifiedNameRule);
                        number = this.ParseNumber();
                        this.apgh.ghtp--;
                        this.gwan.AppendChild(root, number.GetFormat());
                        // The text comes from the parsed weightValue converted with ToString, not
                        // from the token's label, so it reflects that value's string form.
                        result.text = number.weightValue.ToString();
                        break;
                    }
            }
            result.SetSecondaryValue(this.innerNode.__nac31369518414f91501dcc1c(-1));
            result.SetFormat(this.gwan.UnwrapNode(root));
            this.gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException ex)
        {
            this.__n818ded93a1d9589ccb44e978(ex);
            this.__n1633cf00fcca09e111911360(this.innerNode, ex);
            result.SetFormat(this.gwan.CreateNodeFromParts(this.innerNode, (IRankedItem)result.GetPrimaryValue(), this.innerNode.__nac31369518414f91501dcc1c(-1), ex));
        }
        return result;
    }
    /// <summary>
    /// Chooses one of three sub-rules by lookahead: ParsePrimary for the thirteen listed types,
    /// ParseVariableDeclaration for 62 and ParseMemberAccess for 105. The chosen sub-result's value
    /// is copied into result.Alternate. Because ParseMemberAccess calls back into this method, a
    /// run of 105 tokens nests one level per 105.
    /// </summary>
    ExpressionParser.OperatorResult ParseTypeSuffix()
    {
        ExpressionParser.OperatorResult result = new ExpressionParser.OperatorResult();
        result.SetPrimaryValue(this.innerNode.__nac31369518414f91501dcc1c(1));
        global::INode root = null;
        ExpressionParser.MarginSlot primary = null;
        ExpressionParser.GenericTypeResult declaration = null;
        ExpressionParser.MemberAccessResult access = null;
        try
        {
            // The initial 3 is always overwritten by the switch or the method throws.
            int num = 3;
            int num3 = this.innerNode.__ne0ac0facaf7ba6b9eff0ec27(1);
            switch (num3)
            {
                case 36:
                case 54:
                case 68:
                case 69:
                case 85:
                case 86:
                case 91:
                case 108:
                case 112:
                case 129:
                case 145:
                case 152:
                case 156:
                    num = 1;
                    break;
                case 62:
                    num = 2;
                    break;
                case 105:
                    num = 3;
                    break;
                default:
                    // Any type outside the three groups throws DescribedItem2 with 15 and 0.
                    throw new DescribedItem2(string.Empty, 15, 0, (ICounterState)this.innerNode);
            }
            switch (num)
            {
                case 1:
                    {
                        root = this.gwan.__nef1150d59ecea0ae25ab4adc();
                        this.apgn(SimpleTypeRule);
                        primary = this.ParsePrimary();
                        this.apgh.ghtp--;
                        this.gwan.AppendChild(root, primary.GetFormat());
                        result.Alternate = primary.nameSource;
                        break;
                    }
                case 2:
                    {
                        root = this.gwan.__nef1150d59ecea0ae25ab4adc();
                        this.apgn(GenericTypeRule);
                        declaration = this.ParseVariableDeclaration();
                        this.apgh.ghtp--;
                        this.gwan.AppendChild(root, declaration.GetFormat());
                        result.Alternate = declaration.labelSource;
                        break;
                    }
                case 3:
                    root = this.gwan.__nef1150d59ecea0ae25ab4adc();
                    this.apgn(MemberAccessRule2);
                    access = this.ParseMemberAccess();
                    this.apgh.ghtp--;
                    this.gwan.AppendChild(root, access.GetFormat());
                    result.Alternate = access.keySource;
                    break;
            }
            result.SetSecondaryValue(this.innerNode.__nac31369518414f91501dcc1c(-1));
            result.SetFormat(this.gwan.UnwrapNode(root));
            this.gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException ex)
        {
            this.__n818ded93a1d9589ccb44e978(ex);
            this.__n1633cf00fcca09e111911360(this.innerNode, ex);
            result.SetFormat(this.gwan.CreateNodeFromParts(this.innerNode, (IRankedItem)result.GetPrimaryValue(), this.innerNode.__nac31369518414f91501dcc1c(-1), ex));
        }
        return result;
    }
    /// <summary>
    /// Matches type 105 and then parses a suffix by calling ParseTypeSuffix again, wrapping that
    /// suffix's Alternate in a ParentNode2. Trace for 105 105 69: this method consumes the first
    /// 105, and ParseTypeSuffix sees 105 and re-enters here. That inner call consumes the second
    /// 105, and its ParseTypeSuffix sees 69 and calls ParsePrimary. The result is
    /// ParentNode2(ParentNode2(nameSource)). Each 105 adds one level of recursion.
    /// </summary>
    ExpressionParser.MemberAccessResult ParseMemberAccess()
    {
        ExpressionParser.MemberAccessResult result = new ExpressionParser.MemberAccessResult();
        result.SetPrimaryValue(this.innerNode.__nac31369518414f91501dcc1c(1));
        global::INode root = null;
        ExpressionParser.OperatorResult suffix = null;
        IRankedItem dotToken = null;
        global::INode dotNode = null;
        try
        {
            root = this.gwan.__nef1150d59ecea0ae25ab4adc();
            dotToken = (IRankedItem)this.__n26480125a8969983427dba08(this.innerNode, 105, DotToken);
            dotNode = this.gwan.CreateNodeFromToken(dotToken);
            // Unlike the other rules here, root is replaced by what gwan returns from combining
            // dotNode with the empty root. The suffix is appended to that returned node rather
            // than placed beside the dot.
            root = this.gwan.__n2ab7e272dc05015599cbdde7(dotNode, root);
            this.apgn(MemberSuffixRule);
            suffix = this.ParseTypeSuffix();
            this.apgh.ghtp--;
            this.gwan.AppendChild(root, suffix.GetFormat());
            // Each level wraps the inner Alternate exactly once, so the nesting depth equals the
            // number of 105 tokens consumed.
            result.keySource = new ParentNode2(suffix.Alternate);
            result.SetSecondaryValue(this.innerNode.__nac31369518414f91501dcc1c(-1));
            result.SetFormat(this.gwan.UnwrapNode(root));
            this.gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException ex)
        {
            this.__n818ded93a1d9589ccb44e978(ex);
            this.__n1633cf00fcca09e111911360(this.innerNode, ex);
            result.SetFormat(this.gwan.CreateNodeFromParts(this.innerNode, (IRankedItem)result.GetPrimaryValue(), this.innerNode.__nac31369518414f91501dcc1c(-1), ex));
        }
        return result;
    }
    /// <summary>
    /// Parses type 91, an optional list of ParseOperandList results separated by 28, and a closing
    /// type 131, collecting each expression's target into itemList in order. For example, 91 131
    /// gives an empty list, and 91 x 28 y 131 gives two items.
    /// </summary>
    ExpressionParser.ItemListResult ParseTypeArgumentList()
    {
        ExpressionParser.ItemListResult result = new ExpressionParser.ItemListResult();
        result.SetPrimaryValue(this.innerNode.__nac31369518414f91501dcc1c(1));
        global::INode root = null;
        ExpressionParser.ExpressionResult item = null;
        ExpressionParser.ExpressionResult nextItem = null;
        IRankedItem openToken = null;
        IRankedItem separatorToken = null;
        IRankedItem closeToken = null;
        global::INode openNode = null;
        global::INode separatorNode = null;
        global::INode closeNode = null;
        // The list is created before the try, so a failure returns the items added up to that
        // point.
        result.itemList = new System.Collections.Generic.List<global::TypeNode>();
        try
        {
            root = this.gwan.__nef1150d59ecea0ae25ab4adc();
            openToken = (IRankedItem)this.__n26480125a8969983427dba08(this.innerNode, 91, OpenBracketToken);
            openNode = this.gwan.CreateNodeFromToken(openToken);
            this.gwan.AppendChild(root, openNode);
            int num = 2;
            int num2 = this.innerNode.__ne0ac0facaf7ba6b9eff0ec27(1);
            // This switch has no default. A type outside the expression-start set leaves num at 2,
            // so the list is treated as empty and the next token must match 131.
            switch (num2)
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
                    num = 1;
                    break;
            }
            if (num == 1)
            {
                this.apgn(TokenKind059);
                item = this.ParseOperandList();
                this.apgh.ghtp--;
                this.gwan.AppendChild(root, item.GetFormat());
                result.itemList.Add(item.target);
                while (true)
                {
                    int num3 = 2;
                    if (this.innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 28)
                    {
                        num3 = 1;
                    }
                    if (num3 != 1)
                    {
                        break;
                    }
                    // The separator is matched with the follow constant gwed, unlike the other
                    // lists in this file, which use named separator constants.
                    separatorToken = (IRankedItem)this.__n26480125a8969983427dba08(this.innerNode, 28, gwed);
                    separatorNode = this.gwan.CreateNodeFromToken(separatorToken);
                    this.gwan.AppendChild(root, separatorNode);
                    this.apgn(TokenKind061);
                    nextItem = this.ParseOperandList();
                    this.apgh.ghtp--;
                    this.gwan.AppendChild(root, nextItem.GetFormat());
                    result.itemList.Add(nextItem.target);
                }
            }
            // Type 131 closes this list. The brace-style rules close with 125 instead.
            closeToken = (IRankedItem)this.__n26480125a8969983427dba08(this.innerNode, 131, CloseAngleToken);
            closeNode = this.gwan.CreateNodeFromToken(closeToken);
            this.gwan.AppendChild(root, closeNode);
            result.SetSecondaryValue(this.innerNode.__nac31369518414f91501dcc1c(-1));
            result.SetFormat(this.gwan.UnwrapNode(root));
            this.gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException ex)
        {
            // itemList keeps the targets added before the failure.
            this.__n818ded93a1d9589ccb44e978(ex);
            this.__n1633cf00fcca09e111911360(this.innerNode, ex);
            result.SetFormat(this.gwan.CreateNodeFromParts(this.innerNode, (IRankedItem)result.GetPrimaryValue(), this.innerNode.__nac31369518414f91501dcc1c(-1), ex));
        }
        return result;
    }
    /// <summary>
    /// Has the same shape as ParseTypeArgumentList, but opens with type 85, closes with 125 and
    /// collects the expression targets into an ObjectList. ParsePropertyBody also opens with 85,
    /// and this method does not distinguish between the two itself.
    /// </summary>
    ExpressionParser.IconSlot ParseObjectInitializer()
    {
        ExpressionParser.IconSlot result = new ExpressionParser.IconSlot();
        result.SetPrimaryValue(this.innerNode.__nac31369518414f91501dcc1c(1));
        global::INode root = null;
        ExpressionParser.ExpressionResult item = null;
        ExpressionParser.ExpressionResult nextItem = null;
        IRankedItem openToken = null;
        IRankedItem separatorToken = null;
        IRankedItem closeToken = null;
        global::INode openNode = null;
        global::INode separatorNode = null;
        global::INode closeNode = null;
        // pathSource is created before the try, so it is non-null even when parsing fails.
        result.pathSource = new ObjectList();
        try
        {
            root = this.gwan.__nef1150d59ecea0ae25ab4adc();
            openToken = (IRankedItem)this.__n26480125a8969983427dba08(this.innerNode, 85, OpenBlockToken);
            openNode = this.gwan.CreateNodeFromToken(openToken);
            this.gwan.AppendChild(root, openNode);
            int num = 2;
            int num2 = this.innerNode.__ne0ac0facaf7ba6b9eff0ec27(1);
            // This is the same expression-start set used by ParseValueDeclaration and
            // ParseTypeArgumentList. Without a default case, any other type yields an empty
            // initializer.
            switch (num2)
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
                    num = 1;
                    break;
            }
            if (num == 1)
            {
                this.apgn(ObjectItemRule);
                item = this.ParseOperandList();
                this.apgh.ghtp--;
                this.gwan.AppendChild(root, item.GetFormat());
                result.pathSource.Add(item.target);
                // A type 28 is consumed before each further item, so items and separators
                // alternate. A 28 directly before the closing 125 makes ParseOperandList start on
                // 125.
                while (true)
                {
                    int num3 = 2;
                    if (this.innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 28)
                    {
                        num3 = 1;
                    }
                    if (num3 != 1)
                    {
                        break;
                    }
                    separatorToken = (IRankedItem)this.__n26480125a8969983427dba08(this.innerNode, 28, ObjectSeparatorToken);
                    separatorNode = this.gwan.CreateNodeFromToken(separatorToken);
                    this.gwan.AppendChild(root, separatorNode);
                    this.apgn(ObjectValueRule);
                    nextItem = this.ParseOperandList();
                    this.apgh.ghtp--;
                    this.gwan.AppendChild(root, nextItem.GetFormat());
                    result.pathSource.Add(nextItem.target);
                }
            }
            // The closing 125 is required whether or not any items were parsed.
            closeToken = (IRankedItem)this.__n26480125a8969983427dba08(this.innerNode, 125, ObjectEndToken);
            closeNode = this.gwan.CreateNodeFromToken(closeToken);
            this.gwan.AppendChild(root, closeNode);
            result.SetSecondaryValue(this.innerNode.__nac31369518414f91501dcc1c(-1));
            result.SetFormat(this.gwan.UnwrapNode(root));
            this.gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        }
        catch (ResolutionException ex)
        {
            // pathSource keeps the targets added before the failure, and the error node spans from
            // the opening marker to offset -1.
            this.__n818ded93a1d9589ccb44e978(ex);
            this.__n1633cf00fcca09e111911360(this.innerNode, ex);
            result.SetFormat(this.gwan.CreateNodeFromParts(this.innerNode, (IRankedItem)result.GetPrimaryValue(), this.innerNode.__nac31369518414f91501dcc1c(-1), ex));
        }
        return result;
    }
}
