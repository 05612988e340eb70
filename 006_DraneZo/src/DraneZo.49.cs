internal sealed partial class SequenceNode : SyntaxNode, System.Collections.IEnumerable, System.Collections.Generic.IEnumerable<SyntaxNode>, IBindable {
    private NodeOwner owner;
    private readonly System.Collections.Generic.IList<SyntaxNode> items = new System.Collections.Generic.List<SyntaxNode>();

    /// <summary>
    /// Fills the node through Initialize from the given bind context and binding, not from a node
    /// list.
    /// </summary>
    internal SequenceNode(BindContext context, Binding binding) {
        Initialize(context, binding);
    }

    public SequenceNode() {
    }

    /// <summary>
    /// Copies the given nodes into the list in enumeration order; a null sequence throws when the
    /// foreach starts.
    /// </summary>
    public SequenceNode(System.Collections.Generic.IEnumerable<SyntaxNode> nodes) {
        SyntaxNode current;
        foreach (SyntaxNode node in nodes) {
            current = node;
            items.Add(current);
        }
    }

    public override NodeKind Kind => NodeKind.Sequence;

    /// <summary>
    /// Returns the live backing list, not a copy, so changes made by callers show up in
    /// enumeration, equality and output.
    /// </summary>
    internal System.Collections.Generic.IList<SyntaxNode> GetItems() {
        SequenceNode node = this;
        System.Collections.Generic.IList<SyntaxNode> result = node.items;
        return result;
    }

    internal NodeOwner GetOwner() {
        SequenceNode node = this;
        NodeOwner result = node.owner;
        return result;
    }

    internal void SetOwner(NodeOwner value) => owner = value;

    public void Add(SyntaxNode item) {
        SequenceNode node = this;
        node.items.Add(item);
    }

    public void AddText(string text) {
        SequenceNode node = this;
        // Wraps the raw text in a TaggedValueNode so it sits in the list as an ordinary child.
        node.items.Add(new TaggedValueNode(text));
    }

    /// <summary>
    /// Replaces each placeholder child in place with what the binding resolves from its name, path
    /// and binding type; other children and the list length stay the same.
    /// </summary>
    internal override void Rewrite(Binding binding) {
        for (int i = 0; i < items.Count; i++) {
            if (items[i] is PlaceholderNode)
                items[i] = binding.Resolve(items[i].GetName(), items[i].GetPath(), items[i].GetBindingType());
        }
    }

    /// <summary>
    /// Writes a start event carrying this node's name, state, state value and owner, then each
    /// child in list order, then a matching end event, so consumers see the children bracketed.
    /// </summary>
    internal override void Emit(EmitContext context, EmitOptions options) {
        SequenceNode node = this;
        context.Emit(new SequenceStart(node.GetName(), node.GetState(), node.GetState().GetValue(), node.GetOwner()));
        foreach (SyntaxNode item in node.items) item.WriteTo(context, options);
        context.Emit(new SequenceEnd());
    }

    public override void Accept(NodeVisitor visitor) {
        NodeVisitor target = visitor;
        SequenceNode node = this;
        target.Visit(node);
    }

    /// <summary>
    /// Two sequences are equal only when their states are equal and their children match pairwise
    /// in the same order; [a, b] and [b, a] are not equal.
    /// </summary>
    public override bool Equals(object obj) {
        SequenceNode candidate = obj as SequenceNode;
        SequenceNode other = candidate;
        if (other != null && object.Equals(GetState(), other.GetState()) && items.Count == other.items.Count) {
            for (int i = 0; i < items.Count; i++)
                if (!object.Equals(items[i], other.items[i]))
                    return false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Folds the children in order and then the state, which matches the order-sensitive equality
    /// above.
    /// </summary>
    public override int GetHashCode() {
        int hash = 0;
        SyntaxNode current;
        foreach (SyntaxNode item in items) {
            current = item;
            hash = HashUtility.Combine(hash, current);
        }
        hash = HashUtility.Combine(hash, GetState());
        return hash;
    }

    internal override System.Collections.Generic.IEnumerable<SyntaxNode> EnumerateChildren(DisplayOptions options) {
        // Enter and Leave bracket the walk; Leave also runs when the caller stops early or a
        // child throws.
        options.Enter();
        try {
            // Yields this node before its children, so the walk is depth-first pre-order.
            yield return this;
            foreach (SyntaxNode item in items) {
                foreach (SyntaxNode child in item.EnumerateChildren(options))
                    yield return child;
            }
        } finally {
            options.Leave();
        }
    }

    internal override string Render(DisplayOptions options) {
        // When the display options refuse entry, a fixed table string is returned instead of the
        // children.
        if (!options.TryEnter()) return StringTable.GetString(620597164);
        using (StringBuilderPool.PooledBuilder pooled = StringBuilderPool.Acquire()) {
            System.Text.StringBuilder stringBuilder = pooled.Builder;
            stringBuilder.Append(StringTable.GetString(619190356));
            foreach (SyntaxNode item in items) {
                // A separator is added before an item only once the builder holds more than two
                // characters.
                if (stringBuilder.Length > 2) stringBuilder.Append(StringTable.GetString(619638983));
                stringBuilder.Append(item.Render(options));
            }
            stringBuilder.Append(StringTable.GetString(619190317));
            options.Leave();
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// Enumerates the live list, so adding or removing items during a foreach makes the List
    /// enumerator throw.
    /// </summary>
    public System.Collections.Generic.IEnumerator<SyntaxNode> GetEnumerator() {
        SequenceNode node = this;
        System.Collections.Generic.IEnumerator<SyntaxNode> result = node.GetItems().GetEnumerator();
        return result;
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        SequenceNode node = this;
        System.Collections.Generic.IEnumerator<SyntaxNode> result = node.GetEnumerator();
        return result;
    }

    /// <summary>
    /// Ignores the type and binding type and initializes with a fresh, empty Binding.
    /// </summary>
    void IBindable.Bind(BindContext context, System.Type type, BindingType bindingType) => Initialize(context, new Binding());

    /// <summary>
    /// Emits with default EmitOptions; the render context is not used.
    /// </summary>
    void IBindable.Emit(EmitContext context, RenderContext renderContext) {
        SequenceNode node = this;
        EmitContext target = context;
        EmitOptions options = new EmitOptions();
        node.Emit(target, options);
    }
}

internal sealed class TypeHierarchy {

    /// <summary>
    /// Lazily yields each interface of the type, followed by its generic definition when it is
    /// constructed, then each class up the base chain with the same handling; a null type yields
    /// nothing.
    /// </summary>
    private static System.Collections.Generic.IEnumerable<System.Type> GetBaseTypes(System.Type root) {
        if (root == null) yield break;
        foreach (System.Type contract in root.GetInterfaces()) {
            yield return contract;
            if (contract.IsConstructedGenericType)
                yield return contract.GetGenericTypeDefinition();
        }
        for (System.Type baseType = root.BaseType; baseType != null; baseType = baseType.BaseType) {
            yield return baseType;
            if (baseType.IsConstructedGenericType)
                yield return baseType.GetGenericTypeDefinition();
        }
    }
}
