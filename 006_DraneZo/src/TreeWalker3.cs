/*
 * Walks an element tree with a visitor that rewrites certain name references, and compiles
 * expression trees into a flat command list that uses jump operands. It also maps fifteen image
 * format values to and from their names, renders text inputs into content streams, and defines two
 * operations that work on an execution context's stack. TreeWalker3 goes depth-first through the
 * children of each node kind in a fixed order, and VisitNameReference is its only method that
 * changes the tree. ExpressionCompiler writes into one CommandBuffer and hands its commands and
 * maximum depth to a BatchOperation. The two operation classes set their allowed operand types in
 * their parameterless constructors and read their operands from the context in Process.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Visitor whose only state is targetNames, which only VisitNameReference reads; every other method
/// just forwards Accept to child nodes in a fixed order or does nothing.
/// </summary>
internal sealed class TreeWalker3 : IElementVisitor
{
    /// <summary>
    /// The constructor replaces this initializer's list with the caller's list, so the walker holds
    /// a reference to it and does not copy it; later changes the caller makes to the list affect
    /// which labels match.
    /// </summary>
    private System.Collections.Generic.List<string> targetNames = new System.Collections.Generic.List<string>();

    public TreeWalker3(List<string> names)
    {
        targetNames = names;
    }

    /// <summary>
    /// Does nothing, so the walk never goes below a node of this kind.
    /// </summary>
    public void VisitError(VisitableNode6 node)
    {
    }

    public void VisitMethod(BinaryNode node)
    {
        // Left is visited before right, so rewrites in the left subtree happen first.
        node.GetLeft().Accept(this);
        node.GetRight().Accept(this);
    }

    public void VisitScope(StatementList node)
    {
        foreach (var item in node.GetItems())
            item.Accept(this);
    }

    public void VisitDirective(VisitableNode5 node)
    {
    }

    public void VisitComment(VisitableNode3 node)
    {
    }

    public void VisitReturn(VisitorPair node)
    {
        // Only the tail is visited, so anything else this node holds is skipped.
        node.GetTail().Accept(this);
    }

    public void VisitLabel(VisitTarget node)
    {
    }

    public void VisitParameter(PayloadNode node)
    {
        node.GetPayload().Accept(this);
    }

    public void VisitProperty(RequestContext node)
    {
        // The three parts are visited in this order and none is null-checked, so each must be
        // present.
        node.GetStyle().Accept(this);
        node.GetSettings().Accept(this);
        node.GetHoverStyle().Accept(this);
    }

    public void VisitEvent(QuadNode node)
    {
        // Four children are visited in a fixed order, and all of them must be non-null.
        node.GetStyle().Accept(this);
        node.GetRightChild().Accept(this);
        node.GetTopChild().Accept(this);
        node.GetHoverStyle().Accept(this);
    }

    public void VisitAttribute(NamedNodeGroup node)
    {
        node.Parent().Accept(this);
    }

    public void VisitConstructor(LinkedNode3 node)
    {
        // Owner and previous are visited without a null check, while next is optional and skipped
        // when null.
        node.GetOwner().Accept(this);
        node.GetPrevious().Accept(this);
        if (node.GetNext() != null) node.GetNext().Accept(this);
    }

    public void VisitField(VisitableWrapper node)
    {
        node.GetInner().Accept(this);
    }

    public void VisitClass(GroupNode4 node)
    {
        // The header is required; the footer and the children collection are optional.
        node.GetHeader().Accept(this);
        if (node.GetFooter() != null)
            node.GetFooter().Accept(this);
        if (node.GetChildren() != null)
        {
            foreach (var child in node.GetChildren())
            {
                // In each child pair the second node is visited before the first.
                child.GetSecondNode().Accept(this);
                child.GetFirstNode().Accept(this);
            }
        }
    }

    public void VisitDelegate(ScopedNode node)
    {
        node.GetScope().Accept(this);
        node.GetWrappedNode().Accept(this);
    }

    public void VisitEnum(WrapperNode node)
    {
        node.GetWrapped().Accept(this);
    }

    public void VisitOperator(ContainerNode4 node)
    {
        // Of the attributes and output parts, only their value node and target node are visited;
        // input is required.
        node.GetInput().Accept(this);
        if (node.GetAttributes() != null)
            node.GetAttributes().GetValueNode().Accept(this);
        if (node.GetOutput() != null)
            node.GetOutput().GetTargetNode().Accept(this);
    }

    public void VisitTypeParameter(SavedState node)
    {
        // A null metadata ends the walk at this node.
        if (node.GetMetadata() != null)
            node.GetMetadata().Accept(this);
    }

    public void VisitAccessor(NodePair2 node)
    {
        // The target is required and the inner node is optional.
        node.GetTarget().Accept(this);
        if (node.GetInner() != null)
            node.GetInner().Accept(this);
    }

    public void VisitArgumentList(ItemListState node)
    {
        // GetItems is called again on every iteration, including for the count check.
        for (var index = 0; index < node.GetItems().Count; index++)
            node.GetItems()[index].Accept(this);
    }

    public void VisitUsing(ElementList5 node)
    {
        foreach (var element in node.GetElements())
            element.Accept(this);
    }

    public void VisitExtern(SerializableHolder node)
    {
        node.Source().Accept(this);
    }

    /// <summary>
    /// The right side is visited first, then it may be replaced, and the left side is visited last.
    /// Example: targetNames holds "x", left is an ArgumentSequence and right is a NamedItem4 named
    /// "x". Right then becomes a PairNode2 whose left is an AcceptVisitorNode("x") and whose right
    /// is a new NamedItem4.
    /// </summary>
    public void VisitNameReference(PairNode2 node)
    {
        if (node.GetRight() != null)
        {
            node.GetRight().Accept(this);
        }
        // Visiting a NamedItem4 does nothing, so the label checked here is the same node that was
        // just visited.
        if (node.GetLeft() is ArgumentSequence && node.GetRight() is NamedItem4)
        {
            var label = (NamedItem4)node.GetRight();
            if (targetNames.Contains(label.GetDisplayName()))
            {
                // The new pair is not walked, because right was visited before the swap. A later
                // walk also leaves it alone: right is then a PairNode2, not a NamedItem4, and the
                // inner pair's left is not an ArgumentSequence.
                node.SetRight(new PairNode2(new AcceptVisitorNode(label.GetDisplayName()),
                    new NamedItem4(StringDecoder2.GetString(1580891133))));
            }
        }
        // Runs after any rewrite, so the left subtree is always walked.
        node.GetLeft().Accept(this);
    }

    public void VisitAttributeList(ArgumentSequence node)
    {
        for (var index = 0; index < node.GetArguments().Count; index++)
            node.GetArguments()[index].Accept(this);
    }

    public void VisitArrayType(WrappedNode2 node)
    {
        node.GetInner().Accept(this);
    }

    public void VisitIdentifier(AcceptVisitorNode node)
    {
    }

    public void VisitIndexer(Node11 node)
    {
        node.GetLeft().Accept(this);
        if (node.GetRight() != null)
            node.GetRight().Accept(this);
        if (node.GetExtra() != null)
            node.GetExtra().Accept(this);
    }

    public void VisitStringLiteral(NamedItem4 node)
    {
    }

    public void VisitDictionary(PropertyMap node)
    {
        // Only the entry values are visited; the keys are not walked.
        foreach (var entry in node.GetChildren())
            entry.Value.Accept(this);
    }

    public void VisitInitializer(ParentNode2 node)
    {
        // The parent is visited before the children, and the count is re-read on each pass.
        node.GetParent().Accept(this);
        for (var index = 0; index < node.GetChildren().Count; index++)
            node.GetChildren()[index].Accept(this);
    }

    public void VisitObjectCreation(PairNode node)
    {
        node.GetLeft().Accept(this);
        node.GetRight().Accept(this);
    }

    public void VisitCast(Triple node)
    {
        node.First().Accept(this);
        node.Second().Accept(this);
        // All three parts are visited in order without null checks.
        node.Third().Accept(this);
    }

    public void VisitReturnType(WrappedNode4 node)
    {
        node.GetInner().Accept(this);
    }

    public void VisitPreprocessor(PreprocessorNode node)
    {
    }

    public void VisitTrivia(TextPair2 node)
    {
    }

    public void VisitNode(ElementBase5 node)
    {
    }
}

/// <summary>
/// Compiles one Expression into commands in a CommandBuffer field. The field is created once per
/// instance, so every Compile call on the same instance writes into that same buffer.
/// </summary>
internal sealed class ExpressionCompiler : ExpressionCompilerBase
{
    private readonly CommandBuffer commands = new CommandBuffer();

    public ExpressionCompiler() { }

    public override ContentNode3 Compile(Expression expression, LogSinkBase log)
    {
        // After the expression's commands, a trailing no-argument command is appended. The
        // BatchOperation then gets the buffer's command list, its maximum depth and the log.
        CompileExpression(expression);
        commands.AddNoArg();
        return new BatchOperation(commands.GetCommands(), commands.GetMaxDepth(), log);
    }

    private void CompileExpression(Expression expression)
    {
        // Kinds that are not listed here emit no commands and raise no error.
        switch (expression.Kind())
        {
            case ExpressionKind.Constant: CompileConstant(expression); break;
            case ExpressionKind.Call: CompileCall(expression); break;
            case ExpressionKind.Block: CompileBlock(expression); break;
            case ExpressionKind.Default: CompileDefault(expression); break;
            case ExpressionKind.Conditional: CompileConditional(expression); break;
            case ExpressionKind.Try: CompileTry(expression); break;
            case ExpressionKind.Convert: CompileWrapped(expression); break;
        }
    }

    private void CompileBlock(Expression expression)
    {
        var block = (ChainedSource)expression;
        // Items are compiled in order, and an empty block emits nothing.
        if (block.GetItems().Length != 0)
            for (var index = 0; index < block.GetItems().Length; index++)
                CompileExpression(block.GetItems()[index]);
    }

    private void CompileCall(Expression expression)
    {
        var call = (DelegateAccessor)expression;
        // A void call is added as an Action through an as cast, which gives null when the delegate
        // is not an Action. A call with any other result type is added together with that type.
        if (call.ValueType() == typeof(void))
            commands.AddAction(call.GetDelegate() as Action);
        else
            commands.AddDelegate(call.GetDelegate(), call.ValueType());
    }

    private void CompileConstant(Expression expression)
    {
        var constant = (ValueWrapper3)expression;
        commands.AddObject(constant.GetValue());
    }

    private void CompileDefault(Expression expression)
    {
        // Uses only the expression's result type; the expression itself adds nothing.
        CompileDefault(expression.ValueType());
    }

    private void CompileDefault(System.Type type)
    {
        // A void type emits nothing, and so does a type whose looked-up default is null; any other
        // default is added as an object command.
        if (type != typeof(void))
        {
            var value = BoxedDefaults.GetDefaultValue(type);
            if (value != null) commands.AddObject(value);
        }
    }

    private void CompileConditional(Expression expression)
    {
        // Layout with a false branch: test, jump-if-true to elseOperand, true branch, command for
        // endOperand, elseOperand attached, false branch, endOperand attached. Without a false
        // branch, elseOperand is attached right after the true branch.
        var conditional = (CompoundNode)expression;
        CompileExpression(conditional.GetTest());
        var elseOperand = commands.CreateOperand();
        commands.AddJumpIfTrue(elseOperand);
        CompileExpression(conditional.GetIfTrue());
        // The false branch is compared against Expression.Void, and only a non-Void branch gets
        // the extra end operand and command.
        if (conditional.GetIfFalse() != Expression.Void)
        {
            var endOperand = commands.CreateOperand();
            commands.AppendCommand(endOperand);
            commands.AttachOperand(elseOperand);
            CompileExpression(conditional.GetIfFalse());
            commands.AttachOperand(endOperand);
        }
        else
        {
            commands.AttachOperand(elseOperand);
        }
    }

    private void CompileTry(Expression expression)
    {
        // Emission order: command for outerOperand, innerOperand flushed into the buffer, body,
        // optional filter, an int holding innerOperand's first value, outerOperand attached,
        // handler, then jump-if-false to innerOperand. Each operand refers to the place where its
        // attach or flush happened, so reordering these calls changes the jumps.
        var tryExpression = (TryExpression)expression;
        var outerOperand = commands.CreateOperand();
        commands.AppendCommand(outerOperand);
        var innerOperand = commands.CreateOperand();
        innerOperand.Flush(commands);
        CompileExpression(tryExpression.GetBody());
        if (tryExpression.GetFilter() != Expression.Void)
        {
            CompileExpression(tryExpression.GetFilter());
        }
        commands.AddInt(innerOperand.GetFirstValue());
        commands.AttachOperand(outerOperand);
        CompileExpression(tryExpression.GetHandler());
        commands.AddJumpIfFalse(innerOperand);
    }

    private void CompileWrapped(Expression expression)
    {
        // The inner expression is compiled first and a no-argument command follows it.
        var wrapped = (WrappedTypeElement)expression;
        CompileExpression(wrapped.GetInnerType());
        commands.AddNoArg();
    }
}

internal static class KindNames2
{
    /// <summary>
    /// Returns the name for each of Format0 to Format14, and throws ArgumentException for any other
    /// value, including undefined numeric casts.
    /// </summary>
    public static string GetKindName(ImageFormat3 kind)
    {
        switch (kind)
        {
            case ImageFormat3.Format0: return StringDecoder2.GetString(1580339681);
            case ImageFormat3.Format1: return StringDecoder2.GetString(1580339707);
            case ImageFormat3.Format2: return StringDecoder2.GetString(1580339597);
            case ImageFormat3.Format3: return StringDecoder2.GetString(1580339591);
            case ImageFormat3.Format4: return StringDecoder2.GetString(1580339608);
            case ImageFormat3.Format5: return StringDecoder2.GetString(1580339602);
            case ImageFormat3.Format6: return StringDecoder2.GetString(1580339623);
            case ImageFormat3.Format7: return StringDecoder2.GetString(1580339640);
            case ImageFormat3.Format8: return StringDecoder2.GetString(1580339634);
            case ImageFormat3.Format9: return StringDecoder2.GetString(1580339268);
            case ImageFormat3.Format10: return StringDecoder2.GetString(1580339289);
            case ImageFormat3.Format11: return StringDecoder2.GetString(1580339283);
            case ImageFormat3.Format12: return StringDecoder2.GetString(1580339300);
            case ImageFormat3.Format13: return StringDecoder2.GetString(1580339321);
            case ImageFormat3.Format14: return StringDecoder2.GetString(1580339314);
            default: throw new ArgumentException(StringDecoder2.GetString(1580446610));
        }
    }

    /// <summary>
    /// Case-sensitive and uses the same string ids as GetKindName. Length (3, 4 or 7) and then one
    /// character narrow the candidates, and the full equality test decides. A null name or any
    /// other length returns false.
    /// </summary>
    public static bool TryParseKind(string name, out ImageFormat3 kind)
    {
        if (name != null)
        {
            switch (name.Length)
            {
                case 3:
                    switch (name[0])
                    {
                        case 'B' when name == StringDecoder2.GetString(1580339681): kind = ImageFormat3.Format0; return true;
                        case 'G' when name == StringDecoder2.GetString(1580339707): kind = ImageFormat3.Format1; return true;
                        case 'I' when name == StringDecoder2.GetString(1580339597): kind = ImageFormat3.Format2; return true;
                        // Format4 and Format7 share the first character, so the guard accepts
                        // either name and the inner comparison picks which one it is.
                        case 'P' when name == StringDecoder2.GetString(1580339608) || name == StringDecoder2.GetString(1580339640): if (name == StringDecoder2.GetString(1580339608)) kind = ImageFormat3.Format4; else kind = ImageFormat3.Format7; return true;
                        case 'K' when name == StringDecoder2.GetString(1580339634): kind = ImageFormat3.Format8; return true;
                        case 'D' when name == StringDecoder2.GetString(1580339289): kind = ImageFormat3.Format10; return true;
                    }
                    break;
                case 4:
                    switch (name[1])
                    {
                        case 'p' when name == StringDecoder2.GetString(1580339591): kind = ImageFormat3.Format3; return true;
                        case 'b' when name == StringDecoder2.GetString(1580339602): kind = ImageFormat3.Format5; return true;
                        // Format6 and Format11 share the second character, so both names are
                        // compared here.
                        case 'e' when name == StringDecoder2.GetString(1580339623) || name == StringDecoder2.GetString(1580339283): if (name == StringDecoder2.GetString(1580339623)) kind = ImageFormat3.Format6; else kind = ImageFormat3.Format11; return true;
                        case 's' when name == StringDecoder2.GetString(1580339268): kind = ImageFormat3.Format9; return true;
                        case 'v' when name == StringDecoder2.GetString(1580339300): kind = ImageFormat3.Format12; return true;
                        case 'i' when name == StringDecoder2.GetString(1580339321): kind = ImageFormat3.Format13; return true;
                    }
                    break;
                case 7:
                    if (name == StringDecoder2.GetString(1580339314)) { kind = ImageFormat3.Format14; return true; }
                    break;
            }
        }
        // Every failure also sets kind to Format0, so callers must check the return value, because
        // Format0 is a valid result too.
        kind = ImageFormat3.Format0; return false;
    }

    public static bool TryParseKindIgnoreCase(string name, out ImageFormat3 kind)
    {
        // Lowercases with the invariant culture, then compares against lowercase names; a null name
        // gives false.
        string lower = name?.ToLowerInvariant();

        if (lower != null)
        {
            switch (lower.Length)
            {
                case 3:
                    switch (lower[0])
                    {
                        // These comparisons use string ids separate from the case-sensitive
                        // method's, and each match assigns the same enum value as there.
                        case 'b' when lower == StringDecoder2.GetString(1580697491): kind = ImageFormat3.Format0; return true;
                        case 'g' when lower == StringDecoder2.GetString(1580697497): kind = ImageFormat3.Format1; return true;
                        case 'i' when lower == StringDecoder2.GetString(1580339200): kind = ImageFormat3.Format2; return true;
                        case 'p' when lower == StringDecoder2.GetString(1580697593) || lower == StringDecoder2.GetString(1580339226): if (lower == StringDecoder2.GetString(1580697593)) kind = ImageFormat3.Format4; else kind = ImageFormat3.Format7; return true;
                        case 'k' when lower == StringDecoder2.GetString(1580339244): kind = ImageFormat3.Format8; return true;
                        case 'd' when lower == StringDecoder2.GetString(1580339238): kind = ImageFormat3.Format10; return true;
                    }
                    break;
                case 4:
                    switch (lower[1])
                    {
                        case 'p' when lower == StringDecoder2.GetString(1580697476): kind = ImageFormat3.Format3; return true;
                        case 'b' when lower == StringDecoder2.GetString(1580339256): kind = ImageFormat3.Format5; return true;
                        case 'e' when lower == StringDecoder2.GetString(1580339405) || lower == StringDecoder2.GetString(1580339398): if (lower == StringDecoder2.GetString(1580339405)) kind = ImageFormat3.Format6; else kind = ImageFormat3.Format11; return true;
                        case 's' when lower == StringDecoder2.GetString(1580339419): kind = ImageFormat3.Format9; return true;
                        case 'v' when lower == StringDecoder2.GetString(1580339436): kind = ImageFormat3.Format12; return true;
                        case 'i' when lower == StringDecoder2.GetString(1580697587): kind = ImageFormat3.Format13; return true;
                    }
                    break;
                case 7:
                    if (lower == StringDecoder2.GetString(1580350103)) { kind = ImageFormat3.Format14; return true; }
                    break;
            }
        }
        // As in TryParseKind, a failure leaves kind as Format0 and returns false.
        kind = ImageFormat3.Format0; return false;
    }
}

/// <summary>
/// For each index, pairs a text input (the name) with a stream item, renders into a wrapper around
/// that stream, and records the rendered size. BuildItems returns the wrappers in order.
/// </summary>
internal sealed class MetadataLoader : IImageConverter, System.IDisposable
{
    public PendingItems BuildPlan(IRecordSink sink)
    {
        // A null sink and a sink that is not an ObserverSource both throw ArgumentException.
        if (sink == null)
            throw new System.ArgumentException(StringDecoder2.GetString(1579583536), StringDecoder2.GetString(1579583706));
        var source = sink as ObserverSource;
        if (source == null)
            throw new System.ArgumentException(StringDecoder2.GetString(1579583727), StringDecoder2.GetString(1579583657));
        return BuildItems(source);
    }

    private PendingItems BuildItems(ObserverSource source)
    {
        var items = new PendingItems();
        for (int index = 0; index < source.GetInputs().Count; index++)
        {
            IResultSource input = source.GetInputs()[index];
            // The Text check runs before the bounds check on items, so an extra input must still
            // be Text. Example: with 3 inputs and 2 items, the third input is checked and then the
            // loop stops, giving 2 results.
            if (input.GetResult() != ArgumentKind.Text)
                throw new System.ArgumentException(StringDecoder2.GetString(1579583650), StringDecoder2.GetString(1579584348));
            string name = ((NameProvider3)input).GetText();
            if (index >= source.GetItems().Count)
                break;

            IResultSource output = source.GetItems()[index];
            // Any item that is not a Stream throws, and items already added are dropped with the
            // failed call.
            if (output.GetResult() != ArgumentKind.Stream)
                throw new System.ArgumentException(StringDecoder2.GetString(1581224982), StringDecoder2.GetString(1579584382));
            var content = new ContentStreamWrapper(((StreamWrapper4)output).GetStream());
            items.GetItems().Add(content);
            // The wrapper's buffer becomes the source's output stream before the renderer is
            // created, and each index gets its own renderer.
            source.SetOutputStream(content.GetBuffer());
            RenderBase renderer = source.CreateRenderer();
            renderer.Report(LicenseRequestKind.Conversion);
            // The cast to RenderOptions5 throws if the source is not one, and the value returned
            // by Render becomes the content size.
            content.SetSize(renderer.Render(name, content.GetSourceStream(), (RenderOptions5)source));
        }
        return items;
    }

    /// <summary>
    /// Holds nothing to release, so Dispose does nothing.
    /// </summary>
    public void Dispose() { }
}

/// <summary>
/// Takes one NumericValue3 operand and pushes its square root as a double; a negative operand sends
/// an error instead. Example: 9.0 pushes 3.0, 0.0 pushes 0.0 (zero is not negative), and -4.0
/// pushes nothing.
/// </summary>
[Serializable]
internal sealed class SquareRootOperation : BuiltinObjectList
{
    /// <summary>
    /// Each new instance starts with this false, so the parameterless constructor always sets the
    /// allowed types.
    /// </summary>
    private bool initialized = false;

    public SquareRootOperation()
    {
        if (!initialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    /// <summary>
    /// Deserialization does not run InitializeAllowedTypes, so allowedTypes is not set here.
    /// </summary>
    public SquareRootOperation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }

    public override string GetKindName() => StringDecoder2.GetString(1580571939);

    private void InitializeAllowedTypes()
    {
        allowedTypes = new Type[]
        {
            typeof(NumericValue3)
        };
    }

    public override bool Process(ExecutionContext context)
    {
        NumericValue3 operand = context.PeekDnh();
        bool isNegative = operand.ToDouble() < 0.0;
        if (isNegative)
        {
            // On error nothing is pushed, yet Process still returns true.
            ProtocolMessage.SendError(context, new LabelProvider12());
        }
        else
        {
            double result = Math.Sqrt(operand.ToDouble());
            context.Push(result);
        }
        return true;
    }
}

[Serializable]
internal sealed class StoreOperation : ConfigurableComponent
{
    private bool initialized = false;

    /// <summary>
    /// Runs InitializeAllowedTypes once at construction, with the same once-per-instance flag as
    /// the other operation.
    /// </summary>
    public StoreOperation()
    {
        if (!initialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    public StoreOperation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }

    public override string GetKindName() => StringDecoder2.GetString(1581231335);

    /// <summary>
    /// Four ArrayNode operands are declared, matching the three pops and one peek in Process.
    /// </summary>
    private void InitializeAllowedTypes()
    {
        allowedTypes = new Type[]
        {
            typeof(ArrayNode),
            typeof(ArrayNode),
            typeof(ArrayNode),
            typeof(ArrayNode)
        };
    }

    public override bool Process(ExecutionContext context)
    {
        // The first three operands are removed and discarded, and the fourth is read through
        // PeekAnb. Example: with arrays A, B, C, D and D on top, D, C and B are popped and A is
        // stored in the current scope.
        context.Pop();
        context.Pop();
        context.Pop();
        ArrayNode array = context.PeekAnb();
        context.GetCurrentScope().Store(array);
        return true;
    }
}
