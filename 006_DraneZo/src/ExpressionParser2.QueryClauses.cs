internal sealed partial class ExpressionParser2 : ProxyNode {
    private ExpressionParser2.FromClause ParseFromClause() {
        ExpressionParser2.FromClause result = new ExpressionParser2.FromClause();
        // First is read at offset 1 before anything is matched, so it reflects where this rule
        // starts. It is set outside the try because the catch block also needs it to build the
        // error node.
        result.First = egac.__nc63089caef389b7f70d3717c(1);
        Checkpoint root = null;
        ExpressionParser2.ItemNode source;
        ExpressionParser2.ValueResult range;
        ILayoutSettings keywordToken = null;
        ILayoutSettings linkToken = null;
        ILayoutSettings openToken = null;
        ILayoutSettings closeToken = null;
        source = null;
        range = null;
        ExpressionParser2.AtomResult body = null;
        Checkpoint keywordNode = null;
        Checkpoint linkNode = null;
        Checkpoint openNode = null;
        Checkpoint closeNode = null;
        try {
            // root comes from __n6ba300ef2b60d61a93168e75 and is the parent passed to each
            // __n068ce42eb515c4377cb92e90 call below. Each matched token is first wrapped by
            // __n46ce73405cce94e00d9358c9, and tokens and sub-rule nodes are attached in the order
            // they are matched. At the end root is handed to __n9b4cbb65fb8e2cceb5411072 to get
            // the node stored with SetSyntax.
            root = ActiveBuffer.__n6ba300ef2b60d61a93168e75();
            // Match is given egac, the expected token type and a follow-set descriptor, and its
            // return is cast to ILayoutSettings. If any of the seven required pieces is missing or
            // out of order, the ParseException it raises goes to the catch below. The pieces are
            // type 41, a statement, type 165, type 91, an expression list, type 131 and an atom.
            keywordToken = (ILayoutSettings)Match(egac, 41, CodeDescriptor234);
            keywordNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(keywordToken);
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, keywordNode);
            // Each sub-rule call in this file is bracketed by PushFollowSet before it and one
            // decrement of NestingTracker.anjc after it returns. A new or moved sub-rule call
            // needs both lines.
            PushFollowSet(CodeDescriptor235);
            source = ParseStatement3();
            NestingTracker.anjc--;
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, source.Syntax());
            linkToken = (ILayoutSettings)Match(egac, 165, CodeDescriptor236);
            linkNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(linkToken);
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, linkNode);
            openToken = (ILayoutSettings)Match(egac, 91, CodeDescriptor237);
            openNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(openToken);
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, openNode);
            PushFollowSet(CodeDescriptor238);
            range = ParseExpressionList();
            NestingTracker.anjc--;
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, range.GetValue());
            closeToken = (ILayoutSettings)Match(egac, 131, CodeDescriptor239);
            closeNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(closeToken);
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, closeNode);
            PushFollowSet(CodeDescriptor240);
            body = ParseAtom();
            NestingTracker.anjc--;
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, body.GetValue());
            // FromRange takes the expression list's Link02 first and the statement second, the
            // reverse of the order they appear in the input.
            result.Statement = new FromRange(range != null ? range.Link02 : null, source != null ? source.Statement : null);
            // The token at offset -1 is read only after the last match and passed to
            // __n7529495bbddad5cc6e97b8c6. __n209ae26108619df0ebc4bc14 then gets the finished node
            // together with First and Second.
            result.__n7529495bbddad5cc6e97b8c6(egac.__nc63089caef389b7f70d3717c(-1));
            result.SetSyntax(ActiveBuffer.__n9b4cbb65fb8e2cceb5411072(root));
            ActiveBuffer.__n209ae26108619df0ebc4bc14(result.Syntax(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        } catch (ParseException ex) {
            // Report runs before Synchronize, and the offset -1 read for the error node happens
            // after both. The method returns result instead of rethrowing, so callers always get a
            // non-null object. Any field not reached before the throw is left null, which is why
            // callers guard fields such as Link02 and Statement.
            Report(ex);
            Synchronize(egac, ex);
            result.SetSyntax(ActiveBuffer.__n1fa20b5fb30f3837b63deb41(egac, (ILayoutSettings)result.First, egac.__nc63089caef389b7f70d3717c(-1), ex));
        }
        return result;
    }
    /// <summary>
    /// Parses type 165, type 91, an expression list, type 131 and a statement, then pairs the
    /// list's Link02 with the statement in a NodePair stored as Link45.
    /// </summary>
    private ExpressionParser2.Cell45 ParseWhereClause() {
        ExpressionParser2.Cell45 result = new ExpressionParser2.Cell45();
        result.First = egac.__nc63089caef389b7f70d3717c(1);
        Checkpoint root = null;
        ExpressionParser2.ValueResult condition;
        ExpressionParser2.ItemNode body;
        ILayoutSettings keywordToken = null;
        condition = null;
        body = null;
        Checkpoint keywordNode = null;
        try {
            root = ActiveBuffer.__n6ba300ef2b60d61a93168e75();
            keywordToken = (ILayoutSettings)Match(egac, 165, CodeDescriptor241);
            keywordNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(keywordToken);
            // The keyword node is not added as a child here, unlike in the from-form. root is
            // replaced by what __n8cb9f67b8d5fc330cc45e686 returns for the keyword node and the
            // old root, and every later child is attached to that returned node.
            root = ActiveBuffer.__n8cb9f67b8d5fc330cc45e686(keywordNode, root);
            // The type-91 and type-131 tokens are matched but their results are discarded, so only
            // the condition and body nodes are attached to root.
            _ = (ILayoutSettings)Match(egac, 91, CodeDescriptor242);
            PushFollowSet(CodeDescriptor243);
            condition = ParseExpressionList();
            NestingTracker.anjc--;
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, condition.GetValue());
            _ = (ILayoutSettings)Match(egac, 131, CodeDescriptor244);
            PushFollowSet(CodeDescriptor245);
            body = ParseStatement3();
            NestingTracker.anjc--;
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, body.Syntax());
            result.Link45 = new NodePair(condition != null ? condition.Link02 : null, body != null ? body.Statement : null);
            result.__n7529495bbddad5cc6e97b8c6(egac.__nc63089caef389b7f70d3717c(-1));
            result.SetValue(ActiveBuffer.__n9b4cbb65fb8e2cceb5411072(root));
            ActiveBuffer.__n209ae26108619df0ebc4bc14(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        } catch (ParseException ex) {
            Report(ex);
            Synchronize(egac, ex);
            result.SetValue(ActiveBuffer.__n1fa20b5fb30f3837b63deb41(egac, (ILayoutSettings)result.First, egac.__nc63089caef389b7f70d3717c(-1), ex));
        }
        return result;
    }
    /// <summary>
    /// Parses type 59, type 91, a term, type 131 and a statement. The term's Link20 becomes Link36,
    /// and the statement is passed to Link36 through __n804ab28d56a350198602f710 instead of being
    /// stored on result.
    /// </summary>
    private ExpressionParser2.BinaryResult ParseOrderClause() {
        ExpressionParser2.BinaryResult result = new ExpressionParser2.BinaryResult();
        result.First = egac.__nc63089caef389b7f70d3717c(1);
        Checkpoint root = null;
        ExpressionParser2.Cell20 term;
        ExpressionParser2.ItemNode body;
        ILayoutSettings keywordToken = null;
        term = null;
        body = null;
        Checkpoint keywordNode = null;
        try {
            root = ActiveBuffer.__n6ba300ef2b60d61a93168e75();
            keywordToken = (ILayoutSettings)Match(egac, 59, CodeDescriptor246);
            keywordNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(keywordToken);
            // Same keyword-rooted shape as the where-form: later children go under the node
            // returned for the keyword.
            root = ActiveBuffer.__n8cb9f67b8d5fc330cc45e686(keywordNode, root);
            _ = (ILayoutSettings)Match(egac, 91, CodeDescriptor247);
            PushFollowSet(CodeDescriptor248);
            term = ParseTerm();
            NestingTracker.anjc--;
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, term.GetValue());
            // Link36 is copied before type 131 and the body are matched. If a ParseException is
            // raised after this point, Link36 is already set but the body was never handed to it.
            result.Link36 = term.Link20;
            _ = (ILayoutSettings)Match(egac, 131, CodeDescriptor249);
            PushFollowSet(CodeDescriptor250);
            body = ParseStatement3();
            NestingTracker.anjc--;
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, body.Syntax());
            // Null-conditional: when the term came back with a null Link20, the statement is not
            // passed on, but body's node is still in the tree.
            result.Link36?.__n804ab28d56a350198602f710(body.Statement);
            result.__n7529495bbddad5cc6e97b8c6(egac.__nc63089caef389b7f70d3717c(-1));
            result.SetValue(ActiveBuffer.__n9b4cbb65fb8e2cceb5411072(root));
            ActiveBuffer.__n209ae26108619df0ebc4bc14(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        } catch (ParseException ex) {
            Report(ex);
            Synchronize(egac, ex);
            result.SetValue(ActiveBuffer.__n1fa20b5fb30f3837b63deb41(egac, (ILayoutSettings)result.First, egac.__nc63089caef389b7f70d3717c(-1), ex));
        }
        return result;
    }
    /// <summary>
    /// Picks one of three forms from one token of lookahead read with ReadInt(1). Type 161 selects
    /// the range series, type 133 the group clause, and any of the 24 listed types the span clause.
    /// The chosen sub-rule's product (Source, Literal or Link41) becomes Link20.
    /// </summary>
    private ExpressionParser2.Cell20 ParseTerm() {
        ExpressionParser2.Cell20 result = new ExpressionParser2.Cell20();
        result.First = egac.__nc63089caef389b7f70d3717c(1);
        Checkpoint root = null;
        ExpressionParser2.EleventhSlot rangeSeries = null;
        ExpressionParser2.SourceHolder span = null;
        ExpressionParser2.Cell41 group = null;
        try {
            int alternative;
            // Example: lookahead 91 is in the second list, so alternative 2 runs ParseSpanClause.
            // Lookahead 133 runs ParseGroupClause, whose first Match also expects 133, and 161 is
            // likewise the first token ParseRangeSeries matches.
            int lookahead = egac.ReadInt(1);
            switch (lookahead) {
            case 161:
                alternative = 1;
                break;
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
                // The same 24 types are written out again in ParseRangeSeries, ParseSpanClause and
                // ParseGroupClause before each optional bound. Those are separate literal copies,
                // so editing one list does not change the others.
                alternative = 2;
                break;
            case 133:
                alternative = 3;
                break;
            default:
                // Any other lookahead throws with an empty message and 65, before any root is
                // created or any sub-rule runs.
                DiagnosticMessage error = new DiagnosticMessage(string.Empty, 65, 0, (IBufferCursor)egac);
                throw error;
            }
            switch (alternative) {
            case 1:
                root = ActiveBuffer.__n6ba300ef2b60d61a93168e75();
                PushFollowSet(CodeDescriptor251);
                // Each sub-rule catches its own ParseException and still returns a result, so a
                // ParseException inside ParseRangeSeries does not reach this catch. Link20 then
                // receives whatever Source was left, possibly null.
                rangeSeries = ParseRangeSeries();
                NestingTracker.anjc--;
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, rangeSeries.GetSlotValue());
                result.Link20 = rangeSeries.Source;
                break;
            case 2:
                root = ActiveBuffer.__n6ba300ef2b60d61a93168e75();
                PushFollowSet(CodeDescriptor252);
                span = ParseSpanClause();
                NestingTracker.anjc--;
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, span.Syntax());
                result.Link20 = span.Literal;
                break;
            case 3:
                root = ActiveBuffer.__n6ba300ef2b60d61a93168e75();
                PushFollowSet(CodeDescriptor253);
                group = ParseGroupClause();
                NestingTracker.anjc--;
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, group.GetValue());
                result.Link20 = group.Link41;
                break;
            }
            result.__n7529495bbddad5cc6e97b8c6(egac.__nc63089caef389b7f70d3717c(-1));
            result.SetValue(ActiveBuffer.__n9b4cbb65fb8e2cceb5411072(root));
            ActiveBuffer.__n209ae26108619df0ebc4bc14(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        } catch (ParseException ex) {
            Report(ex);
            Synchronize(egac, ex);
            result.SetValue(ActiveBuffer.__n1fa20b5fb30f3837b63deb41(egac, (ILayoutSettings)result.First, egac.__nc63089caef389b7f70d3717c(-1), ex));
        }
        return result;
    }
    /// <summary>
    /// Parses type 161 and a first parameter, then one of two tails chosen by the next token. After
    /// type 76 it reads an expression list, and the result is a ScopeList given the list's Link02
    /// through bhfv. After 28 or 133 it reads more parameters, each preceded by type 28, then type
    /// 133, an optional lower bound, type 133 and an optional upper bound; the result is then a
    /// LiteralNode that receives the bounds through bjox and bjoz. On success, copies of the
    /// parameter texts are queued at the front of PendingDeclarations.
    /// </summary>
    private ExpressionParser2.EleventhSlot ParseRangeSeries() {
        int lowerLookahead, upperLookahead;
        Checkpoint root;
        ExpressionParser2.EleventhSlot result = new ExpressionParser2.EleventhSlot();
        result.First = egac.__nc63089caef389b7f70d3717c(1);
        root = null;
        ExpressionParser2.Cell35 parameter;
        ItemSet parameters;
        LiteralNode literal;
        ExpressionParser2.ValueResult value;
        ExpressionParser2.Cell35 nextParameter;
        ExpressionParser2.ValueResult lowerBound, upperBound;
        ScopeList scope;
        int alternative, lookahead;
        ConfigEntry2 entry, single;
        ILayoutSettings startToken = null;
        ILayoutSettings assignToken = null;
        ILayoutSettings commaToken = null;
        ILayoutSettings firstSeparator = null;
        ILayoutSettings secondSeparator = null;
        parameter = null;
        value = null;
        nextParameter = null;
        lowerBound = null;
        upperBound = null;
        Checkpoint startNode = null;
        Checkpoint assignNode = null;
        Checkpoint commaNode = null;
        Checkpoint firstSeparatorNode = null;
        Checkpoint secondSeparatorNode = null;
        // literal and scope are both created up front and both receive the first parameter's
        // Link35 through __nf49040a37490982159769421. Only the one chosen by the tail ends up in
        // result.Source.
        literal = new LiteralNode();
        scope = new ScopeList();
        parameters = new ItemSet();
        try {
            root = ActiveBuffer.__n6ba300ef2b60d61a93168e75();
            startToken = (ILayoutSettings)Match(egac, 161, CodeDescriptor254);
            startNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(startToken);
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, startNode);
            PushFollowSet(CodeDescriptor255);
            parameter = ParseParameter();
            NestingTracker.anjc--;
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, parameter.GetValue());
            literal.__nf49040a37490982159769421(parameter.Link35);
            scope.__nf49040a37490982159769421(parameter.Link35);
            // Each parsed parameter is disabled with SetEnabled(false) as soon as it is read, and
            // the loop does the same for every further parameter.
            parameter.Link35.SetEnabled(false);
            alternative = 2;
            lookahead = egac.ReadInt(1);
            int loopAlternative, lowerAlternative, upperAlternative;
            DiagnosticMessage error;
            // Type 76 selects the assignment tail. Types 28 and 133 both select the list tail,
            // because a lone parameter goes straight to type 133 while several start with type 28.
            // Any other type throws a DiagnosticMessage with 69.
            if (lookahead == 76) {
                alternative = 1;
            } else if (lookahead == 28 || lookahead == 133) {
                alternative = 2;
            } else {
                error = new DiagnosticMessage(string.Empty, 69, 0, (IBufferCursor)egac);
                throw error;
            }
            switch (alternative) {
            case 1:
                assignToken = (ILayoutSettings)Match(egac, 76, CodeDescriptor256);
                assignNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(assignToken);
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, assignNode);
                PushFollowSet(CodeDescriptor257);
                value = ParseExpressionList();
                NestingTracker.anjc--;
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, value.GetValue());
                // Source is set to scope before bhfv is called on it, so the stored object is the
                // one that then receives the value.
                result.Source = scope;
                scope.bhfv(value != null ? value.Link02 : null);
                break;
            case 2:
                int loopLookahead;
                // The loop runs while the next token is type 28. The first token of any other type
                // ends it, and that token must be 133 for the following Match to succeed.
                while (true) {
                    loopAlternative = 2;
                    loopLookahead = egac.ReadInt(1);
                    if (loopLookahead == 28) {
                        loopAlternative = 1;
                    }
                    if (loopAlternative != 1) {
                        break;
                    }
                    commaToken = (ILayoutSettings)Match(egac, 28, CodeDescriptor258);
                    commaNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(commaToken);
                    ActiveBuffer.__n068ce42eb515c4377cb92e90(root, commaNode);
                    // On the first comma only, parameters is registered with scope and literal and
                    // seeded with the first parameter, so it ends up holding every parameter in
                    // source order. Example: with two type-28 tokens, the first pass adds the
                    // first and second parameters and the second pass adds the third, for a count
                    // of 3.
                    if (parameters.apqx().Count == 0) {
                        scope.__nf49040a37490982159769421(parameters);
                        literal.__nf49040a37490982159769421(parameters);
                        parameters.apqx().Add((ItemBase3)parameter.Link35);
                    }
                    PushFollowSet(CodeDescriptor259);
                    nextParameter = ParseParameter();
                    NestingTracker.anjc--;
                    ActiveBuffer.__n068ce42eb515c4377cb92e90(root, nextParameter.GetValue());
                    nextParameter.Link35.SetEnabled(false);
                    parameters.apqx().Add((ItemBase3)nextParameter.Link35);
                }
                // Both type-133 separators are required in this tail; only the expression lists
                // between and after them are optional.
                firstSeparator = (ILayoutSettings)Match(egac, 133, bvre);
                firstSeparatorNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(firstSeparator);
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, firstSeparatorNode);
                // lowerAlternative starts at 2 and the switch has no default branch. A token
                // outside the 24 listed types therefore skips the lower bound instead of raising
                // an error, and the upper bound below works the same way.
                lowerAlternative = 2;
                lowerLookahead = egac.ReadInt(1);
                switch (lowerLookahead) {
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
                    lowerAlternative = 1;
                    break;
                }
                if (lowerAlternative == 1) {
                    PushFollowSet(CodeDescriptor261);
                    lowerBound = ParseExpressionList();
                    NestingTracker.anjc--;
                    ActiveBuffer.__n068ce42eb515c4377cb92e90(root, lowerBound.GetValue());
                    // The lower bound's Link02 goes to bjox and the upper bound's to bjoz. A
                    // missing bound never calls its setter, so literal simply lacks it.
                    literal.bjox(lowerBound != null ? lowerBound.Link02 : null);
                }
                secondSeparator = (ILayoutSettings)Match(egac, 133, CodeDescriptor262);
                secondSeparatorNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(secondSeparator);
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, secondSeparatorNode);
                upperAlternative = 2;
                upperLookahead = egac.ReadInt(1);
                switch (upperLookahead) {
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
                    upperAlternative = 1;
                    break;
                }
                if (upperAlternative == 1) {
                    PushFollowSet(CodeDescriptor263);
                    upperBound = ParseExpressionList();
                    NestingTracker.anjc--;
                    ActiveBuffer.__n068ce42eb515c4377cb92e90(root, upperBound.GetValue());
                    literal.bjoz(upperBound != null ? upperBound.Link02 : null);
                }
                // Both tails leave parameters empty unless at least one type-28 token was seen.
                result.Source = literal;
                break;
            }
            // The same finishing steps as in the other rules, here through SetSlotValue and
            // GetSlotValue.
            result.__n7529495bbddad5cc6e97b8c6(egac.__nc63089caef389b7f70d3717c(-1));
            result.SetSlotValue(ActiveBuffer.__n9b4cbb65fb8e2cceb5411072(root));
            ActiveBuffer.__n209ae26108619df0ebc4bc14(result.GetSlotValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
            // Declarations are queued inside the try and only after the node is built, so a
            // ParseException anywhere above queues none. Each entry is a fresh disabled
            // ConfigEntry2 carrying only a parameter's text, and AddFirst reverses the order.
            // Parameters parsed first, second and third leave third, second and first at the front
            // of PendingDeclarations.
            if (parameters.apqx().Count > 0) {
                foreach (object item in parameters.apqx()) {
                    entry = new ConfigEntry2();
                    entry.SetEnabled(false);
                    // Each element is cast to ConfigEntry2, so every Link35 placed in parameters
                    // must be that type at run time or the cast throws InvalidCastException.
                    entry.SetText(((ConfigEntry2)item).GetText());
                    PendingDeclarations.AddFirst((ItemBase3)entry);
                }
            } else {
                single = new ConfigEntry2();
                single.SetEnabled(false);
                single.SetText(parameter.Link35.GetText());
                PendingDeclarations.AddFirst((ItemBase3)single);
            }
        } catch (ParseException ex) {
            Report(ex);
            Synchronize(egac, ex);
            result.SetSlotValue(ActiveBuffer.__n1fa20b5fb30f3837b63deb41(egac, (ILayoutSettings)result.First, egac.__nc63089caef389b7f70d3717c(-1), ex));
        }
        return result;
    }
    /// <summary>
    /// Parses a relation list, then one of two tails chosen by the next token. Type 76 requires
    /// IsDeclarationWithFlag to accept the list, then reads an expression list into a ScopeList
    /// through bhfv. Type 133 reads two type-133 separators with optional bounds into a LiteralNode
    /// through bjox and bjoz, and any other token throws a DiagnosticMessage with 72. Unlike
    /// ParseRangeSeries it has no leading keyword and queues nothing in PendingDeclarations.
    /// </summary>
    private ExpressionParser2.SourceHolder ParseSpanClause() {
        int lowerLookahead, upperLookahead;
        ExpressionParser2.SourceHolder result = new ExpressionParser2.SourceHolder();
        result.First = egac.__nc63089caef389b7f70d3717c(1);
        Checkpoint root = null;
        ExpressionParser2.ValueResult value;
        ExpressionParser2.Cell38 relations;
        LiteralNode literal;
        ExpressionParser2.ValueResult upperBound;
        ScopeList scope;
        int alternative;
        ILayoutSettings assignToken = null;
        ILayoutSettings firstSeparator = null;
        ILayoutSettings secondSeparator = null;
        relations = null;
        value = null;
        upperBound = null;
        Checkpoint assignNode = null;
        Checkpoint firstSeparatorNode = null;
        Checkpoint secondSeparatorNode = null;
        literal = new LiteralNode();
        scope = new ScopeList();
        int lookahead, lowerAlternative, upperAlternative;
        object[] flags = new object[1];
        try {
            root = ActiveBuffer.__n6ba300ef2b60d61a93168e75();
            PushFollowSet(CodeDescriptor264);
            relations = ParseExpressionListOfRelations();
            NestingTracker.anjc--;
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, relations.GetValue());
            // Both candidates receive the relation list's Link38. The tail decides which one
            // becomes result.Literal.
            literal.__nf49040a37490982159769421(relations.Link38);
            scope.__nf49040a37490982159769421(relations.Link38);
            alternative = 2;
            lookahead = egac.ReadInt(1);
            DiagnosticMessage error;
            if (lookahead == 76) {
                alternative = 1;
            } else if (lookahead == 133) {
                alternative = 2;
            } else {
                error = new DiagnosticMessage(string.Empty, 72, 0, (IBufferCursor)egac);
                throw error;
            }
            switch (alternative) {
            case 1:
                // The check runs before the type-76 token is matched, receiving the list's Link38
                // and the one-element flags array. When it fails, a NamedPair built from two
                // StringTable5 entries is thrown.
                if (!IsDeclarationWithFlag(relations.Link38, flags)) {
                    throw new NamedPair((IBufferCursor)egac, StringTable5.Lookup(-844375805), StringTable5.Lookup(-844375784));
                }
                assignToken = (ILayoutSettings)Match(egac, 76, CodeDescriptor265);
                assignNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(assignToken);
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, assignNode);
                PushFollowSet(CodeDescriptor266);
                value = ParseExpressionList();
                NestingTracker.anjc--;
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, value.GetValue());
                result.Literal = scope;
                scope.bhfv(value.Link02);
                break;
            case 2:
                firstSeparator = (ILayoutSettings)Match(egac, 133, CodeDescriptor267);
                firstSeparatorNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(firstSeparator);
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, firstSeparatorNode);
                lowerAlternative = 2;
                lowerLookahead = egac.ReadInt(1);
                switch (lowerLookahead) {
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
                    lowerAlternative = 1;
                    break;
                }
                if (lowerAlternative == 1) {
                    PushFollowSet(CodeDescriptor268);
                    // The lower bound reuses the variable value, which is otherwise unset in this
                    // branch.
                    value = ParseExpressionList();
                    NestingTracker.anjc--;
                    ActiveBuffer.__n068ce42eb515c4377cb92e90(root, value.GetValue());
                    literal.bjox(value.Link02);
                }
                secondSeparator = (ILayoutSettings)Match(egac, 133, CodeDescriptor269);
                secondSeparatorNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(secondSeparator);
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, secondSeparatorNode);
                upperAlternative = 2;
                upperLookahead = egac.ReadInt(1);
                switch (upperLookahead) {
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
                    upperAlternative = 1;
                    break;
                }
                if (upperAlternative == 1) {
                    PushFollowSet(CodeDescriptor270);
                    upperBound = ParseExpressionList();
                    NestingTracker.anjc--;
                    ActiveBuffer.__n068ce42eb515c4377cb92e90(root, upperBound.GetValue());
                    literal.bjoz(upperBound.Link02);
                }
                // Example: if both lookaheads fall outside the 24 types, only two type-133 tokens
                // follow the relation list, and literal is stored without bjox or bjoz ever being
                // called.
                result.Literal = literal;
                break;
            }
            result.__n7529495bbddad5cc6e97b8c6(egac.__nc63089caef389b7f70d3717c(-1));
            result.SetSyntax(ActiveBuffer.__n9b4cbb65fb8e2cceb5411072(root));
            ActiveBuffer.__n209ae26108619df0ebc4bc14(result.Syntax(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        } catch (ParseException ex) {
            Report(ex);
            Synchronize(egac, ex);
            result.SetSyntax(ActiveBuffer.__n1fa20b5fb30f3837b63deb41(egac, (ILayoutSettings)result.First, egac.__nc63089caef389b7f70d3717c(-1), ex));
        }
        return result;
    }
    /// <summary>
    /// Parses type 133, an optional lower bound, type 133 and an optional upper bound into Link41.
    /// It is the separator-and-bounds tail of the two rules above, standing alone with no head.
    /// </summary>
    private ExpressionParser2.Cell41 ParseGroupClause() {
        int lowerLookahead, upperLookahead;
        ExpressionParser2.Cell41 result = new ExpressionParser2.Cell41();
        result.First = egac.__nc63089caef389b7f70d3717c(1);
        Checkpoint root = null;
        ExpressionParser2.ValueResult lowerBound, upperBound;
        ILayoutSettings firstSeparator = null;
        ILayoutSettings secondSeparator = null;
        lowerBound = null;
        upperBound = null;
        Checkpoint firstSeparatorNode = null;
        Checkpoint secondSeparatorNode = null;
        // Link41 is created before the try, so it is non-null even when a ParseException is
        // caught, and ParseTerm copies it into Link20 either way.
        result.Link41 = new LiteralNode();
        try {
            root = ActiveBuffer.__n6ba300ef2b60d61a93168e75();
            firstSeparator = (ILayoutSettings)Match(egac, 133, CodeDescriptor271);
            firstSeparatorNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(firstSeparator);
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, firstSeparatorNode);
            int lowerAlternative = 2;
            lowerLookahead = egac.ReadInt(1);
            switch (lowerLookahead) {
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
                // Same 24-type test as elsewhere. With no default case, an unlisted token skips
                // the bound instead of failing.
                lowerAlternative = 1;
                break;
            }
            int upperAlternative;
            if (lowerAlternative == 1) {
                PushFollowSet(CodeDescriptor272);
                lowerBound = ParseExpressionList();
                NestingTracker.anjc--;
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, lowerBound.GetValue());
                result.Link41.bjox(lowerBound.Link02);
            }
            secondSeparator = (ILayoutSettings)Match(egac, 133, CodeDescriptor273);
            secondSeparatorNode = ActiveBuffer.__n46ce73405cce94e00d9358c9(secondSeparator);
            ActiveBuffer.__n068ce42eb515c4377cb92e90(root, secondSeparatorNode);
            upperAlternative = 2;
            upperLookahead = egac.ReadInt(1);
            switch (upperLookahead) {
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
                upperAlternative = 1;
                break;
            }
            // When both bounds are present, bjox is called before bjoz, which is the order they
            // appear in the input.
            if (upperAlternative == 1) {
                PushFollowSet(CodeDescriptor274);
                upperBound = ParseExpressionList();
                NestingTracker.anjc--;
                ActiveBuffer.__n068ce42eb515c4377cb92e90(root, upperBound.GetValue());
                result.Link41.bjoz(upperBound.Link02);
            }
            result.__n7529495bbddad5cc6e97b8c6(egac.__nc63089caef389b7f70d3717c(-1));
            result.SetValue(ActiveBuffer.__n9b4cbb65fb8e2cceb5411072(root));
            ActiveBuffer.__n209ae26108619df0ebc4bc14(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        } catch (ParseException ex) {
            Report(ex);
            Synchronize(egac, ex);
            result.SetValue(ActiveBuffer.__n1fa20b5fb30f3837b63deb41(egac, (ILayoutSettings)result.First, egac.__nc63089caef389b7f70d3717c(-1), ex));
        }
        return result;
    }
}
