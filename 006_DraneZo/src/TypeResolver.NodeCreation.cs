/// <summary>
/// Содержит внутренние методы для иерархий <see cref="ValueBase2"/>.
/// </summary>
internal sealed partial class TypeResolver
{
    /// <summary>
    /// Walks up the parent chain from node and returns true at the first node whose
    /// HasReference(key) holds, with match set to that node. A node with no parent is tested alone
    /// and match stays node even when false. If the walk runs out of parents, match ends null.
    /// </summary>
    internal static bool ContainsMatch(ValueBase2 node, ValueBase2.ReferenceKey key, out ValueBase2 match)
    {
        match = node;
        if ((object)node.parent == (object)null)
        {
            return node.HasReference(key);
        }

        while (!match.HasReference(key))
        {
            match = match.parent;
            if ((object)match == null)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Same walk as ContainsMatch, but using TryResolve, so value comes from the matching node. A
    /// node without a parent is cast to ObjectFactory, so a parentless node of another type throws
    /// InvalidCastException.
    /// </summary>
    internal static bool FindMatch(ValueBase2 node, ValueBase2.ReferenceKey key, bool exact, out ValueBase2 match, out Value2 value)
    {
        match = node;
        value = null;
        if ((object)node.parent == (object)null)
        {
            return ((ObjectFactory)(object)node).TryResolve(key, exact, out var perfectMatchNode, out value);
        }

        // Each failed attempt overwrites value, so on false it holds whatever the last TryResolve
        // returned.
        while (!match.TryResolve(key, exact, out var perfectMatchNode1, out value))
        {
            match = match.parent;
            if ((object)match == null)
            {
                return false;
            }
        }

        return true;
    }

    internal static Writer2 CreateHyjNode(ExecutionContext context, ValueBase2 parent, bool flag)
    {
        Writer2 result = new Writer2(context, flag);
        // The parent link set here is what ContainsMatch and FindMatch follow upward.
        result.parent = parent;
        return result;
    }

    internal static ActionScope CreateAiyNode(ExecutionContext context, ActionBase4 action, Value2 value)
    {
        ActionScope result = new ActionScope(context, action, value);
        // The new scope's parent is the action's owner, not the action itself.
        result.parent = action.Owner;
        return result;
    }

    internal static ObjectFactory CreateKfrNode(ExecutionContext context, ArgumentNode argument, Value2 value)
    {
        ObjectFactory result = new ObjectFactory(context, argument);
        // The factory becomes the root of its chain, which is the parentless case FindMatch
        // handles by casting to ObjectFactory.
        result.parent = null;
        return result;
    }

    internal static BindingScope CreateIoaNode(ExecutionContext context, ArgumentNode argument, ValueBase2 parent, bool first, bool second)
    {
        BindingScope result = new BindingScope(context, argument, first, second);
        result.parent = parent;
        return result;
    }

    internal static BindingTable CloneNode(ExecutionContext context, BindingTable table)
    {
        // Built through BindingTable's copy constructor, and no parent is set here.
        BindingTable result = new BindingTable(table);
        return result;
    }

    internal static FunctionScope CreateAfjNode(ExecutionContext context, ValueBase2 parent)
    {
        FunctionScope result = new FunctionScope(context);
        result.parent = parent;
        return result;
    }
}
