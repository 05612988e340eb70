/*
 * Recursive-descent rules read tokens from Input by type, build a syntax subtree for each rule in
 * ActiveBuffer, and fill a typed result holder with both that subtree and a model object: a
 * declaration, a list of parameter names or a block of statements. ParseProgram is the public
 * entry point. It loops over ParseStatement4, which asks the ReduceTable state machine to choose
 * between ParseFunction and ParseStatement3. ParseFunction and ParseMethod both reuse
 * ParseArguments and ParseBlock2. The shared field PendingDeclarations names the list that
 * receives function declarations: ParseProgram sets it, and ParseBlock2 swaps in the block's own
 * list and puts the old one back afterwards. Each rule catches ParseException, reports it,
 * resynchronizes Input and returns an error node instead of throwing, so one bad construct does
 * not stop the parse.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ExpressionParser2 : ProxyNode
{
    /// <summary>
    /// Parses a type-62 token, then a type-69 token whose GetFamilyName text becomes
    /// function.Title, then a parameter list and a body. The returned ArgumentResult carries the
    /// subtree as its value and a fresh Context7 in Link42, which ParseStatement4 hands up as the
    /// statement.
    /// </summary>
    private ArgumentResult ParseFunction()
    {
        ArgumentResult result = new ArgumentResult();
        // First is the lookahead token before anything is consumed. Together with Second
        // (PeekToken(-1), the last consumed token) it fixes the span given to SetBoundaries on
        // success or to CreateErrorNode on failure.
        result.First = Input.PeekToken(1);
        Checkpoint root = null;
        Cell49 parameters;
        TitledElement function;
        int index;
        ILayoutSettings nameToken = null;
        BodyNode body;
        ILayoutSettings keywordToken = null;
        parameters = null;
        body = null;
        Checkpoint nameNode = null;
        Checkpoint keywordNode = null;
        function = new TitledElement();
        result.Link42 = new Context7();
        // The TitledElement goes to the head of whatever list PendingDeclarations names at this
        // moment, before the body is parsed. Because this happens outside the try, the entry stays
        // in that list even when the rest of the function fails to parse.
        PendingDeclarations.AddFirst(function);
        try
        {
            root = ActiveBuffer.CreateRoot();
            keywordToken = (ILayoutSettings)Match(Input, 62, CodeDescriptor322);
            keywordNode = ActiveBuffer.CreateNode(keywordToken);
            ActiveBuffer.AddChild(root, keywordNode);
            nameToken = (ILayoutSettings)Match(Input, 69, CodeDescriptor323);
            nameNode = ActiveBuffer.CreateNode(nameToken);
            ActiveBuffer.AddChild(root, nameNode);
            function.Title = nameToken.GetFamilyName();
            PushFollowSet(CodeDescriptor324);
            // Every sub-rule call here is preceded by PushFollowSet and followed by
            // NestingTracker.Depth--; new calls should keep the same pairing.
            parameters = ParseArguments();
            NestingTracker.Depth--;
            ActiveBuffer.AddChild(root, parameters.GetValue());
            // Parameter names become tags in the same order, so parameters a, b give Tags ["a",
            // "b"].
            for (index = 0; index < parameters.Link49.Count; index++)
            {
                function.Tags.Add(parameters.Link49[index].ToString());
            }
            PushFollowSet(CloseRule);
            body = ParseBlock2();
            NestingTracker.Depth--;
            ActiveBuffer.AddChild(root, body.Syntax());
            // Parent is the BlockNode5 built by ParseBlock2, so the body's statements are
            // reachable from the declaration.
            function.Parent = body.Block;
            result.Second = Input.PeekToken(-1);
            result.SetValue(ActiveBuffer.PostProcess(root));
            ActiveBuffer.SetBoundaries(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex)
        {
            // On a ParseException the error is reported, Input is resynchronized and the value
            // becomes an error node spanning from First to the last consumed token. The method
            // still returns normally, so the caller adds this node like any other child.
            Report(ex);
            Synchronize(Input, ex);
            result.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.First, Input.PeekToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// Same shape as ParseFunction, with three differences: the type-69 token after the type-62
    /// token is optional, the result is an ArgumentList inside an ObjectHolder, and nothing is
    /// added to PendingDeclarations.
    /// </summary>
    private ObjectHolder ParseMethod()
    {
        ObjectHolder result = new ObjectHolder();
        result.First = Input.PeekToken(1);
        Checkpoint root = null;
        Cell49 parameters;
        BodyNode body;
        int index;
        ILayoutSettings nameToken = null;
        ILayoutSettings keywordToken = null;
        parameters = null;
        body = null;
        Checkpoint nameNode = null;
        Checkpoint keywordNode = null;
        result.Arguments = new ArgumentList();
        try
        {
            root = ActiveBuffer.CreateRoot();
            keywordToken = (ILayoutSettings)Match(Input, 62, CodeDescriptor326);
            keywordNode = ActiveBuffer.CreateNode(keywordToken);
            ActiveBuffer.AddChild(root, keywordNode);
            int alternative = 2;
            // One token of lookahead decides the branch. Type 69 means a name is present; any
            // other type leaves Arguments.Title unassigned and goes straight to the parameter
            // list.
            int next = Input.ReadInt(1);
            if (next == 69)
            {
                alternative = 1;
            }
            int choice = alternative;
            if (choice == 1)
            {
                nameToken = (ILayoutSettings)Match(Input, 69, CodeDescriptor327);
                nameNode = ActiveBuffer.CreateNode(nameToken);
                ActiveBuffer.AddChild(root, nameNode);
                result.Arguments.Title = nameToken.GetFamilyName();
            }
            PushFollowSet(ChainRule);
            parameters = ParseArguments();
            NestingTracker.Depth--;
            ActiveBuffer.AddChild(root, parameters.GetValue());
            for (index = 0; index < parameters.Link49.Count; index++)
            {
                result.Arguments.Tags.Add(parameters.Link49[index].ToString());
            }
            PushFollowSet(CodeDescriptor329);
            body = ParseBlock2();
            NestingTracker.Depth--;
            ActiveBuffer.AddChild(root, body.Syntax());
            result.Arguments.Parent = body.Block;
            result.Second = Input.PeekToken(-1);
            result.SetSyntax(ActiveBuffer.PostProcess(root));
            ActiveBuffer.SetBoundaries(result.Syntax(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex)
        {
            Report(ex);
            Synchronize(Input, ex);
            result.SetSyntax(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.First, Input.PeekToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// Parses a type-91 token, an optional run of type-69 tokens separated by type-28 tokens, and a
    /// type-131 token, collecting each name's GetFamilyName text in Link49. For 91 69 28 69 131 the
    /// list holds two names; for 91 131 it stays empty.
    /// </summary>
    private Cell49 ParseArguments()
    {
        Cell49 result = new Cell49();
        result.First = Input.PeekToken(1);
        Checkpoint root = null;
        ILayoutSettings firstNameToken = null;
        ILayoutSettings nextNameToken = null;
        ILayoutSettings openToken = null;
        ILayoutSettings commaToken = null;
        ILayoutSettings closeToken = null;
        Checkpoint firstNameNode = null;
        Checkpoint nextNameNode = null;
        Checkpoint openNode = null;
        Checkpoint commaNode = null;
        Checkpoint closeNode = null;
        ChildRef names = new ChildRef();
        // Link49 is assigned before the try, so after a failed parse it still holds the names
        // collected before the error.
        result.Link49 = names;
        try
        {
            root = ActiveBuffer.CreateRoot();
            openToken = (ILayoutSettings)Match(Input, 91, CodeDescriptor330);
            openNode = ActiveBuffer.CreateNode(openToken);
            ActiveBuffer.AddChild(root, openNode);
            int alternative = 2;
            int next = Input.ReadInt(1);
            if (next == 69)
            {
                alternative = 1;
            }
            int choice = alternative;
            if (choice == 1)
            {
                firstNameToken = (ILayoutSettings)Match(Input, 69, CodeDescriptor331);
                firstNameNode = ActiveBuffer.CreateNode(firstNameToken);
                ActiveBuffer.AddChild(root, firstNameNode);
                // A null token adds a null entry rather than skipping, so the list keeps one entry
                // per matched type-69 token.
                names.Add(firstNameToken != null ? firstNameToken.GetFamilyName() : null);
                while (true)
                {
                    int loopAlternative = 2;
                    int following = Input.ReadInt(1);
                    // The loop goes on only while the next token is type 28. Each pass must then
                    // match a 28 followed by a 69, so a trailing 28 with no 69 after it is left
                    // for Match to reject.
                    if (following == 28)
                    {
                        loopAlternative = 1;
                    }
                    int loopChoice = loopAlternative;
                    if (loopChoice != 1)
                    {
                        break;
                    }
                    commaToken = (ILayoutSettings)Match(Input, 28, CodeDescriptor332);
                    commaNode = ActiveBuffer.CreateNode(commaToken);
                    ActiveBuffer.AddChild(root, commaNode);
                    nextNameToken = (ILayoutSettings)Match(Input, 69, CodeDescriptor333);
                    nextNameNode = ActiveBuffer.CreateNode(nextNameToken);
                    ActiveBuffer.AddChild(root, nextNameNode);
                    names.Add(nextNameToken != null ? nextNameToken.GetFamilyName() : null);
                }
            }
            closeToken = (ILayoutSettings)Match(Input, 131, CodeDescriptor334);
            closeNode = ActiveBuffer.CreateNode(closeToken);
            ActiveBuffer.AddChild(root, closeNode);
            result.Second = Input.PeekToken(-1);
            result.SetValue(ActiveBuffer.PostProcess(root));
            ActiveBuffer.SetBoundaries(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex)
        {
            Report(ex);
            Synchronize(Input, ex);
            result.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.First, Input.PeekToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// Parses a type-85 token, zero or more statements and a type-125 token, returning a BodyNode
    /// whose Block holds the statements.
    /// </summary>
    private BodyNode ParseBlock2()
    {
        BodyNode result = new BodyNode();
        result.First = Input.PeekToken(1);
        Checkpoint root = null;
        MemberHolder member;
        BlockNode5 block;
        ILayoutSettings openToken = null;
        ILayoutSettings closeToken = null;
        member = null;
        Checkpoint openNode = null;
        Checkpoint closeNode = null;
        block = new BlockNode5();
        int alternative;
        // While the body is parsed, PendingDeclarations points at this block's child list, so
        // functions declared directly inside the block register here rather than in the enclosing
        // scope. The saved list is restored on both the success path and the ParseException path.
        LinkedList<ItemBase3> savedDeclarations = PendingDeclarations;
        PendingDeclarations = block.GetChildren();
        result.Block = block;
        try
        {
            root = ActiveBuffer.CreateRoot();
            openToken = (ILayoutSettings)Match(Input, 85, BodyStartRule);
            openNode = ActiveBuffer.CreateNode(openToken);
            ActiveBuffer.AddChild(root, openNode);
            while (true)
            {
                alternative = 2;
                int next = Input.ReadInt(1);
                // A statement may begin with any of the 37 token types listed, and ParseProgram
                // tests the identical set. Any other lookahead ends the loop, and the type-125
                // token is expected next.
                switch (next)
                {
                    case 5: case 15: case 30: case 33: case 36:
                    case 38: case 41: case 54: case 59: case 62:
                    case 68: case 69: case 73: case 77: case 81:
                    case 85: case 86: case 91: case 105: case 106:
                    case 108: case 112: case 129: case 130: case 133:
                    case 145: case 146: case 149: case 152: case 153:
                    case 156: case 157: case 158: case 161: case 162:
                    case 165: case 167:
                        alternative = 1;
                        break;
                }
                int choice = alternative;
                if (choice != 1)
                {
                    break;
                }
                PushFollowSet(CodeDescriptor336);
                member = ParseStatement4();
                NestingTracker.Depth--;
                ActiveBuffer.AddChild(root, member.Syntax());
                // Statements are appended with AddLast, while nested function declarations were
                // added with AddFirst. When GetChildren hands back one list, a body S1, F, S2
                // therefore ends up as [F's TitledElement, S1, F's Context7, S2].
                block.GetChildren().AddLast(member.Statement);
            }
            closeToken = (ILayoutSettings)Match(Input, 125, BodyEndRule);
            closeNode = ActiveBuffer.CreateNode(closeToken);
            ActiveBuffer.AddChild(root, closeNode);
            // Second is taken only after the type-125 token is matched, so the block's span
            // includes both delimiters.
            result.Second = Input.PeekToken(-1);
            result.SetSyntax(ActiveBuffer.PostProcess(root));
            ActiveBuffer.SetBoundaries(result.Syntax(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
            PendingDeclarations = savedDeclarations;
        }
        catch (ParseException ex)
        {
            PendingDeclarations = savedDeclarations;
            Report(ex);
            Synchronize(Input, ex);
            result.SetSyntax(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.First, Input.PeekToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// Parses statements until the lookahead falls outside the statement-start set. No closing
    /// token is matched, so the first token that cannot begin a statement is left unconsumed.
    /// </summary>
    public Cell19 ParseProgram()
    {
        int alternative;
        Cell19 result = new Cell19();
        result.First = Input.PeekToken(1);
        Checkpoint root = null;
        MemberHolder member = null;
        NodeList4 program = new NodeList4();
        // The program's child list becomes the target for top-level function declarations. Unlike
        // ParseBlock2, the earlier value is not saved, so each call resets this shared field.
        PendingDeclarations = program.GetChildren();
        try
        {
            root = ActiveBuffer.CreateRoot();
            while (true)
            {
                alternative = 2;
                int next = Input.ReadInt(1);
                switch (next)
                {
                    case 5: case 15: case 30: case 33: case 36:
                    case 38: case 41: case 54: case 59: case 62:
                    case 68: case 69: case 73: case 77: case 81:
                    case 85: case 86: case 91: case 105: case 106:
                    case 108: case 112: case 129: case 130: case 133:
                    case 145: case 146: case 149: case 152: case 153:
                    case 156: case 157: case 158: case 161: case 162:
                    case 165: case 167:
                        alternative = 1;
                        break;
                }
                int choice = alternative;
                if (choice != 1)
                {
                    break;
                }
                PushFollowSet(ClauseRule);
                member = ParseStatement4();
                NestingTracker.Depth--;
                ActiveBuffer.AddChild(root, member.Syntax());
                program.GetChildren().AddLast(member.Statement);
            }
            // Nodes is assigned only on the success path; after a ParseException the result holds
            // an error node and Nodes is not assigned.
            result.Nodes = program;
            result.Second = Input.PeekToken(-1);
            result.SetValue(ActiveBuffer.PostProcess(root));
            ActiveBuffer.SetBoundaries(result.GetValue(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex)
        {
            Report(ex);
            Synchronize(Input, ex);
            result.SetValue(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.First, Input.PeekToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// Runs ReduceTable's state machine on Input to choose between a function declaration and a
    /// ParseStatement3 statement. It then wraps the chosen subtree under its own root and passes
    /// its statement object up as Statement.
    /// </summary>
    private MemberHolder ParseStatement4()
    {
        MemberHolder result = new MemberHolder();
        result.First = Input.PeekToken(1);
        Checkpoint root = null;
        ArgumentResult function = null;
        ItemNode statement = null;
        try
        {
            int alternative = 2;
            // The alternatives handled below are 1 and 2. ReduceTable's handler is
            // ResolveSecondState (see InitializeTables), so that method's lookahead tests take
            // part in this choice.
            alternative = ReduceTable.RunStateMachine(Input);
            switch (alternative)
            {
                case 1:
                    root = ActiveBuffer.CreateRoot();
                    // Alternative 1 still checks that the lookahead is type 62, the token
                    // ParseFunction matches first. If it is not, NamedPair is thrown with two
                    // StringTable5 messages.
                    if (Input.ReadInt(1) != 62)
                    {
                        throw new NamedPair(Input, StringTable5.Lookup(-844375673), StringTable5.Lookup(-844375887));
                    }
                    PushFollowSet(CodeDescriptor339);
                    function = ParseFunction();
                    NestingTracker.Depth--;
                    ActiveBuffer.AddChild(root, function.GetValue());
                    // This statement is the Context7 from Link42, not the TitledElement that
                    // ParseFunction put into PendingDeclarations.
                    result.Statement = function.Link42;
                    break;
                case 2:
                    root = ActiveBuffer.CreateRoot();
                    PushFollowSet(CallRule);
                    statement = ParseStatement3();
                    NestingTracker.Depth--;
                    ActiveBuffer.AddChild(root, statement.Syntax());
                    result.Statement = statement.Statement;
                    break;
            }
            result.Second = Input.PeekToken(-1);
            result.SetSyntax(ActiveBuffer.PostProcess(root));
            ActiveBuffer.SetBoundaries(result.Syntax(), (ILayoutSettings)result.First, (ILayoutSettings)result.Second);
        }
        catch (ParseException ex)
        {
            Report(ex);
            Synchronize(Input, ex);
            result.SetSyntax(ActiveBuffer.CreateErrorNode(Input, (ILayoutSettings)result.First, Input.PeekToken(-1), ex));
        }
        return result;
    }

    /// <summary>
    /// ReduceTable is assigned here, so this must run before ParseStatement4 calls RunStateMachine.
    /// Context receives no handler.
    /// </summary>
    private void InitializeTables()
    {
        ActionTable = new Column01(this);
        Context = new Column02(this);
        ReduceTable = new DefaultTableConfig(this);
        ActionTable.Handler = new StateMachineBase.ActionHandler(ResolveFirstState);
        ReduceTable.Handler = new StateMachineBase.ActionHandler(ResolveSecondState);
    }

    /// <summary>
    /// Resolves the lookahead-dependent states of ActionTable's state machine. State 0 yields 38
    /// when the next token is type 85 and 3 otherwise; state 1 yields 39 for type 62 and 3
    /// otherwise. Any other state raises a DiagnosticMessage carrying 57 and the original state.
    /// </summary>
    protected internal int ResolveFirstState(StateMachineBase machine, int state, IBufferCursor cursor)
    {
        ITextLayout2 input = (ITextLayout2)cursor;
        DiagnosticMessage error;
        int originalState = state;
        switch (state)
        {
            case 0:
            {
                // The test is bracketed by ReadInt, GetSize into marker, Rewind and finally
                // Skip(marker). Skip runs on both branches, so the cursor goes through the same
                // sequence whichever state is chosen.
                input.ReadInt(1);
                int marker = input.GetSize();
                cursor.Rewind();
                state = -1;
                if (input.ReadInt(1) == 85)
                {
                    state = 38;
                }
                else
                {
                    state = 3;
                }
                input.Skip(marker);
                // Both branches assign a non-negative state, so this test always returns; the
                // break and the error below are reached only for states that have no case.
                if (state >= 0)
                {
                    return state;
                }
                break;
            }
            case 1:
            {
                input.ReadInt(1);
                int marker = input.GetSize();
                cursor.Rewind();
                state = -1;
                if (input.ReadInt(1) == 62)
                {
                    state = 39;
                }
                else
                {
                    state = 3;
                }
                input.Skip(marker);
                if (state >= 0)
                {
                    return state;
                }
                break;
            }
        }
        // The error is passed to machine.OnError before being thrown, so the machine sees it even
        // if a caller catches the exception.
        error = new DiagnosticMessage(machine.GetSourceName(), 57, originalState, cursor);
        machine.OnError(error);
        throw error;
    }

    /// <summary>
    /// Handles only state 0, returning 38 when the next token is type 62 and 2 otherwise, with the
    /// same marker, Rewind and Skip bracketing. Every other state raises a DiagnosticMessage
    /// carrying 88.
    /// </summary>
    protected internal int ResolveSecondState(StateMachineBase machine, int state, IBufferCursor cursor)
    {
        ITextLayout2 input = (ITextLayout2)cursor;
        DiagnosticMessage error;
        int originalState = state;
        if (state == 0)
        {
            input.ReadInt(1);
            int marker = input.GetSize();
            cursor.Rewind();
            state = -1;
            if (input.ReadInt(1) == 62)
            {
                state = 38;
            }
            else
            {
                state = 2;
            }
            input.Skip(marker);
            if (state >= 0)
            {
                return state;
            }
        }
        error = new DiagnosticMessage(machine.GetSourceName(), 88, originalState, cursor);
        machine.OnError(error);
        throw error;
    }

    /// <summary>
    /// Each result holder below pairs one public payload with a private syntax Checkpoint exposed
    /// through Syntax and SetSyntax. A rule fills the payload and calls SetSyntax with either its
    /// subtree or an error node.
    /// </summary>
    private sealed class ConditionResult : SlotPair
    {
        public VisitorNode Body;
        private Checkpoint syntax;

        public override Checkpoint Syntax()
        {
            return syntax;
        }

        public override void SetSyntax(Checkpoint value)
        {
            syntax = value;
        }
    }

    private sealed class DisjunctionRelResult : SlotPair
    {
        public Node Symbol;
        private Checkpoint syntax;

        public override Checkpoint Syntax()
        {
            return syntax;
        }

        public override void SetSyntax(Checkpoint value)
        {
            syntax = value;
        }
    }

    private sealed class BitwiseOrNoInResult : SlotPair
    {
        public Node Symbol;
        private Checkpoint syntax;

        public override Checkpoint Syntax()
        {
            return syntax;
        }

        public override void SetSyntax(Checkpoint value)
        {
            syntax = value;
        }
    }

    private sealed class StatementHolder : SlotPair
    {
        public ItemBase3 Statement;
        private Checkpoint syntax;

        public override Checkpoint Syntax()
        {
            return syntax;
        }

        public override void SetSyntax(Checkpoint value)
        {
            syntax = value;
        }
    }

    /// <summary>
    /// ParseMethod's result; Arguments is created before the try, so it is non-null even when an
    /// error node replaces the syntax.
    /// </summary>
    private sealed class ObjectHolder : SlotPair
    {
        public ArgumentList Arguments;
        private Checkpoint syntax;

        public override Checkpoint Syntax()
        {
            return syntax;
        }

        public override void SetSyntax(Checkpoint value)
        {
            syntax = value;
        }
    }

    private sealed class SelectorTermResult : SlotPair
    {
        public NodeTag Type;
        private Checkpoint syntax;

        public override Checkpoint Syntax()
        {
            return syntax;
        }

        public override void SetSyntax(Checkpoint value)
        {
            syntax = value;
        }
    }

    private sealed class ModifierSetNode : SlotPair
    {
        public Node Symbol;
        private Checkpoint syntax;

        public override Checkpoint Syntax()
        {
            return syntax;
        }

        public override void SetSyntax(Checkpoint value)
        {
            syntax = value;
        }
    }

    /// <summary>
    /// Returned by ParseStatement3; ParseStatement4 reads its Statement and Syntax.
    /// </summary>
    private sealed class ItemNode : SlotPair
    {
        public ItemBase3 Statement;
        private Checkpoint syntax;

        public override Checkpoint Syntax()
        {
            return syntax;
        }

        public override void SetSyntax(Checkpoint value)
        {
            syntax = value;
        }
    }

    private sealed class ClauseHolder : SlotPair
    {
        public ItemBase3 Statement;
        private Checkpoint syntax;

        public override Checkpoint Syntax()
        {
            return syntax;
        }

        public override void SetSyntax(Checkpoint value)
        {
            syntax = value;
        }
    }

    private sealed class FromClause : SlotPair
    {
        public ItemBase3 Statement;
        private Checkpoint syntax;

        public override Checkpoint Syntax()
        {
            return syntax;
        }

        public override void SetSyntax(Checkpoint value)
        {
            syntax = value;
        }
    }

    private sealed class BitwiseXorResult : SlotPair
    {
        public Node Symbol;
        private Checkpoint syntax;

        public override Checkpoint Syntax()
        {
            return syntax;
        }

        public override void SetSyntax(Checkpoint value)
        {
            syntax = value;
        }
    }

    private sealed class ArrayHolder : SlotPair
    {
        public ChildRef Items;
        private Checkpoint syntax;

        public override Checkpoint Syntax()
        {
            return syntax;
        }

        public override void SetSyntax(Checkpoint value)
        {
            syntax = value;
        }
    }

    /// <summary>
    /// ParseBlock2's result; Block is set before the try, so after an error it still holds whatever
    /// statements were appended.
    /// </summary>
    private sealed class BodyNode : SlotPair
    {
        public BlockNode5 Block;
        private Checkpoint syntax;

        public override Checkpoint Syntax()
        {
            return syntax;
        }

        public override void SetSyntax(Checkpoint value)
        {
            syntax = value;
        }
    }

    private sealed class BindingNode : SlotPair
    {
        public ItemBase3 Statement;
        private Checkpoint syntax;

        public override Checkpoint Syntax()
        {
            return syntax;
        }

        public override void SetSyntax(Checkpoint value)
        {
            syntax = value;
        }
    }

    private sealed class AdditiveResult : SlotPair
    {
        public Node Symbol;
        private Checkpoint syntax;

        public override Checkpoint Syntax()
        {
            return syntax;
        }

        public override void SetSyntax(Checkpoint value)
        {
            syntax = value;
        }
    }

    private sealed class SourceHolder : SlotPair
    {
        public IPropertyHolder Literal;
        private Checkpoint syntax;

        public override Checkpoint Syntax()
        {
            return syntax;
        }

        public override void SetSyntax(Checkpoint value)
        {
            syntax = value;
        }
    }

    private sealed class TextHolder : SlotPair
    {
        public string Text;
        private Checkpoint syntax;

        public override Checkpoint Syntax()
        {
            return syntax;
        }

        public override void SetSyntax(Checkpoint value)
        {
            syntax = value;
        }
    }

    /// <summary>
    /// ParseStatement4's result. ParseBlock2 and ParseProgram append its Statement as is, so if the
    /// chosen alternative fails before assigning it, the appended value is null.
    /// </summary>
    private sealed class MemberHolder : SlotPair
    {
        public ItemBase3 Statement;
        private Checkpoint syntax;

        public override Checkpoint Syntax()
        {
            return syntax;
        }

        public override void SetSyntax(Checkpoint value)
        {
            syntax = value;
        }
    }

    private sealed class OperandHolder : SlotPair
    {
        public NodeTag Type;
        private Checkpoint syntax;

        public override Checkpoint Syntax()
        {
            return syntax;
        }

        public override void SetSyntax(Checkpoint value)
        {
            syntax = value;
        }
    }

    private sealed class BitwiseOrResult : SlotPair
    {
        public Node Symbol;
        private Checkpoint syntax;

        public override Checkpoint Syntax()
        {
            return syntax;
        }

        public override void SetSyntax(Checkpoint value)
        {
            syntax = value;
        }
    }

    private sealed partial class ArgumentListResult : SlotPair
    {
        /// <summary>
        /// Modifier is this holder's payload, and cellValue01 holds its checkpoint.
        /// </summary>
        public ArgumentList2 Modifier;
        private Checkpoint cellValue01;
    }
}
