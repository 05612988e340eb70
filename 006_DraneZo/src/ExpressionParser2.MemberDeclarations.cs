internal sealed partial class ExpressionParser2 : ProxyNode
{
    /// <summary>
    /// Chooses one of three forms from the next token kind and parses it. Any of 24 kinds leads
    /// into ParseRelational2, and its bwak becomes Link26. Kind 28 gives a DeclarationNode built
    /// from a looked-up string. Kind 126 leaves Link26 null. Any other kind throws before anything
    /// is consumed.
    /// </summary>
    private ExpressionParser2.Cell26 ParseValue()
    {
        int alternative;
        ExpressionParser2.Cell26 result = new ExpressionParser2.Cell26();
        // First is read before the try block so the catch handler can still pass it to the
        // error-node builder if the decision throws.
        result.First = egac.__nc63089caef389b7f70d3717c(1);
        Checkpoint root = null;
        try
        {
            // The checkpoint is opened before the decision, so child and token nodes from any
            // alternative attach to the same root.
            root = ActiveBuffer.__n6ba300ef2b60d61a93168e75();
            // The decision switch only inspects egac.ReadInt(1) and ReadInt(2); no token is
            // matched until the second switch below.
            switch (egac.ReadInt(1))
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
                // These 24 kinds are the same set that starts an item in ParseParameterList and
                // ParseAttributeList, since all three hand the item to ParseRelational2.
                alternative = 1;
                break;
            case 28:
                egac.ReadInt(2);
                // Trace: with a lead of 28 the first test holds, so alternative 2 is chosen. The
                // case for 126 below has the same shape and, with a lead of 126, falls to its
                // second test and picks alternative 3.
                if (egac.ReadInt(1) == 28)
                {
                    alternative = 2;
                }
                else if (egac.ReadInt(1) == 126)
                {
                    alternative = 3;
                }
                else
                {
                    // The arguments 9 and 2 set this throw apart from the 9 and 3 of the 126 case
                    // and the 9 and 0 of the default case.
                    throw new DiagnosticMessage(string.Empty, 9, 2, egac);
                }
                break;
            case 126:
                egac.ReadInt(2);
                if (egac.ReadInt(1) == 28)
                {
                    alternative = 2;
                }
                else if (egac.ReadInt(1) == 126)
                {
                    alternative = 3;
                }
                else
                {
                    throw new DiagnosticMessage(string.Empty, 9, 3, egac);
                }
                break;
            default:
                // Any kind outside the 26 listed, for example 27, ends here; ParseValue does not
                // attempt any alternative for it.
                throw new DiagnosticMessage(string.Empty, 9, 0, egac);
            }
            switch (alternative)
            {
            case 1:
                // Each PushFollowSet before a sub-rule call is matched by a decrement of
                // NestingTracker.anjc right after it returns. Keep the two paired whenever a call
                // is added or removed.
                PushFollowSet(bvio);
                ExpressionParser2.ArgumentNode expression = ParseRelational2();
                NestingTracker.anjc--;
                // The child's value is attached under root before bwak is read, so the tree gets
                // the child node even if bwak is null.
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, expression.GetValue());
                result.Link26 = expression.bwak;
                break;
            case 2:
                if (egac.ReadInt(1) != 28)
                {
                    // NamedPair receives egac and two looked-up strings; it is thrown only if the
                    // next kind is no longer 28 at this point.
                    throw new NamedPair(egac, StringTable5.Lookup(-844374115), StringTable5.Lookup(-844374099));
                }
                // The node is built from a fixed looked-up string and not from token text, so
                // every value of this form gets the same DeclarationNode content.
                result.Link26 = new DeclarationNode(StringTable5.Lookup(-844992969));
                break;
            case 3:
                if (egac.ReadInt(1) != 126)
                {
                    throw new NamedPair(egac, StringTable5.Lookup(-844374115), StringTable5.Lookup(-844376000));
                }
                // Link26 is null for this alternative, so code reading Link26 from a ParseValue
                // result must allow null.
                result.Link26 = null;
                break;
            }
            // After the chosen form is parsed, egac.__nc63089caef389b7f70d3717c(-1) is passed to
            // result, the tree under root becomes result's value, and that value is handed with
            // First and Second to __n209ae26108619df0ebc4bc14.
            result.__n7529495bbddad5cc6e97b8c6(egac.__nc63089caef389b7f70d3717c(-1));
            result.SetValue(ActiveBuffer.__n9b4cbb65fb8e2cceb5411072(root));
            ActiveBuffer.__n209ae26108619df0ebc4bc14(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex)
        {
            // A ParseException from this rule or any sub-rule is reported and Synchronize runs.
            // The value is then replaced by a node built from First, the token from
            // __nc63089caef389b7f70d3717c(-1) and the exception, so the caller always gets a
            // result back.
            Report(ex);
            Synchronize(egac, ex);
            result.SetValue(ActiveBuffer.__n1fa20b5fb30f3837b63deb41(egac, (ILayoutSettings)result.First, egac.__nc63089caef389b7f70d3717c(-1), ex));
        }
        return result;
    }
    /// <summary>
    /// Parses an opener of kind 85, then zero or more properties separated by kind 28, then a
    /// closer of kind 125. Each property's Link47 is registered in order on an RtfGroup.
    /// </summary>
    private ExpressionParser2.Cell17 ParseMemberGroup()
    {
        ExpressionParser2.Cell17 result = new ExpressionParser2.Cell17();
        result.First = egac.__nc63089caef389b7f70d3717c(1);
        Checkpoint root = null;
        // The group is created before the try block, so a result that ends in an error still
        // carries a non-null RtfGroup holding any properties registered before the failure.
        result.Link17 = new RtfGroup();
        try
        {
            root = ActiveBuffer.__n6ba300ef2b60d61a93168e75();
            ILayoutSettings openToken = (ILayoutSettings)Match(egac, 85, bvip);
            Checkpoint openNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(openToken);
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, openNode);
            // Alternative 2 is the empty case: nothing is parsed between the opener and closer,
            // and Link17 stays empty.
            int alternative = 2;
            int lookahead = egac.ReadInt(1);
            // Kinds 36, 68, 69, 112 and 145 are exactly the kinds ParseProperty accepts as a first
            // token. The range test 68 to 69 covers two of them.
            if (lookahead == 36 || (lookahead >= 68 && lookahead <= 69) || lookahead == 112 || lookahead == 145)
            {
                alternative = 1;
            }
            switch (alternative)
            {
            case 1:
                // The first property uses follow set CodeDescriptor038, while each later one uses
                // bvis, so the two calls are not interchangeable.
                PushFollowSet(CodeDescriptor038);
                ExpressionParser2.Cell47 firstProperty = ParseProperty();
                NestingTracker.anjc--;
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, firstProperty.GetValue());
                result.Link17.RegisterCommand(firstProperty.Link47);
                // Each pass consumes one kind-28 token and then one property. The loop stops at
                // the first other kind. That kind must then be 125, or the Match below fails.
                while (egac.ReadInt(1) == 28)
                {
                    ILayoutSettings separatorToken = (ILayoutSettings)Match(egac, 28, bvir);
                    Checkpoint separatorNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(separatorToken);
                    ActiveBuffer.__n068ce42eb515c4377cb92e90(root, separatorNode);
                    PushFollowSet(bvis);
                    ExpressionParser2.Cell47 nextProperty = ParseProperty();
                    NestingTracker.anjc--;
                    ActiveBuffer.__n068ce42eb515c4377cb92e90(root, nextProperty.GetValue());
                    result.Link17.RegisterCommand(nextProperty.Link47);
                }
                break;
            }
            // The closer is matched after either alternative, so an empty group still needs kind
            // 125 right after the opener.
            ILayoutSettings closeToken = (ILayoutSettings)Match(egac, 125, bvit);
            Checkpoint closeNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(closeToken);
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, closeNode);
            result.__n7529495bbddad5cc6e97b8c6(egac.__nc63089caef389b7f70d3717c(-1));
            result.SetValue(ActiveBuffer.__n9b4cbb65fb8e2cceb5411072(root));
            ActiveBuffer.__n209ae26108619df0ebc4bc14(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex)
        {
            Report(ex);
            Synchronize(egac, ex);
            result.SetValue(ActiveBuffer.__n1fa20b5fb30f3837b63deb41(egac, (ILayoutSettings)result.First, egac.__nc63089caef389b7f70d3717c(-1), ex));
        }
        return result;
    }
    /// <summary>
    /// Parses one property in one of two forms, chosen with up to two tokens of lookahead. The
    /// first form is an accessor, a name, optional arguments and a block. The second is a name, a
    /// kind-27 token and a ParseRelational2 expression.
    /// </summary>
    private ExpressionParser2.Cell47 ParseProperty()
    {
        ExpressionParser2.Cell47 result = new ExpressionParser2.Cell47();
        result.First = egac.__nc63089caef389b7f70d3717c(1);
        Checkpoint root = null;
        // Link47 and arguments are created before the try block. A failure partway through still
        // returns them, holding whatever the earlier calls added.
        result.Link47 = new AttributeList3();
        ArgumentList arguments = new ArgumentList();
        try
        {
            int alternative = 2;
            int lookahead = egac.ReadInt(1);
            // Trace: a lead of 69 followed by 145 picks alternative 1 (accessor, then name). A
            // lead of 69 followed by 27 picks alternative 2, where the 69 is parsed as the name
            // and the 27 is matched after it.
            if (lookahead == 69)
            {
                int next = egac.ReadInt(2);
                if (next == 36 || (next >= 68 && next <= 69) || next == 112 || next == 145)
                {
                    alternative = 1;
                }
                else if (next == 27)
                {
                    alternative = 2;
                }
                else
                {
                    // A lead of 69 followed by any kind other than 27 or a name-starting kind
                    // throws, with 13 and 1; other leads throw below with 13 and 0.
                    throw new DiagnosticMessage(string.Empty, 13, 1, egac);
                }
            }
            else
            {
                // Without a lead of 69, only the other four name-starting kinds are accepted, and
                // they go straight to alternative 2.
                switch (lookahead)
                {
                case 36:
                case 68:
                case 112:
                case 145:
                    alternative = 2;
                    break;
                default:
                    throw new DiagnosticMessage(string.Empty, 13, 0, egac);
                }
            }
            switch (alternative)
            {
            case 1:
            {
                // Unlike ParseValue, root is opened only after the choice is made. A throw from
                // the decision therefore reaches the catch with root still null.
                root = ActiveBuffer.__n6ba300ef2b60d61a93168e75();
                PushFollowSet(AccessorKindRule);
                ExpressionParser2.AccessorNode accessor = ParseAccessor();
                NestingTracker.anjc--;
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, accessor.GetValue());
                // The accessor kind and the arguments list are given to Link47 before the
                // arguments list is filled by the calls that follow.
                result.Link47.cawb(accessor.Link32);
                result.Link47.cavz(arguments);
                PushFollowSet(bviv);
                ExpressionParser2.TextHolder name = ParseTypeName();
                NestingTracker.anjc--;
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, name.Syntax());
                // The same name text goes both into arguments and into Link47 through cavx.
                arguments.__n80afca58c2610f4da3772af9(name.Text);
                result.Link47.cavx(name.Text);
                // Arguments are optional here and are parsed only when the next kind is 91.
                if (egac.ReadInt(1) == 91)
                {
                    PushFollowSet(CodeDescriptor044);
                    ExpressionParser2.Cell49 parameters = ParseArguments();
                    NestingTracker.anjc--;
                    ActiveBuffer.__n068ce42eb515c4377cb92e90(root, parameters.GetValue());
                    // Each entry of Link49 is stored by its ToString text, in order, in the list
                    // that arguments.__n7b868da539e74b19e6ccb12a returns.
                    for (int index = 0; index < parameters.Link49.Count; index++)
                    {
                        arguments.__n7b868da539e74b19e6ccb12a().Add(parameters.Link49[index].ToString());
                    }
                }
                PushFollowSet(bvix);
                // The block is parsed in every alternative-1 property, whether or not arguments
                // were present, and its Block goes into arguments.
                ExpressionParser2.BodyNode body = ParseBlock2();
                NestingTracker.anjc--;
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, body.Syntax());
                arguments.__n804ab28d56a350198602f710(body.Block);
                break;
            }
            case 2:
            {
                root = ActiveBuffer.__n6ba300ef2b60d61a93168e75();
                PushFollowSet(CodeDescriptor046);
                ExpressionParser2.TextHolder name = ParseTypeName();
                NestingTracker.anjc--;
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, name.Syntax());
                result.Link47.cavx(name.Text);
                // Kind 27 must follow the name directly; ParseProperty chose this alternative for
                // a lead of 69 only when the second token was 27.
                ILayoutSettings assignToken = (ILayoutSettings)Match(egac, 27, bviz);
                Checkpoint assignNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(assignToken);
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, assignNode);
                PushFollowSet(CodeDescriptor048);
                ExpressionParser2.ArgumentNode expression = ParseRelational2();
                NestingTracker.anjc--;
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, expression.GetValue());
                // In this form the expression's bwak is given to Link47 through cavz, the same
                // method that took the arguments list in alternative 1.
                result.Link47.cavz(expression.bwak);
                break;
            }
            }
            result.__n7529495bbddad5cc6e97b8c6(egac.__nc63089caef389b7f70d3717c(-1));
            result.SetValue(ActiveBuffer.__n9b4cbb65fb8e2cceb5411072(root));
            ActiveBuffer.__n209ae26108619df0ebc4bc14(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex)
        {
            Report(ex);
            Synchronize(egac, ex);
            result.SetValue(ActiveBuffer.__n1fa20b5fb30f3837b63deb41(egac, (ILayoutSettings)result.First, egac.__nc63089caef389b7f70d3717c(-1), ex));
        }
        return result;
    }
    /// <summary>
    /// Matches one token of kind 69 and accepts it only if its text equals one of two looked-up
    /// strings. The first string gives AccessorKind.Get and the second gives AccessorKind.Set.
    /// </summary>
    private ExpressionParser2.AccessorNode ParseAccessor()
    {
        ExpressionParser2.AccessorNode result = new ExpressionParser2.AccessorNode();
        result.First = egac.__nc63089caef389b7f70d3717c(1);
        Checkpoint root = null;
        try
        {
            root = ActiveBuffer.__n6ba300ef2b60d61a93168e75();
            ILayoutSettings keyword = (ILayoutSettings)Match(egac, 69, AccessorKeywordRule);
            Checkpoint keywordNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(keyword);
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, keywordNode);
            // The token is matched and added to the tree before this check, so a rejected word
            // still has its node under root when NamedPair is thrown.
            if (!(keyword.GetFamilyName() == StringTable5.Lookup(-844875814)) && !(keyword.GetFamilyName() == StringTable5.Lookup(-845007707)))
            {
                throw new NamedPair(egac, StringTable5.Lookup(-844375966), StringTable5.Lookup(-844375949));
            }
            // The two tests are independent. After the check above, at least one of them holds for
            // the matched text.
            if (keyword.GetFamilyName() == StringTable5.Lookup(-844875814))
            {
                result.Link32 = AccessorKind.Get;
            }
            if (keyword.GetFamilyName() == StringTable5.Lookup(-845007707))
            {
                result.Link32 = AccessorKind.Set;
            }
            result.__n7529495bbddad5cc6e97b8c6(egac.__nc63089caef389b7f70d3717c(-1));
            result.SetValue(ActiveBuffer.__n9b4cbb65fb8e2cceb5411072(root));
            ActiveBuffer.__n209ae26108619df0ebc4bc14(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex)
        {
            Report(ex);
            Synchronize(egac, ex);
            result.SetValue(ActiveBuffer.__n1fa20b5fb30f3837b63deb41(egac, (ILayoutSettings)result.First, egac.__nc63089caef389b7f70d3717c(-1), ex));
        }
        return result;
    }
    /// <summary>
    /// Turns the next token into name text in one of three ways. Kind 69 gives the token text, kind
    /// 145 gives the unescaped literal text, and kinds 36, 68 and 112 give the ToString of a parsed
    /// numeric literal.
    /// </summary>
    private ExpressionParser2.TextHolder ParseTypeName()
    {
        int alternative;
        ExpressionParser2.TextHolder result = new ExpressionParser2.TextHolder();
        result.First = egac.__nc63089caef389b7f70d3717c(1);
        Checkpoint root = null;
        try
        {
            switch (egac.ReadInt(1))
            {
            case 36:
            case 68:
            case 112:
                alternative = 3;
                break;
            case 69:
                alternative = 1;
                break;
            case 145:
                alternative = 2;
                break;
            default:
                throw new DiagnosticMessage(string.Empty, 14, 0, egac);
            }
            switch (alternative)
            {
            case 1:
            {
                root = ActiveBuffer.__n6ba300ef2b60d61a93168e75();
                ILayoutSettings identifier = (ILayoutSettings)Match(egac, 69, CodeDescriptor050);
                Checkpoint identifierNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(identifier);
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, identifierNode);
                // The identifier text is used as it is, with no unescaping.
                result.Text = identifier.GetFamilyName();
                break;
            }
            case 2:
            {
                root = ActiveBuffer.__n6ba300ef2b60d61a93168e75();
                ILayoutSettings literal = (ILayoutSettings)Match(egac, 145, CodeDescriptor051);
                Checkpoint literalNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(literal);
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, literalNode);
                // Only the kind-145 form passes through UnescapeLiteral before being used as the
                // name.
                result.Text = UnescapeLiteral(literal.GetFamilyName());
                break;
            }
            case 3:
            {
                root = ActiveBuffer.__n6ba300ef2b60d61a93168e75();
                PushFollowSet(CodeDescriptor052);
                ExpressionParser2.Cell43 number = ParseNumericLiteral();
                NestingTracker.anjc--;
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, number.GetValue());
                // The numeric form yields the ToString text of Link43, not the source token text.
                result.Text = number.Link43.ToString();
                break;
            }
            }
            result.__n7529495bbddad5cc6e97b8c6(egac.__nc63089caef389b7f70d3717c(-1));
            // This result type stores its node through SetSyntax rather than SetValue, and the
            // same accessor is used in the catch handler below.
            result.SetSyntax(ActiveBuffer.__n9b4cbb65fb8e2cceb5411072(root));
            ActiveBuffer.__n209ae26108619df0ebc4bc14(result.Syntax(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex)
        {
            Report(ex);
            Synchronize(egac, ex);
            result.SetSyntax(ActiveBuffer.__n1fa20b5fb30f3837b63deb41(egac, (ILayoutSettings)result.First, egac.__nc63089caef389b7f70d3717c(-1), ex));
        }
        return result;
    }
    /// <summary>
    /// Chooses among three forms by the next kind. Thirteen kinds go to ParsePrimary, 62 goes to
    /// ParseMethod and 105 goes to ParseElementType. Whichever result the chosen rule gives is
    /// stored in Link46.
    /// </summary>
    private ExpressionParser2.Cell46 ParseTypeSuffix()
    {
        int alternative;
        ExpressionParser2.Cell46 result = new ExpressionParser2.Cell46();
        result.First = egac.__nc63089caef389b7f70d3717c(1);
        Checkpoint root = null;
        try
        {
            switch (egac.ReadInt(1))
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
                alternative = 1;
                break;
            case 62:
                alternative = 2;
                break;
            case 105:
                // ParseElementType consumes the 105 and calls back into ParseTypeSuffix, so these
                // two rules recurse once per kind-105 token in a row.
                alternative = 3;
                break;
            default:
                throw new DiagnosticMessage(string.Empty, 15, 0, egac);
            }
            switch (alternative)
            {
            case 1:
                root = ActiveBuffer.__n6ba300ef2b60d61a93168e75();
                PushFollowSet(ArraySuffixRule);
                ExpressionParser2.ModifierSetNode primary = ParsePrimary();
                NestingTracker.anjc--;
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, primary.Syntax());
                // Link46 receives values from three different result members (Symbol, Arguments
                // and Link30), so code reading it must handle each of them.
                result.Link46 = primary.Symbol;
                break;
            case 2:
                root = ActiveBuffer.__n6ba300ef2b60d61a93168e75();
                PushFollowSet(CodeDescriptor054);
                ExpressionParser2.ObjectHolder method = ParseMethod();
                NestingTracker.anjc--;
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, method.Syntax());
                result.Link46 = method.Arguments;
                break;
            case 3:
                root = ActiveBuffer.__n6ba300ef2b60d61a93168e75();
                PushFollowSet(CodeDescriptor055);
                ExpressionParser2.Cell30 element = ParseElementType();
                NestingTracker.anjc--;
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, element.GetValue());
                result.Link46 = element.Link30;
                break;
            }
            result.__n7529495bbddad5cc6e97b8c6(egac.__nc63089caef389b7f70d3717c(-1));
            result.SetValue(ActiveBuffer.__n9b4cbb65fb8e2cceb5411072(root));
            ActiveBuffer.__n209ae26108619df0ebc4bc14(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex)
        {
            Report(ex);
            Synchronize(egac, ex);
            result.SetValue(ActiveBuffer.__n1fa20b5fb30f3837b63deb41(egac, (ILayoutSettings)result.First, egac.__nc63089caef389b7f70d3717c(-1), ex));
        }
        return result;
    }
    /// <summary>
    /// Matches a kind-105 token, parses a ParseTypeSuffix, and wraps its Link46 in a TypeReference.
    /// Trace: kinds 105, 105, 69 give ParseElementType, ParseTypeSuffix (alternative 3),
    /// ParseElementType, ParseTypeSuffix (alternative 1, ParsePrimary), which yields a
    /// TypeReference nested in another.
    /// </summary>
    private ExpressionParser2.Cell30 ParseElementType()
    {
        ExpressionParser2.Cell30 result = new ExpressionParser2.Cell30();
        result.First = egac.__nc63089caef389b7f70d3717c(1);
        Checkpoint root = null;
        try
        {
            root = ActiveBuffer.__n6ba300ef2b60d61a93168e75();
            ILayoutSettings keyword = (ILayoutSettings)Match(egac, 105, CodeDescriptor056);
            Checkpoint keywordNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(keyword);
            // Unlike the other token matches in this file, the keyword node is passed with root to
            // __n8cb9f67b8d5fc330cc45e686 and root is replaced by its return. The suffix node is
            // then attached to that returned checkpoint.
            root = ActiveBuffer.__n8cb9f67b8d5fc330cc45e686(keywordNode, root);
            PushFollowSet(CodeDescriptor057);
            ExpressionParser2.Cell46 suffix = ParseTypeSuffix();
            NestingTracker.anjc--;
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, suffix.GetValue());
            result.Link30 = new TypeReference(suffix.Link46);
            result.__n7529495bbddad5cc6e97b8c6(egac.__nc63089caef389b7f70d3717c(-1));
            result.SetValue(ActiveBuffer.__n9b4cbb65fb8e2cceb5411072(root));
            ActiveBuffer.__n209ae26108619df0ebc4bc14(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex)
        {
            Report(ex);
            Synchronize(egac, ex);
            result.SetValue(ActiveBuffer.__n1fa20b5fb30f3837b63deb41(egac, (ILayoutSettings)result.First, egac.__nc63089caef389b7f70d3717c(-1), ex));
        }
        return result;
    }
    /// <summary>
    /// Parses an opener of kind 91, then zero or more ParseRelational2 values separated by kind 28,
    /// then a closer of kind 131. Each value's bwak is added to Link07 in source order.
    /// </summary>
    private ExpressionParser2.Cell07 ParseParameterList()
    {
        ExpressionParser2.Cell07 result = new ExpressionParser2.Cell07();
        result.First = egac.__nc63089caef389b7f70d3717c(1);
        Checkpoint root = null;
        // The list is created before the try block, so callers get a non-null list even after an
        // error, holding the values parsed before it.
        result.Link07 = new System.Collections.Generic.List<Node>();
        try
        {
            root = ActiveBuffer.__n6ba300ef2b60d61a93168e75();
            ILayoutSettings openToken = (ILayoutSettings)Match(egac, 91, CodeDescriptor058);
            Checkpoint openNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(openToken);
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, openNode);
            int alternative;
            switch (egac.ReadInt(1))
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
                alternative = 1;
                break;
            default:
                // Any kind outside the 24 expression-starting kinds gives an empty list. That kind
                // must then be 131, or the closing Match fails.
                alternative = 2;
                break;
            }
            switch (alternative)
            {
            case 1:
                PushFollowSet(CodeDescriptor059);
                ExpressionParser2.ArgumentNode firstValue = ParseRelational2();
                NestingTracker.anjc--;
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, firstValue.GetValue());
                result.Link07.Add(firstValue.bwak);
                while (egac.ReadInt(1) == 28)
                {
                    ILayoutSettings separatorToken = (ILayoutSettings)Match(egac, 28, CodeDescriptor060);
                    Checkpoint separatorNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(separatorToken);
                    ActiveBuffer.__n068ce42eb515c4377cb92e90(root, separatorNode);
                    // Values after a separator use follow set CodeDescriptor061, while the first
                    // uses CodeDescriptor059.
                    PushFollowSet(CodeDescriptor061);
                    ExpressionParser2.ArgumentNode nextValue = ParseRelational2();
                    NestingTracker.anjc--;
                    ActiveBuffer.__n068ce42eb515c4377cb92e90(root, nextValue.GetValue());
                    result.Link07.Add(nextValue.bwak);
                }
                break;
            }
            // This closer is 131, while ParseMemberGroup and ParseAttributeList close with 125.
            ILayoutSettings closeToken = (ILayoutSettings)Match(egac, 131, CodeDescriptor062);
            Checkpoint closeNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(closeToken);
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, closeNode);
            result.__n7529495bbddad5cc6e97b8c6(egac.__nc63089caef389b7f70d3717c(-1));
            result.SetValue(ActiveBuffer.__n9b4cbb65fb8e2cceb5411072(root));
            ActiveBuffer.__n209ae26108619df0ebc4bc14(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex)
        {
            Report(ex);
            Synchronize(egac, ex);
            result.SetValue(ActiveBuffer.__n1fa20b5fb30f3837b63deb41(egac, (ILayoutSettings)result.First, egac.__nc63089caef389b7f70d3717c(-1), ex));
        }
        return result;
    }
    /// <summary>
    /// Parses an opener of kind 85, then zero or more ParseRelational2 items separated by kind 28,
    /// then a closer of kind 125. Each item's bwak is added to Items in order.
    /// </summary>
    private ExpressionParser2.ArrayHolder ParseAttributeList()
    {
        ExpressionParser2.ArrayHolder result = new ExpressionParser2.ArrayHolder();
        result.First = egac.__nc63089caef389b7f70d3717c(1);
        Checkpoint root = null;
        // Items is set before the try block, so an error result still carries the items added
        // before the failure.
        result.Items = new ChildRef();
        try
        {
            root = ActiveBuffer.__n6ba300ef2b60d61a93168e75();
            ILayoutSettings openToken = (ILayoutSettings)Match(egac, 85, AttrOpenRule);
            Checkpoint openNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(openToken);
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, openNode);
            int alternative;
            switch (egac.ReadInt(1))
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
                alternative = 1;
                break;
            default:
                alternative = 2;
                break;
            }
            // Only alternative 1 does work here, so an if stands in for the switch used by the
            // sibling rules. Alternative 2 goes straight to the closer.
            if (alternative == 1)
            {
                PushFollowSet(AttrItemRule);
                ExpressionParser2.ArgumentNode firstItem = ParseRelational2();
                NestingTracker.anjc--;
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, firstItem.GetValue());
                result.Items.Add(firstItem.bwak);
                // Each pass needs a kind-28 token followed by an item. A separator followed
                // directly by 125 fails inside ParseRelational2 rather than ending the loop.
                while (egac.ReadInt(1) == 28)
                {
                    ILayoutSettings separatorToken = (ILayoutSettings)Match(egac, 28, AttrSeparatorRule);
                    Checkpoint separatorNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(separatorToken);
                    ActiveBuffer.__n068ce42eb515c4377cb92e90(root, separatorNode);
                    PushFollowSet(AttrNextRule);
                    ExpressionParser2.ArgumentNode nextItem = ParseRelational2();
                    NestingTracker.anjc--;
                    ActiveBuffer.__n068ce42eb515c4377cb92e90(root, nextItem.GetValue());
                    result.Items.Add(nextItem.bwak);
                }
            }
            // Kind 125 must follow the last item or the opener directly. Any other kind makes
            // Match fail, and the catch handler builds the error node.
            ILayoutSettings closeToken = (ILayoutSettings)Match(egac, 125, AttrCloseRule);
            Checkpoint closeNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(closeToken);
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, closeNode);
            result.__n7529495bbddad5cc6e97b8c6(egac.__nc63089caef389b7f70d3717c(-1));
            result.SetSyntax(ActiveBuffer.__n9b4cbb65fb8e2cceb5411072(root));
            ActiveBuffer.__n209ae26108619df0ebc4bc14(result.Syntax(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex)
        {
            Report(ex);
            Synchronize(egac, ex);
            // The error node goes through SetSyntax, matching how this result type stores its node
            // on success.
            result.SetSyntax(ActiveBuffer.__n1fa20b5fb30f3837b63deb41(egac, (ILayoutSettings)result.First, egac.__nc63089caef389b7f70d3717c(-1), ex));
        }
        return result;
    }
}
