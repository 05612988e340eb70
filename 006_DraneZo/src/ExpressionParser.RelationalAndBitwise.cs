internal sealed partial class ExpressionParser : NodeBinding {
    /// <summary>
    /// ParseRelational parses one operand through ParseShift, then loops over any run of relational
    /// operators, each followed by another ParseShift operand, until the lookahead is not one of
    /// six accepted token types. It builds two trees side by side. The first is a syntax node under
    /// root, where the left operand, each operator token and each right operand are appended as
    /// siblings in source order. The second is a value tree in result.operandTarget made of nested
    /// PairNode objects, which ParseEquality reads.
    /// </summary>
    private ExpressionParser.OperandNode ParseRelational() {
        ExpressionParser.OperandNode result = new ExpressionParser.OperandNode();
        // The value read from innerNode with argument 1 is stored before this method consumes
        // anything. It is used twice later: SetAttribute receives it together with the value read
        // with -1 after the loop, and the catch block reuses it when it builds the error node.
        result.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
        INode root = null;
        // op starts as Unknown and every operator case overwrites it before the PairNode is built.
        // If the loop never runs, no PairNode is created and the Unknown value is never used.
        BinaryOperator op = BinaryOperator.Unknown;
        try {
            root = gwan.__nef1150d59ecea0ae25ab4adc();
            // Each sub-parse in this file is wrapped the same way: apgn is called with a rule
            // object just before the call, and ParseDepthState.ghtp is decremented right after it
            // returns. Keep that pairing for any new operand call. If the sub-parse throws, the
            // decrement is skipped because control jumps straight to the catch.
            apgn(RelationalStartRule);
            ExpressionParser.NamedNode left = ParseShift();
            ParseDepthState.ghtp--;
            gwan.AppendChild(root, left.GetFormat());
            // If no operator follows, the result is just the left operand's value, so a plain
            // shift expression passes through this level unchanged.
            result.operandTarget = left.namedTarget;
            while (true) {
                int next = innerNode.__ne0ac0facaf7ba6b9eff0ec27(1);
                // The guard lists the lookahead token types that this method treats as relational
                // operators; any other type ends the loop and leaves that token for the caller.
                // This set must match the cases of the switch below.
                bool hasOperator = next >= 64 && next <= 65 || next == 76 || next == 78 || next >= 93 && next <= 94;
                if (!hasOperator) {
                    break;
                }
                int alternative;
                int lookahead = innerNode.__ne0ac0facaf7ba6b9eff0ec27(1);
                // The first switch only maps the lookahead type to an alternative number from 1 to
                // 6, and the second switch acts on that number. The default branch throws
                // DescribedItem2 with this method's own number; the other three methods with this
                // shape pass different numbers in the same place.
                switch (lookahead) {
                case 93:
                    alternative = 1;
                    break;
                case 64:
                    alternative = 2;
                    break;
                case 94:
                    alternative = 3;
                    break;
                case 65:
                    alternative = 4;
                    break;
                case 78:
                    alternative = 5;
                    break;
                case 76:
                    alternative = 6;
                    break;
                default:
                    throw new DescribedItem2(string.Empty, 32, 0, (ICounterState)innerNode);
                }
                IRankedItem operatorToken;
                INode operatorNode;
                switch (alternative) {
                case 1:
                    // Each case consumes the expected token through __n26480125a8969983427dba08
                    // with that operator's rule. It wraps the token in a node with
                    // CreateNodeFromToken, appends it to root after the previous operand, and
                    // records which BinaryOperator the value tree should use.
                    operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 93, LessThanRule);
                    operatorNode = gwan.CreateNodeFromToken(operatorToken);
                    gwan.AppendChild(root, operatorNode);
                    op = BinaryOperator.Lesser;
                    break;
                case 2:
                    operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 64, GreaterThanRule);
                    operatorNode = gwan.CreateNodeFromToken(operatorToken);
                    gwan.AppendChild(root, operatorNode);
                    op = BinaryOperator.Greater;
                    break;
                case 3:
                    operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 94, LessOrEqualRule);
                    operatorNode = gwan.CreateNodeFromToken(operatorToken);
                    gwan.AppendChild(root, operatorNode);
                    op = BinaryOperator.LesserOrEqual;
                    break;
                case 4:
                    operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 65, GreaterOrEqualRule);
                    operatorNode = gwan.CreateNodeFromToken(operatorToken);
                    gwan.AppendChild(root, operatorNode);
                    op = BinaryOperator.GreaterOrEqual;
                    break;
                case 5:
                    operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 78, InstanceOfRule);
                    operatorNode = gwan.CreateNodeFromToken(operatorToken);
                    gwan.AppendChild(root, operatorNode);
                    op = BinaryOperator.InstanceOf;
                    break;
                case 6:
                    // The In alternative exists only in this method. ParseRelationalNoIn has no
                    // such case, and its guard leaves this token type out.
                    operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 76, InRule);
                    operatorNode = gwan.CreateNodeFromToken(operatorToken);
                    gwan.AppendChild(root, operatorNode);
                    op = BinaryOperator.In;
                    break;
                }
                apgn(RelationalOperandRule);
                // The right operand is again a full ParseShift result, so shift operators and
                // anything tighter bind before the relational operator does.
                ExpressionParser.NamedNode right = ParseShift();
                ParseDepthState.ghtp--;
                gwan.AppendChild(root, right.GetFormat());
                // The PairNode folds to the left. For a < b <= c, the first pass gives
                // PairNode(Lesser, a, b) and the second gives PairNode(LesserOrEqual,
                // PairNode(Lesser, a, b), c), so chains group left to right.
                result.operandTarget = new PairNode(op, result.operandTarget, right.namedTarget);
            }
            // The value with argument -1 is read only after the loop stops, once the last operand
            // has been consumed. This line and the next two run only on the success path.
            result.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
            // UnwrapNode is applied to root before the node is stored as the result's format.
            // SetAttribute then receives that node plus the primary and secondary values, both
            // cast to IRankedItem.
            result.SetFormat(gwan.UnwrapNode(root));
            gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        } catch (ResolutionException error) {
            __n818ded93a1d9589ccb44e978(error);
            __n1633cf00fcca09e111911360(innerNode, error);
            result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), error));
        }
        return result;
    }
    /// <summary>
    /// ParseRelationalNoIn repeats ParseRelational with five operators instead of six. The token
    /// type that ParseRelational maps to BinaryOperator.In is missing from both the guard and the
    /// switch, so when that token follows an operand the loop ends and the token is left to the
    /// caller. This method uses its own NoIn rule objects and stores its value tree in
    /// DelaySlot.nameSource, which ParseEqualityNoIn reads.
    /// </summary>
    private ExpressionParser.DelaySlot ParseRelationalNoIn() {
        ExpressionParser.DelaySlot result = new ExpressionParser.DelaySlot();
        result.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
        INode root = null;
        BinaryOperator op = BinaryOperator.Unknown;
        try {
            root = gwan.__nef1150d59ecea0ae25ab4adc();
            apgn(RelationalNoInStartRule);
            ExpressionParser.NamedNode left = ParseShift();
            ParseDepthState.ghtp--;
            gwan.AppendChild(root, left.GetFormat());
            // nameSource plays the role here that operandTarget plays in ParseRelational. Each
            // caller must read the field that belongs to the result type it receives.
            result.nameSource = left.namedTarget;
            while (true) {
                int next = innerNode.__ne0ac0facaf7ba6b9eff0ec27(1);
                // Compared with the guard in ParseRelational, only 76 is absent. Adding it here
                // would also require a matching switch case, and it would let this method consume
                // the In operator.
                bool hasOperator = next >= 64 && next <= 65 || next == 78 || next >= 93 && next <= 94;
                if (!hasOperator) {
                    break;
                }
                int alternative;
                int lookahead = innerNode.__ne0ac0facaf7ba6b9eff0ec27(1);
                switch (lookahead) {
                case 93:
                    alternative = 1;
                    break;
                case 64:
                    alternative = 2;
                    break;
                case 94:
                    alternative = 3;
                    break;
                case 65:
                    alternative = 4;
                    break;
                case 78:
                    alternative = 5;
                    break;
                default:
                    // The number passed here differs from the one in ParseRelational, so the two
                    // methods raise distinguishable errors.
                    throw new DescribedItem2(string.Empty, 34, 0, (ICounterState)innerNode);
                }
                IRankedItem operatorToken;
                INode operatorNode;
                switch (alternative) {
                case 1:
                    operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 93, LessThanNoInRule);
                    operatorNode = gwan.CreateNodeFromToken(operatorToken);
                    gwan.AppendChild(root, operatorNode);
                    op = BinaryOperator.Lesser;
                    break;
                case 2:
                    operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 64, GreaterThanNoInRule);
                    operatorNode = gwan.CreateNodeFromToken(operatorToken);
                    gwan.AppendChild(root, operatorNode);
                    op = BinaryOperator.Greater;
                    break;
                case 3:
                    operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 94, LessOrEqualNoInRule);
                    operatorNode = gwan.CreateNodeFromToken(operatorToken);
                    gwan.AppendChild(root, operatorNode);
                    op = BinaryOperator.LesserOrEqual;
                    break;
                case 4:
                    operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 65, GreaterOrEqualNoInRule);
                    operatorNode = gwan.CreateNodeFromToken(operatorToken);
                    gwan.AppendChild(root, operatorNode);
                    op = BinaryOperator.GreaterOrEqual;
                    break;
                case 5:
                    operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 78, InstanceOfNoInRule);
                    operatorNode = gwan.CreateNodeFromToken(operatorToken);
                    gwan.AppendChild(root, operatorNode);
                    op = BinaryOperator.InstanceOf;
                    break;
                }
                apgn(RelationalNoInOperandRule);
                ExpressionParser.NamedNode right = ParseShift();
                ParseDepthState.ghtp--;
                gwan.AppendChild(root, right.GetFormat());
                // This is the same left fold as in ParseRelational, built on nameSource: a > b
                // instanceof c gives PairNode(InstanceOf, PairNode(Greater, a, b), c).
                result.nameSource = new PairNode(op, result.nameSource, right.namedTarget);
            }
            result.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
            result.SetFormat(gwan.UnwrapNode(root));
            gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        } catch (ResolutionException error) {
            __n818ded93a1d9589ccb44e978(error);
            __n1633cf00fcca09e111911360(innerNode, error);
            // Recovery works as in ParseRelational; nameSource keeps any partial value tree built
            // before the exception.
            result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), error));
        }
        return result;
    }
    /// <summary>
    /// ParseEquality sits one level above ParseRelational: it parses a relational operand, then
    /// loops over four equality operators, each followed by another relational operand. Syntax
    /// nodes are appended to root as siblings, and result.nameSource holds a left-nested chain of
    /// PairNode objects. Because relational operands are completed first, a &lt; b == c yields
    /// PairNode(Equal, PairNode(Lesser, a, b), c). ParseBitwiseAnd reads the result's nameSource.
    /// </summary>
    private ExpressionParser.EqualityNode ParseEquality() {
        ExpressionParser.EqualityNode result = new ExpressionParser.EqualityNode();
        result.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
        INode root = null;
        BinaryOperator op = BinaryOperator.Unknown;
        try {
            root = gwan.__nef1150d59ecea0ae25ab4adc();
            apgn(EqualityStartRule);
            ExpressionParser.OperandNode left = ParseRelational();
            ParseDepthState.ghtp--;
            gwan.AppendChild(root, left.GetFormat());
            // operandTarget is the field that ParseRelational fills on its OperandNode result.
            result.nameSource = left.operandTarget;
            while (true) {
                int next = innerNode.__ne0ac0facaf7ba6b9eff0ec27(1);
                // Unlike the relational guard, this one uses no range tests; each of the four
                // token types is listed on its own, and any other token ends the loop.
                bool hasOperator = next == 48 || next == 104 || next == 107 || next == 132;
                if (!hasOperator) {
                    break;
                }
                int alternative;
                int lookahead = innerNode.__ne0ac0facaf7ba6b9eff0ec27(1);
                // The alternative numbers do not follow the token numbers: 132 leads to
                // alternative 3 (Same) and 107 to alternative 4 (NotSame). Keep both switches in
                // step when adding or removing an operator.
                switch (lookahead) {
                case 48:
                    alternative = 1;
                    break;
                case 104:
                    alternative = 2;
                    break;
                case 132:
                    alternative = 3;
                    break;
                case 107:
                    alternative = 4;
                    break;
                default:
                    throw new DescribedItem2(string.Empty, 36, 0, (ICounterState)innerNode);
                }
                IRankedItem operatorToken;
                INode operatorNode;
                switch (alternative) {
                case 1:
                    operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 48, EqualRule);
                    operatorNode = gwan.CreateNodeFromToken(operatorToken);
                    gwan.AppendChild(root, operatorNode);
                    op = BinaryOperator.Equal;
                    break;
                case 2:
                    operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 104, NotEqualRule);
                    operatorNode = gwan.CreateNodeFromToken(operatorToken);
                    gwan.AppendChild(root, operatorNode);
                    op = BinaryOperator.NotEqual;
                    break;
                case 3:
                    operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 132, SameRule);
                    operatorNode = gwan.CreateNodeFromToken(operatorToken);
                    gwan.AppendChild(root, operatorNode);
                    op = BinaryOperator.Same;
                    break;
                case 4:
                    operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 107, NotSameRule);
                    operatorNode = gwan.CreateNodeFromToken(operatorToken);
                    gwan.AppendChild(root, operatorNode);
                    op = BinaryOperator.NotSame;
                    break;
                }
                apgn(EqualityOperandRule);
                // The right operand is a whole relational expression, so a == b < c gives
                // PairNode(Equal, a, PairNode(Lesser, b, c)).
                ExpressionParser.OperandNode right = ParseRelational();
                ParseDepthState.ghtp--;
                gwan.AppendChild(root, right.GetFormat());
                // A run of equality operators folds left: a == b != c gives PairNode(NotEqual,
                // PairNode(Equal, a, b), c).
                result.nameSource = new PairNode(op, result.nameSource, right.operandTarget);
            }
            result.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
            result.SetFormat(gwan.UnwrapNode(root));
            gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        } catch (ResolutionException error) {
            __n818ded93a1d9589ccb44e978(error);
            __n1633cf00fcca09e111911360(innerNode, error);
            // On failure, nameSource is left as it was when the exception arose, while the format
            // node carries the error.
            result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), error));
        }
        return result;
    }
    /// <summary>
    /// ParseEqualityNoIn matches ParseEquality in operators and tree building but takes its
    /// operands from ParseRelationalNoIn, so the In operator stays excluded one level further up.
    /// It stores the value tree in ElementNode.elementTarget, which ParseBitwiseAndNoIn reads.
    /// </summary>
    private ExpressionParser.ElementNode ParseEqualityNoIn() {
        ExpressionParser.ElementNode result = new ExpressionParser.ElementNode();
        result.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
        INode root = null;
        BinaryOperator op = BinaryOperator.Unknown;
        try {
            root = gwan.__nef1150d59ecea0ae25ab4adc();
            apgn(EqualityNoInStartRule);
            ExpressionParser.DelaySlot left = ParseRelationalNoIn();
            ParseDepthState.ghtp--;
            gwan.AppendChild(root, left.GetFormat());
            // left.nameSource is DelaySlot's field, filled by ParseRelationalNoIn.
            result.elementTarget = left.nameSource;
            while (true) {
                int next = innerNode.__ne0ac0facaf7ba6b9eff0ec27(1);
                bool hasOperator = next == 48 || next == 104 || next == 107 || next == 132;
                if (!hasOperator) {
                    break;
                }
                int alternative;
                int lookahead = innerNode.__ne0ac0facaf7ba6b9eff0ec27(1);
                switch (lookahead) {
                case 48:
                    alternative = 1;
                    break;
                case 104:
                    alternative = 2;
                    break;
                case 132:
                    alternative = 3;
                    break;
                case 107:
                    alternative = 4;
                    break;
                default:
                    // This error number is again distinct from the one in ParseEquality.
                    throw new DescribedItem2(string.Empty, 38, 0, (ICounterState)innerNode);
                }
                IRankedItem operatorToken;
                INode operatorNode;
                switch (alternative) {
                case 1:
                    operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 48, EqualNoInRule);
                    operatorNode = gwan.CreateNodeFromToken(operatorToken);
                    gwan.AppendChild(root, operatorNode);
                    op = BinaryOperator.Equal;
                    break;
                case 2:
                    operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 104, NotEqualNoInRule);
                    operatorNode = gwan.CreateNodeFromToken(operatorToken);
                    gwan.AppendChild(root, operatorNode);
                    op = BinaryOperator.NotEqual;
                    break;
                case 3:
                    operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 132, SameNoInRule);
                    operatorNode = gwan.CreateNodeFromToken(operatorToken);
                    gwan.AppendChild(root, operatorNode);
                    op = BinaryOperator.Same;
                    break;
                case 4:
                    operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 107, NotSameNoInRule);
                    operatorNode = gwan.CreateNodeFromToken(operatorToken);
                    gwan.AppendChild(root, operatorNode);
                    op = BinaryOperator.NotSame;
                    break;
                }
                apgn(EqualityNoInOperandRule);
                ExpressionParser.DelaySlot right = ParseRelationalNoIn();
                ParseDepthState.ghtp--;
                gwan.AppendChild(root, right.GetFormat());
                // This is the same left fold as ParseEquality, kept in elementTarget.
                result.elementTarget = new PairNode(op, result.elementTarget, right.nameSource);
            }
            result.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
            result.SetFormat(gwan.UnwrapNode(root));
            gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        } catch (ResolutionException error) {
            __n818ded93a1d9589ccb44e978(error);
            __n1633cf00fcca09e111911360(innerNode, error);
            result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), error));
        }
        return result;
    }
    /// <summary>
    /// ParseBitwiseAnd handles a chain of token type 7 over ParseEquality operands. Its syntax tree
    /// is built differently from the relational and equality methods. Instead of appending the
    /// operator to root, it combines each operator node with the current root through
    /// __n2ab7e272dc05015599cbdde7, and the returned node replaces root, so the next operand is
    /// appended under that new root. The value tree in operatorTarget is a left fold using
    /// BinaryOperator.BitwiseAnd.
    /// </summary>
    private ExpressionParser.BitwiseAndNode ParseBitwiseAnd() {
        ExpressionParser.BitwiseAndNode result = new ExpressionParser.BitwiseAndNode();
        result.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
        INode root = null;
        try {
            root = gwan.__nef1150d59ecea0ae25ab4adc();
            apgn(BitwiseAndStartRule);
            ExpressionParser.EqualityNode left = ParseEquality();
            ParseDepthState.ghtp--;
            gwan.AppendChild(root, left.GetFormat());
            result.operatorTarget = left.nameSource;
            // The loop consumes operators only while the next token type is 7. For a & b & c it
            // runs twice, giving PairNode(BitwiseAnd, PairNode(BitwiseAnd, a, b), c).
            while (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 7) {
                IRankedItem operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 7, BitwiseAndRule);
                INode operatorNode = gwan.CreateNodeFromToken(operatorToken);
                // root is reassigned here, so after the loop UnwrapNode and SetAttribute act on
                // the node last returned by this call, not on the node created before the loop.
                root = gwan.__n2ab7e272dc05015599cbdde7(operatorNode, root);
                apgn(BitwiseAndOperandRule);
                ExpressionParser.EqualityNode right = ParseEquality();
                ParseDepthState.ghtp--;
                // The right operand is appended to the root produced for this operator, which is
                // why the reassignment must come first.
                gwan.AppendChild(root, right.GetFormat());
                result.operatorTarget = new PairNode(BinaryOperator.BitwiseAnd, result.operatorTarget, right.nameSource);
            }
            result.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
            result.SetFormat(gwan.UnwrapNode(root));
            gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        } catch (ResolutionException error) {
            __n818ded93a1d9589ccb44e978(error);
            __n1633cf00fcca09e111911360(innerNode, error);
            // On error, operatorTarget keeps the value tree built so far, and the format becomes
            // the error node.
            result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), error));
        }
        return result;
    }
    /// <summary>
    /// ParseBitwiseAndNoIn is the NoIn counterpart of ParseBitwiseAnd. It takes its operands from
    /// ParseEqualityNoIn, rebuilds root per operator in the same way, and stores its value tree in
    /// valueTarget, which ParseBitwiseXorNoIn reads.
    /// </summary>
    private ExpressionParser.BitwiseAndNoInNode ParseBitwiseAndNoIn() {
        ExpressionParser.BitwiseAndNoInNode result = new ExpressionParser.BitwiseAndNoInNode();
        result.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
        INode root = null;
        try {
            root = gwan.__nef1150d59ecea0ae25ab4adc();
            apgn(BitwiseAndNoInStartRule);
            ExpressionParser.ElementNode left = ParseEqualityNoIn();
            ParseDepthState.ghtp--;
            gwan.AppendChild(root, left.GetFormat());
            // elementTarget is the field that ParseEqualityNoIn fills.
            result.valueTarget = left.elementTarget;
            while (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 7) {
                IRankedItem operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 7, BitwiseAndNoInRule);
                INode operatorNode = gwan.CreateNodeFromToken(operatorToken);
                // As in ParseBitwiseAnd, root is replaced for every operator before the right
                // operand is appended.
                root = gwan.__n2ab7e272dc05015599cbdde7(operatorNode, root);
                apgn(BitwiseAndNoInOperandRule);
                ExpressionParser.ElementNode right = ParseEqualityNoIn();
                ParseDepthState.ghtp--;
                gwan.AppendChild(root, right.GetFormat());
                result.valueTarget = new PairNode(BinaryOperator.BitwiseAnd, result.valueTarget, right.elementTarget);
            }
            result.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
            result.SetFormat(gwan.UnwrapNode(root));
            gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        } catch (ResolutionException error) {
            __n818ded93a1d9589ccb44e978(error);
            __n1633cf00fcca09e111911360(innerNode, error);
            result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), error));
        }
        return result;
    }
    /// <summary>
    /// ParseBitwiseXor works like ParseBitwiseAnd one level up. Its operands are ParseBitwiseAnd
    /// results and the loop runs on token type 168. Each pass replaces root with the node returned
    /// for the new operator and extends nameSource with a BitwiseXOr PairNode. Since the AND
    /// operands are complete before XOR is seen, a ^ b &amp; c becomes PairNode(BitwiseXOr, a,
    /// PairNode(BitwiseAnd, b, c)).
    /// </summary>
    private ExpressionParser.BitwiseXorNode ParseBitwiseXor() {
        ExpressionParser.BitwiseXorNode result = new ExpressionParser.BitwiseXorNode();
        result.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
        INode root = null;
        try {
            root = gwan.__nef1150d59ecea0ae25ab4adc();
            // The rule passed to apgn here is gwhe; its pairing with the ghtp decrement below is
            // the same as elsewhere.
            apgn(gwhe);
            ExpressionParser.BitwiseAndNode left = ParseBitwiseAnd();
            ParseDepthState.ghtp--;
            gwan.AppendChild(root, left.GetFormat());
            // operatorTarget is the field that ParseBitwiseAnd fills.
            result.nameSource = left.operatorTarget;
            while (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 168) {
                IRankedItem operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 168, BitwiseXorRule);
                INode operatorNode = gwan.CreateNodeFromToken(operatorToken);
                root = gwan.__n2ab7e272dc05015599cbdde7(operatorNode, root);
                apgn(BitwiseXorOperandRule);
                ExpressionParser.BitwiseAndNode right = ParseBitwiseAnd();
                ParseDepthState.ghtp--;
                gwan.AppendChild(root, right.GetFormat());
                // A run of XOR operators folds left: a ^ b ^ c gives PairNode(BitwiseXOr,
                // PairNode(BitwiseXOr, a, b), c).
                result.nameSource = new PairNode(BinaryOperator.BitwiseXOr, result.nameSource, right.operatorTarget);
            }
            result.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
            result.SetFormat(gwan.UnwrapNode(root));
            gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        } catch (ResolutionException error) {
            __n818ded93a1d9589ccb44e978(error);
            __n1633cf00fcca09e111911360(innerNode, error);
            result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), error));
        }
        return result;
    }
    /// <summary>
    /// ParseBitwiseXorNoIn is the XOR level of the NoIn chain. It takes ParseBitwiseAndNoIn
    /// operands, uses the same root replacement, and keeps its value in nameSource for
    /// ParseBitwiseOrNoIn.
    /// </summary>
    private ExpressionParser.BitwiseXorNoInNode ParseBitwiseXorNoIn() {
        ExpressionParser.BitwiseXorNoInNode result = new ExpressionParser.BitwiseXorNoInNode();
        result.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
        INode root = null;
        try {
            root = gwan.__nef1150d59ecea0ae25ab4adc();
            apgn(BitwiseXorNoInStartRule);
            ExpressionParser.BitwiseAndNoInNode left = ParseBitwiseAndNoIn();
            ParseDepthState.ghtp--;
            gwan.AppendChild(root, left.GetFormat());
            // valueTarget is the field that ParseBitwiseAndNoIn fills.
            result.nameSource = left.valueTarget;
            while (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 168) {
                IRankedItem operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 168, BitwiseXorNoInRule);
                INode operatorNode = gwan.CreateNodeFromToken(operatorToken);
                root = gwan.__n2ab7e272dc05015599cbdde7(operatorNode, root);
                apgn(BitwiseXorNoInOperandRule);
                ExpressionParser.BitwiseAndNoInNode right = ParseBitwiseAndNoIn();
                ParseDepthState.ghtp--;
                gwan.AppendChild(root, right.GetFormat());
                // XOR operators fold left here just as they do in ParseBitwiseXor.
                result.nameSource = new PairNode(BinaryOperator.BitwiseXOr, result.nameSource, right.valueTarget);
            }
            result.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
            result.SetFormat(gwan.UnwrapNode(root));
            gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        } catch (ResolutionException error) {
            __n818ded93a1d9589ccb44e978(error);
            __n1633cf00fcca09e111911360(innerNode, error);
            result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), error));
        }
        return result;
    }
    /// <summary>
    /// ParseBitwiseOr is the outermost level in this file. It joins ParseBitwiseXor operands with
    /// token type 113, rebuilds root per operator, and stores its value tree in IndexBase. Below
    /// it, each operand passes through Xor, And, Equality, Relational and Shift in that order, so a
    /// | b ^ c gives PairNode(BitwiseOr, a, PairNode(BitwiseXOr, b, c)).
    /// </summary>
    private ExpressionParser.BitwiseOrNode ParseBitwiseOr() {
        ExpressionParser.BitwiseOrNode result = new ExpressionParser.BitwiseOrNode();
        result.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
        INode root = null;
        try {
            root = gwan.__nef1150d59ecea0ae25ab4adc();
            apgn(BitwiseOrStartRule);
            ExpressionParser.BitwiseXorNode left = ParseBitwiseXor();
            ParseDepthState.ghtp--;
            gwan.AppendChild(root, left.GetFormat());
            // This method reads nameSource from the BitwiseXorNode and stores its own value in
            // IndexBase.
            result.IndexBase = left.nameSource;
            while (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 113) {
                IRankedItem operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 113, BitwiseOrRule);
                INode operatorNode = gwan.CreateNodeFromToken(operatorToken);
                root = gwan.__n2ab7e272dc05015599cbdde7(operatorNode, root);
                apgn(BitwiseOrOperandRule);
                ExpressionParser.BitwiseXorNode right = ParseBitwiseXor();
                ParseDepthState.ghtp--;
                gwan.AppendChild(root, right.GetFormat());
                // A run of OR operators folds left: a | b | c gives PairNode(BitwiseOr,
                // PairNode(BitwiseOr, a, b), c).
                result.IndexBase = new PairNode(BinaryOperator.BitwiseOr, result.IndexBase, right.nameSource);
            }
            result.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
            result.SetFormat(gwan.UnwrapNode(root));
            gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        } catch (ResolutionException error) {
            __n818ded93a1d9589ccb44e978(error);
            __n1633cf00fcca09e111911360(innerNode, error);
            result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), error));
        }
        return result;
    }
    /// <summary>
    /// ParseBitwiseOrNoIn is the top of the NoIn chain. Every level below it calls only NoIn
    /// methods, so no In operator is consumed anywhere beneath this call. Its value tree is kept in
    /// nameSource.
    /// </summary>
    private ExpressionParser.BitwiseOrNoInNode ParseBitwiseOrNoIn() {
        ExpressionParser.BitwiseOrNoInNode result = new ExpressionParser.BitwiseOrNoInNode();
        result.SetPrimaryValue(innerNode.__nac31369518414f91501dcc1c(1));
        INode root = null;
        try {
            root = gwan.__nef1150d59ecea0ae25ab4adc();
            apgn(BitwiseOrNoInStartRule);
            ExpressionParser.BitwiseXorNoInNode left = ParseBitwiseXorNoIn();
            ParseDepthState.ghtp--;
            gwan.AppendChild(root, left.GetFormat());
            // Here both the child and the result use a field named nameSource.
            result.nameSource = left.nameSource;
            while (innerNode.__ne0ac0facaf7ba6b9eff0ec27(1) == 113) {
                IRankedItem operatorToken = (IRankedItem)__n26480125a8969983427dba08(innerNode, 113, BitwiseOrNoInRule);
                INode operatorNode = gwan.CreateNodeFromToken(operatorToken);
                root = gwan.__n2ab7e272dc05015599cbdde7(operatorNode, root);
                apgn(BitwiseOrNoInOperandRule);
                ExpressionParser.BitwiseXorNoInNode right = ParseBitwiseXorNoIn();
                ParseDepthState.ghtp--;
                gwan.AppendChild(root, right.GetFormat());
                result.nameSource = new PairNode(BinaryOperator.BitwiseOr, result.nameSource, right.nameSource);
            }
            // As in the other methods, the -1 read and SetAttribute happen only on the success
            // path; on a ResolutionException the catch builds the format node instead.
            result.SetSecondaryValue(innerNode.__nac31369518414f91501dcc1c(-1));
            result.SetFormat(gwan.UnwrapNode(root));
            gwan.SetAttribute(result.GetFormat(), (IRankedItem)result.GetPrimaryValue(), (IRankedItem)result.GetSecondaryValue());
        } catch (ResolutionException error) {
            __n818ded93a1d9589ccb44e978(error);
            __n1633cf00fcca09e111911360(innerNode, error);
            result.SetFormat(gwan.CreateNodeFromParts(innerNode, (IRankedItem)result.GetPrimaryValue(), innerNode.__nac31369518414f91501dcc1c(-1), error));
        }
        return result;
    }
}
