internal sealed partial class LayeredMatrix : ValueDescriptor, IPairedNode
{
    private ScriptValue2 primary;

    private ScriptValue2 secondary;

    private NodePair nodes;

    /// <summary>
    /// The base is created with BindingFlags2.Method. The nodes pair is kept so that GetFirst and
    /// GetSecond forward to it.
    /// </summary>
    public LayeredMatrix(NodePair nodes, Context6 context, PropertyDefinition definition) : base(BindingFlags2.Method)
    {
        this.nodes = nodes;
        // A primary function is always built with 48.
        primary = new LayeredMatrix.IndexedFunction(context, nodes, definition, 48);
        // A secondary function is built with 80 only when the definition's source is not
        // Context2.Local or the definition is not complete; otherwise it stays null.
        if (definition.Source() != Context2.Local || !definition.IsComplete())
        {
            secondary = new LayeredMatrix.IndexedFunction(context, nodes, definition, 80);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override ScriptValue2 GetPrimary()
    {
        return primary;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override ScriptValue2 GetSecondary()
    {
        // This can return null when the constructor skipped the secondary function.
        return secondary;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public NodeDefinition GetFirst()
    {
        return nodes.GetFirst();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public NodeCollection2 GetSecond()
    {
        return nodes.GetSecond();
    }

    public override string ToString()
    {
        // This reads the first element of the second node collection, or gives the prefix alone
        // when that collection is empty.
        if (GetSecond().GetItemCount() == 0)
        {
            return string.Format(StringDecoder2.GetString(1580461411), System.Array.Empty<object>());
        }
        return string.Format(StringDecoder2.GetString(1580461411) + GetSecond()[0].Name(), System.Array.Empty<object>());
    }

    public LayeredMatrix WithIndex(int index)
    {
        // MemberwiseClone shares nodes with the original. Both functions are then swapped for
        // re-indexed clones, so the original keeps its own index.
        var copy = (LayeredMatrix)MemberwiseClone();
        copy.primary = ((LayeredMatrix.IndexedFunction)primary).CloneWithIndex(index);
        // A null secondary stays null in the copy.
        if (secondary != null)
        {
            copy.secondary = ((LayeredMatrix.IndexedFunction)secondary).CloneWithIndex(index);
        }
        return copy;
    }

    private sealed partial class IndexedFunction : CallExpression
    {
        private int index;

        public override ScriptValue2 Invoke(ScriptValue2 target, ScriptValue2[] arguments)
        {
            // The index is placed in front of the caller's arguments; for example, index 3 with
            // arguments [a, b] is invoked as [3, a, b]. The target must be an ArrayObject, or the
            // cast throws InvalidCastException.
            ScriptValue2[] extended = new ScriptValue2[arguments.Length + 1];
            System.Array.Copy(arguments, 0, extended, 1, arguments.Length);
            extended[0] = ScriptValue2.Create(((ArrayObject)target).GetContext(), (object)index);
            return base.Invoke(target, extended);
        }

        public LayeredMatrix.IndexedFunction CloneWithIndex(int index)
        {
            // The shallow clone keeps everything else from the original function and changes only
            // the index.
            var copy = (LayeredMatrix.IndexedFunction)MemberwiseClone();
            copy.index = index;
            return copy;
        }
    }
}
