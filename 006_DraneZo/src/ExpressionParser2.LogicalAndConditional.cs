internal sealed partial class ExpressionParser2 : ProxyNode {
    /// <summary>
    /// Parses one or more ParseBitwiseOr operands separated by kind-84 tokens and returns both a
    /// syntax tree (through SetValue) and a semantic symbol in Link31. With a single operand,
    /// Link31 is simply that operand's Symbol and no BinaryNode is created.
    /// </summary>
    private ExpressionParser2.Cell31 ParseConjunction() {
        ExpressionParser2.Cell31 result;
        result = new ExpressionParser2.Cell31();
        result.First = Input.LookToken(1);
        Checkpoint root = null;
        ExpressionParser2.BitwiseOrResult left, right;
        ILayoutSettings token = null;
        left = null;
        right = null;
        Checkpoint node = null;
        try {
            // The tree starts as a nil root that the first operand is attached under. Each
            // operator later replaces it through BecomeRoot, so root always holds the tree built
            // so far.
            root = ActiveBuffer.CreateNil();
            PushFollowSet(CodeDescriptor151);
            // Every sub-rule call in this file sits between a PushFollowSet before it and a
            // NestingTracker.Depth decrement after it. Keep the two together when adding or moving
            // a call.
            left = ParseBitwiseOr();
            NestingTracker.Depth--;
            ActiveBuffer.AddChild(root, left.Syntax());
            result.Link31 = left.Symbol;
            // The loop runs once per kind-84 token. Input "a 84 b 84 c" makes two passes, and the
            // loop stops at the first token of any other kind.
            while (Input.ReadInt(1) == 84) {
                token = (ILayoutSettings)Match(Input, 84, CodeDescriptor152);
                node = ActiveBuffer.CreateNode(token);
                // BecomeRoot is given the new operator node and the current tree, and its return
                // is kept as the new root. This is how the operator is placed above the operands
                // parsed before it.
                root = ActiveBuffer.BecomeRoot(node, root);
                PushFollowSet(CodeDescriptor153);
                right = ParseBitwiseOr();
                NestingTracker.Depth--;
                ActiveBuffer.AddChild(root, right.Syntax());
                // The fold is left-associative. For a, b and c, the first pass gives And(a,b) and
                // the second gives And(And(a,b),c).
                result.Link31 = new BinaryNode(BinaryOperator2.And, result.Link31, right.Symbol);
            }
            // LookToken(-1) is the last token consumed, so First and Second bracket exactly the
            // span this rule read. SetTokenBoundaries records that span on the post-processed
            // tree.
            result.Second = Input.LookToken(-1);
            result.SetValue(ActiveBuffer.RulePostProcessing(root));
            ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex) {
            // Only ParseException is caught here. The error is reported, Synchronize
            // resynchronises the input, and the tree becomes an ErrorNode from First to the last
            // consumed token. The symbol field keeps whatever was built before the failure.
            Report(ex);
            Synchronize(Input, ex);
            result.SetValue(ActiveBuffer.ErrorNode(Input, (ILayoutSettings)result.First, Input.LookToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// Follows the same steps as ParseConjunction but builds its operands with ParseBitwiseOrNoIn.
    /// Its result feeds ParseDisjunctionOfRelations, so the "OfRelations" rules form a separate
    /// chain beside the plain one.
    /// </summary>
    private ExpressionParser2.Cell16 ParseConjunctionOfRelations() {
        ExpressionParser2.Cell16 result;
        result = new ExpressionParser2.Cell16();
        result.First = Input.LookToken(1);
        Checkpoint root = null;
        ExpressionParser2.BitwiseOrNoInResult left, right;
        ILayoutSettings token = null;
        left = null;
        right = null;
        Checkpoint node = null;
        try {
            root = ActiveBuffer.CreateNil();
            PushFollowSet(CodeDescriptor154);
            left = ParseBitwiseOrNoIn();
            NestingTracker.Depth--;
            ActiveBuffer.AddChild(root, left.Syntax());
            result.Link16 = left.Symbol;
            // Same kind-84 loop as in ParseConjunction. Each extra operand wraps the accumulated
            // Link16 in a left-nested And BinaryNode.
            while (Input.ReadInt(1) == 84) {
                token = (ILayoutSettings)Match(Input, 84, CodeDescriptor155);
                node = ActiveBuffer.CreateNode(token);
                root = ActiveBuffer.BecomeRoot(node, root);
                PushFollowSet(CodeDescriptor156);
                right = ParseBitwiseOrNoIn();
                NestingTracker.Depth--;
                ActiveBuffer.AddChild(root, right.Syntax());
                result.Link16 = new BinaryNode(BinaryOperator2.And, result.Link16, right.Symbol);
            }
            result.Second = Input.LookToken(-1);
            result.SetValue(ActiveBuffer.RulePostProcessing(root));
            ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex) {
            Report(ex);
            Synchronize(Input, ex);
            result.SetValue(ActiveBuffer.ErrorNode(Input, (ILayoutSettings)result.First, Input.LookToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// Parses ParseConjunction results separated by kind-90 tokens and folds them into Or
    /// BinaryNodes in Link39. Because each operand is a full conjunction, And binds tighter than Or
    /// here.
    /// </summary>
    private ExpressionParser2.Cell39 ParseDisjunction() {
        ExpressionParser2.Cell39 result;
        result = new ExpressionParser2.Cell39();
        result.First = Input.LookToken(1);
        Checkpoint root = null;
        ExpressionParser2.Cell31 left, right;
        ILayoutSettings token = null;
        left = null;
        right = null;
        Checkpoint node = null;
        try {
            root = ActiveBuffer.CreateNil();
            PushFollowSet(CodeDescriptor157);
            left = ParseConjunction();
            NestingTracker.Depth--;
            ActiveBuffer.AddChild(root, left.GetValue());
            result.Link39 = left.Link31;
            // Worked example: "a 84 b 90 c" first parses And(a,b) as one conjunction, and then the
            // loop produces Or(And(a,b), c).
            while (Input.ReadInt(1) == 90) {
                token = (ILayoutSettings)Match(Input, 90, CodeDescriptor158);
                node = ActiveBuffer.CreateNode(token);
                root = ActiveBuffer.BecomeRoot(node, root);
                PushFollowSet(CodeDescriptor159);
                right = ParseConjunction();
                NestingTracker.Depth--;
                ActiveBuffer.AddChild(root, right.GetValue());
                result.Link39 = new BinaryNode(BinaryOperator2.Or, result.Link39, right.Link31);
            }
            result.Second = Input.LookToken(-1);
            result.SetValue(ActiveBuffer.RulePostProcessing(root));
            ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex) {
            Report(ex);
            Synchronize(Input, ex);
            result.SetValue(ActiveBuffer.ErrorNode(Input, (ILayoutSettings)result.First, Input.LookToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// The "OfRelations" counterpart of ParseDisjunction, built on ParseConjunctionOfRelations. Its
    /// result type stores the tree through SetSyntax and the symbol in Symbol, not in SetValue and
    /// a Link field.
    /// </summary>
    private ExpressionParser2.DisjunctionRelResult ParseDisjunctionOfRelations() {
        ExpressionParser2.DisjunctionRelResult result;
        result = new ExpressionParser2.DisjunctionRelResult();
        result.First = Input.LookToken(1);
        Checkpoint root = null;
        ExpressionParser2.Cell16 left, right;
        ILayoutSettings token = null;
        left = null;
        right = null;
        Checkpoint node = null;
        try {
            root = ActiveBuffer.CreateNil();
            PushFollowSet(CodeDescriptor160);
            left = ParseConjunctionOfRelations();
            NestingTracker.Depth--;
            ActiveBuffer.AddChild(root, left.GetValue());
            result.Symbol = left.Link16;
            // Each kind-90 token adds a conjunction on the right. The accumulated Symbol becomes
            // the left side of a new Or BinaryNode, giving a left-nested chain.
            while (Input.ReadInt(1) == 90) {
                token = (ILayoutSettings)Match(Input, 90, CodeDescriptor161);
                node = ActiveBuffer.CreateNode(token);
                root = ActiveBuffer.BecomeRoot(node, root);
                PushFollowSet(CodeDescriptor162);
                right = ParseConjunctionOfRelations();
                NestingTracker.Depth--;
                ActiveBuffer.AddChild(root, right.GetValue());
                result.Symbol = new BinaryNode(BinaryOperator2.Or, result.Symbol, right.Link16);
            }
            result.Second = Input.LookToken(-1);
            result.SetSyntax(ActiveBuffer.RulePostProcessing(root));
            ActiveBuffer.SetTokenBoundaries(result.Syntax(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex) {
            Report(ex);
            Synchronize(Input, ex);
            result.SetSyntax(ActiveBuffer.ErrorNode(Input, (ILayoutSettings)result.First, Input.LookToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// Parses a disjunction optionally followed by a two-branch conditional. Without a kind-124
    /// token, Link11 is just the disjunction's Link39.
    /// </summary>
    private ExpressionParser2.Cell11 ParseConditional() {
        ExpressionParser2.Cell11 result;
        result = new ExpressionParser2.Cell11();
        result.First = Input.LookToken(1);
        Checkpoint root = null;
        ExpressionParser2.Cell39 condition;
        ExpressionParser2.ArgumentNode whenTrue, whenFalse;
        ILayoutSettings token = null;
        condition = null;
        whenTrue = null;
        whenFalse = null;
        Checkpoint node = null;
        try {
            root = ActiveBuffer.CreateNil();
            PushFollowSet(CodeDescriptor163);
            condition = ParseDisjunction();
            NestingTracker.Depth--;
            ActiveBuffer.AddChild(root, condition.GetValue());
            result.Link11 = condition.Link39;
            // This is a single if, not a loop. A second kind-124 token after the false branch is
            // not taken here, although each branch goes through ParseRelational2, which calls
            // ParseConditional again, so nesting happens inside the branches.
            if (Input.ReadInt(1) == 124) {
                token = (ILayoutSettings)Match(Input, 124, CodeDescriptor164);
                node = ActiveBuffer.CreateNode(token);
                root = ActiveBuffer.BecomeRoot(node, root);
                PushFollowSet(CodeDescriptor165);
                whenTrue = ParseRelational2();
                NestingTracker.Depth--;
                ActiveBuffer.AddChild(root, whenTrue.GetValue());
                // The kind-27 separator is required: Match is used rather than a test, so a
                // different token fails this rule. Unlike the kind-124 token, it is never turned
                // into a tree node.
                token = (ILayoutSettings)Match(Input, 27, CodeDescriptor166);
                PushFollowSet(CodeDescriptor167);
                whenFalse = ParseRelational2();
                NestingTracker.Depth--;
                ActiveBuffer.AddChild(root, whenFalse.GetValue());
                // For "c 124 x 27 y" the symbol becomes ConditionalNode(c, x, y). The condition is
                // the disjunction symbol, and the branches are the Link10 symbols from
                // ParseRelational2.
                result.Link11 = new ConditionalNode(condition.Link39, whenTrue.Link10, whenFalse.Link10);
            }
            result.Second = Input.LookToken(-1);
            result.SetValue(ActiveBuffer.RulePostProcessing(root));
            ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex) {
            Report(ex);
            Synchronize(Input, ex);
            result.SetValue(ActiveBuffer.ErrorNode(Input, (ILayoutSettings)result.First, Input.LookToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// Mirrors ParseConditional on the "OfRelations" chain. The condition comes from
    /// ParseDisjunctionOfRelations, and both branches come from ParseRelationalChain, which
    /// recurses back into this method.
    /// </summary>
    private ExpressionParser2.Cell44 ParseConditionalOfRelations() {
        ExpressionParser2.Cell44 result;
        result = new ExpressionParser2.Cell44();
        result.First = Input.LookToken(1);
        Checkpoint root = null;
        ExpressionParser2.DisjunctionRelResult condition;
        ExpressionParser2.Cell05 whenTrue, whenFalse;
        ILayoutSettings token = null;
        condition = null;
        whenTrue = null;
        whenFalse = null;
        Checkpoint node = null;
        try {
            root = ActiveBuffer.CreateNil();
            PushFollowSet(CodeDescriptor168);
            condition = ParseDisjunctionOfRelations();
            NestingTracker.Depth--;
            ActiveBuffer.AddChild(root, condition.Syntax());
            result.Link44 = condition.Symbol;
            if (Input.ReadInt(1) == 124) {
                token = (ILayoutSettings)Match(Input, 124, CodeDescriptor169);
                node = ActiveBuffer.CreateNode(token);
                root = ActiveBuffer.BecomeRoot(node, root);
                PushFollowSet(CodeDescriptor170);
                whenTrue = ParseRelationalChain();
                NestingTracker.Depth--;
                ActiveBuffer.AddChild(root, whenTrue.GetValue());
                token = (ILayoutSettings)Match(Input, 27, CodeDescriptor171);
                PushFollowSet(CodeDescriptor172);
                whenFalse = ParseRelationalChain();
                NestingTracker.Depth--;
                ActiveBuffer.AddChild(root, whenFalse.GetValue());
                result.Link44 = new ConditionalNode(condition.Symbol, whenTrue.Link05, whenFalse.Link05);
            }
            result.Second = Input.LookToken(-1);
            result.SetValue(ActiveBuffer.RulePostProcessing(root));
            ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex) {
            Report(ex);
            Synchronize(Input, ex);
            result.SetValue(ActiveBuffer.ErrorNode(Input, (ILayoutSettings)result.First, Input.LookToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// Parses a conditional and, when a combinator token follows and ShouldSkipNode accepts the
    /// left symbol, joins it with a further ParseRelational2 result into a SelectorGroup. Otherwise
    /// Link10 stays the plain conditional symbol and the group is discarded.
    /// </summary>
    private ExpressionParser2.ArgumentNode ParseRelational2() {
        ExpressionParser2.ArgumentNode result;
        result = new ExpressionParser2.ArgumentNode();
        result.First = Input.LookToken(1);
        Checkpoint root = null;
        ExpressionParser2.Cell11 left = null;
        ExpressionParser2.Cell08 combinator = null;
        SelectorGroup group = new SelectorGroup();
        ExpressionParser2.ArgumentNode right = null;
        object[] args = new object[1];
        try {
            root = ActiveBuffer.CreateNil();
            PushFollowSet(CodeDescriptor173);
            left = ParseConditional();
            NestingTracker.Depth--;
            ActiveBuffer.AddChild(root, left.GetValue());
            group.Left(left.Link11);
            result.Link10 = left.Link11;
            bool combined = false;
            // The twelve kinds listed here are the same set that ParsePrimary2 accepts, so any
            // token that passes this switch can be consumed as the combinator below.
            switch (Input.ReadInt(1)) {
                case 6:
                case 8:
                case 11:
                case 40:
                case 96:
                case 98:
                case 114:
                case 135:
                case 138:
                case 140:
                case 147:
                case 169:
                    Input.ReadInt(2);
                    // combined is true only when the next token is one of those kinds and
                    // ShouldSkipNode returns true for the left symbol. The args array is passed
                    // along with the symbol on both calls.
                    combined = ShouldSkipNode(left.Link11, args);
                    break;
            }
            if (combined) {
                if (!ShouldSkipNode(left.Link11, args)) {
                    // ShouldSkipNode is checked a second time before the combinator is consumed. A
                    // false result throws NamedPair with messages taken from StringTable5, and the
                    // catch below handles it only if it is a ParseException.
                    throw new NamedPair((IBufferCursor)Input, StringTable5.Lookup(-844376040), StringTable5.Lookup(-844376003));
                }
                PushFollowSet(CodeDescriptor174);
                combinator = ParsePrimary2();
                NestingTracker.Depth--;
                // The combinator's tree becomes the root above the left operand, in the same way
                // the operator tokens do in the binary rules.
                root = ActiveBuffer.BecomeRoot(combinator.GetValue(), root);
                // The combinator's kind comes from the source text between its First and Second
                // tokens, which is passed through ParseKindName. A null combinator passes null
                // instead.
                group.Combinator(ParseKindName(combinator != null ? Input.GetText((ILayoutSettings)combinator.First, (ILayoutSettings)combinator.Second) : null));
                PushFollowSet(CodeDescriptor175);
                // The recursion makes chains right-nested: "a X b Y c" yields group(a, X, group(b,
                // Y, c)), because the right side is a whole ParseRelational2 result.
                right = ParseRelational2();
                NestingTracker.Depth--;
                ActiveBuffer.AddChild(root, right.GetValue());
                group.Right(right.Link10);
                result.Link10 = group;
            }
            result.Second = Input.LookToken(-1);
            result.SetValue(ActiveBuffer.RulePostProcessing(root));
            ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex) {
            Report(ex);
            Synchronize(Input, ex);
            result.SetValue(ActiveBuffer.ErrorNode(Input, (ILayoutSettings)result.First, Input.LookToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// Accepts exactly one token of the twelve combinator kinds and wraps it as a single-node tree.
    /// Any other kind throws ExpressionWrapper with a null kind.
    /// </summary>
    private ExpressionParser2.Cell08 ParsePrimary2() {
        ExpressionParser2.Cell08 result;
        result = new ExpressionParser2.Cell08();
        result.First = Input.LookToken(1);
        Checkpoint root = null;
        ILayoutSettings token = null;
        try {
            root = ActiveBuffer.CreateNil();
            // The token is captured with LookToken(1) before Input.Clear() runs, so the node is
            // built from the token that was current on entry.
            token = Input.LookToken(1);
            switch (Input.ReadInt(1)) {
                case 6:
                case 8:
                case 11:
                case 40:
                case 96:
                case 98:
                case 114:
                case 135:
                case 138:
                case 140:
                case 147:
                case 169:
                    Input.Clear();
                    ActiveBuffer.AddChild(root, ActiveBuffer.CreateNode(token));
                    // NestingTracker.Failed is reset only on this success path. The default branch
                    // throws without touching it.
                    NestingTracker.Failed = false;
                    result.Second = Input.LookToken(-1);
                    result.SetValue(ActiveBuffer.RulePostProcessing(root));
                    ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
                    break;
                default:
                    throw new ExpressionWrapper((TokenKind5)null, (IBufferCursor)Input);
            }
        }
        catch (ParseException ex) {
            Report(ex);
            Synchronize(Input, ex);
            result.SetValue(ActiveBuffer.ErrorNode(Input, (ILayoutSettings)result.First, Input.LookToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// The "OfRelations" form of ParseRelational2. It chains ParseConditionalOfRelations results
    /// through ParsePrimary2 combinators into right-nested SelectorGroups, with the same double
    /// ShouldSkipNode check.
    /// </summary>
    private ExpressionParser2.Cell05 ParseRelationalChain() {
        ExpressionParser2.Cell05 result;
        result = new ExpressionParser2.Cell05();
        result.First = Input.LookToken(1);
        Checkpoint root = null;
        ExpressionParser2.Cell44 left = null;
        ExpressionParser2.Cell08 combinator = null;
        SelectorGroup group = new SelectorGroup();
        ExpressionParser2.Cell05 right = null;
        object[] args = new object[1];
        try {
            root = ActiveBuffer.CreateNil();
            PushFollowSet(CodeDescriptor177);
            left = ParseConditionalOfRelations();
            NestingTracker.Depth--;
            ActiveBuffer.AddChild(root, left.GetValue());
            // The left symbol is stored both as the group's left side and as the provisional
            // Link05. Link05 is overwritten with the group only when a combinator is consumed.
            group.Left(result.Link05 = left != null ? left.Link44 : null);
            bool combined = false;
            switch (Input.ReadInt(1)) {
                case 6:
                case 8:
                case 11:
                case 40:
                case 96:
                case 98:
                case 114:
                case 135:
                case 138:
                case 140:
                case 147:
                case 169:
                    Input.ReadInt(2);
                    combined = ShouldSkipNode(left.Link44, args);
                    break;
            }
            if (combined) {
                if (!ShouldSkipNode(left.Link44, args)) {
                    // Uses a different StringTable5 key for the first message than
                    // ParseRelational2, but the same key for the second.
                    throw new NamedPair((IBufferCursor)Input, StringTable5.Lookup(-844375826), StringTable5.Lookup(-844376003));
                }
                PushFollowSet(CodeDescriptor178);
                combinator = ParsePrimary2();
                NestingTracker.Depth--;
                root = ActiveBuffer.BecomeRoot(combinator.GetValue(), root);
                group.Combinator(ParseKindName(combinator != null ? Input.GetText((ILayoutSettings)combinator.First, (ILayoutSettings)combinator.Second) : null));
                PushFollowSet(CodeDescriptor179);
                right = ParseRelationalChain();
                NestingTracker.Depth--;
                ActiveBuffer.AddChild(root, right.GetValue());
                group.Right(right.Link05);
                result.Link05 = group;
            }
            result.Second = Input.LookToken(-1);
            result.SetValue(ActiveBuffer.RulePostProcessing(root));
            ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex) {
            Report(ex);
            Synchronize(Input, ex);
            result.SetValue(ActiveBuffer.ErrorNode(Input, (ILayoutSettings)result.First, Input.LookToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// Parses one or more ParseRelational2 items separated by kind-28 tokens. One item leaves
    /// Link02 as that item's symbol, while two or more replace it with an ItemSet holding all of
    /// them in order.
    /// </summary>
    private ExpressionParser2.ValueResult ParseExpressionList() {
        ExpressionParser2.ValueResult result;
        result = new ExpressionParser2.ValueResult();
        result.First = Input.LookToken(1);
        Checkpoint root = null;
        ExpressionParser2.ArgumentNode head;
        ExpressionParser2.ArgumentNode next;
        ILayoutSettings token = null;
        head = null;
        next = null;
        Checkpoint node = null;
        ItemSet items = new ItemSet();
        try {
            root = ActiveBuffer.CreateNil();
            PushFollowSet(CodeDescriptor180);
            head = ParseRelational2();
            NestingTracker.Depth--;
            ActiveBuffer.AddChild(root, head.GetValue());
            result.Link02 = head.Link10;
            while (Input.ReadInt(1) == 28) {
                token = (ILayoutSettings)Match(Input, 28, bvod);
                node = ActiveBuffer.CreateNode(token);
                // Unlike the kind-27 token in ParseConditional, each separator is kept as a child
                // node, so the tree alternates items and separators.
                ActiveBuffer.AddChild(root, node);
                // The head is moved into the ItemSet only on the first separator. For "a 28 b 28
                // c" the set ends as [a, b, c], while a lone "a" leaves Link02 equal to a.
                if (items.GetItems().Count == 0) {
                    items.GetItems().Add((ItemBase3)result.Link02);
                    result.Link02 = items;
                }
                PushFollowSet(CodeDescriptor182);
                next = ParseRelational2();
                NestingTracker.Depth--;
                ActiveBuffer.AddChild(root, next.GetValue());
                // Each item symbol is cast to ItemBase3. A symbol of another type raises
                // InvalidCastException, which the ParseException handler does not catch.
                items.GetItems().Add((ItemBase3)next.Link10);
            }
            result.Second = Input.LookToken(-1);
            result.SetValue(ActiveBuffer.RulePostProcessing(root));
            ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex) {
            Report(ex);
            Synchronize(Input, ex);
            result.SetValue(ActiveBuffer.ErrorNode(Input, (ILayoutSettings)result.First, Input.LookToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// The same list-building logic as ParseExpressionList, applied to ParseRelationalChain items,
    /// with the result stored in Link38.
    /// </summary>
    private ExpressionParser2.Cell38 ParseExpressionListOfRelations() {
        ExpressionParser2.Cell38 result;
        result = new ExpressionParser2.Cell38();
        result.First = Input.LookToken(1);
        Checkpoint root = null;
        ExpressionParser2.Cell05 head;
        ExpressionParser2.Cell05 next;
        ILayoutSettings token = null;
        head = null;
        next = null;
        Checkpoint node = null;
        ItemSet items = new ItemSet();
        try {
            root = ActiveBuffer.CreateNil();
            PushFollowSet(CodeDescriptor183);
            head = ParseRelationalChain();
            NestingTracker.Depth--;
            ActiveBuffer.AddChild(root, head.GetValue());
            result.Link38 = head.Link05;
            while (Input.ReadInt(1) == 28) {
                token = (ILayoutSettings)Match(Input, 28, bvog);
                node = ActiveBuffer.CreateNode(token);
                ActiveBuffer.AddChild(root, node);
                if (items.GetItems().Count == 0) {
                    items.GetItems().Add((ItemBase3)result.Link38);
                    result.Link38 = items;
                }
                PushFollowSet(CodeDescriptor185);
                next = ParseRelationalChain();
                NestingTracker.Depth--;
                ActiveBuffer.AddChild(root, next.GetValue());
                items.GetItems().Add((ItemBase3)next.Link05);
            }
            result.Second = Input.LookToken(-1);
            result.SetValue(ActiveBuffer.RulePostProcessing(root));
            ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex) {
            Report(ex);
            Synchronize(Input, ex);
            result.SetValue(ActiveBuffer.ErrorNode(Input, (ILayoutSettings)result.First, Input.LookToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// Matches exactly one token, chosen by the next token's kind, and returns it as a single-node
    /// tree. Any kind outside the five handled ones raises DiagnosticMessage.
    /// </summary>
    private ExpressionParser2.AtomResult ParseAtom() {
        ExpressionParser2.AtomResult result;
        result = new ExpressionParser2.AtomResult();
        result.First = Input.LookToken(1);
        Checkpoint root = null;
        int alt, next;
        // The offset is saved before any matching so that the kind-125 branch can rewind to it.
        int start = Input.GetOffset();
        // AttachPrecedingTrivia runs outside the try, so a ParseException it raises is not turned
        // into an ErrorNode here.
        AttachPrecedingTrivia(result);
        try {
            // Kinds up to 47 give alt 2 for -1, alt 4 for 47 and 0 otherwise. Kinds above 47 give
            // 3 for 125, 5 for 99, 1 for 133 and 0 otherwise. For example, 99 selects case 5, and
            // 10 falls to the default.
            switch ((alt = ((next = Input.ReadInt(1)) <= 47 ? ((next != -1) ? ((next == 47) ? 4 : 0) : 2) : ((next == 125) ? 3 : ((next == 99) ? 5 : ((next == 133) ? 1 : 0)))))) {
                case 1: {
                    root = ActiveBuffer.CreateNil();
                    ILayoutSettings token = (ILayoutSettings)Match(Input, 133, CodeDescriptor186);
                    Checkpoint node = ActiveBuffer.CreateNode(token);
                    ActiveBuffer.AddChild(root, node);
                    break;
                }
                case 2: {
                    root = ActiveBuffer.CreateNil();
                    ILayoutSettings token = (ILayoutSettings)Match(Input, -1, CodeDescriptor187);
                    Checkpoint node = ActiveBuffer.CreateNode(token);
                    ActiveBuffer.AddChild(root, node);
                    break;
                }
                case 3: {
                    root = ActiveBuffer.CreateNil();
                    ILayoutSettings token = (ILayoutSettings)Match(Input, 125, CodeDescriptor188);
                    Checkpoint node = ActiveBuffer.CreateNode(token);
                    ActiveBuffer.AddChild(root, node);
                    ((IBufferCursor)Input).SetOffset(start);
                    break;
                }
                case 4: {
                    root = ActiveBuffer.CreateNil();
                    ILayoutSettings token = (ILayoutSettings)Match(Input, 47, bvol);
                    Checkpoint node = ActiveBuffer.CreateNode(token);
                    ActiveBuffer.AddChild(root, node);
                    break;
                }
                case 5: {
                    root = ActiveBuffer.CreateNil();
                    ILayoutSettings token = (ILayoutSettings)Match(Input, 99, bvom);
                    Checkpoint node = ActiveBuffer.CreateNode(token);
                    ActiveBuffer.AddChild(root, node);
                    break;
                }
                default: {
                    DiagnosticMessage error;
                    // Alt 0 reaches here with an empty message, the code 56 and the current input.
                    // The throw leaves the try, and it becomes an ErrorNode only if
                    // DiagnosticMessage is a ParseException.
                    error = new DiagnosticMessage(string.Empty, 56, 0, (IBufferCursor)Input);
                    throw error;
                }
            }
            result.Second = Input.LookToken(-1);
            result.SetValue(ActiveBuffer.RulePostProcessing(root));
            ActiveBuffer.SetTokenBoundaries(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex) {
            Report(ex);
            Synchronize(Input, ex);
            result.SetValue(ActiveBuffer.ErrorNode(Input, (ILayoutSettings)result.First, Input.LookToken(-1), ex));
        }
        return result;
    }
}
