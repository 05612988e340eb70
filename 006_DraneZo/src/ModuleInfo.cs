/// <summary>
/// Immutable bundle of owner, head and tail nodes, binding table, context, and optional policy and
/// action. Each With method returns a new copy with one field changed and leaves the original
/// untouched. FindNode walks up from Head through parent links, and the two policy helpers report
/// on Policy.
/// </summary>
internal sealed class ModuleInfo {
    public readonly INamed3 Owner;
    public readonly ValueBase2 Head;
    public readonly ValueBase2 Tail;
    public readonly BindingTable Source;
    public readonly ConverterContext Context;
    public readonly ActionBase4 Action;
    public readonly FlowController Policy;
    internal ModuleInfo(INamed3 owner, ValueBase2 head, ValueBase2 tail, BindingTable source, ConverterContext context, FlowController policy = null, ActionBase4 action = null) {
        Owner = owner;
        Head = head;
        Tail = tail;
        Source = source;
        Context = context;
        Action = action;
        Policy = policy;
    }
    /// <summary>
    /// False when no policy is attached; otherwise true only while the policy's state equals
    /// PageState.Active.
    /// </summary>
    internal bool IsPolicyActive() {
        bool result;
        if (this.Policy != null) {
            result = (this.Policy.state == PageState.Active);
        } else {
            result = false;
        }
        return result;
    }
    public ModuleInfo WithHead(ValueBase2 head)
    {
        // Policy and Action go in the constructor's optional positions, so the copy keeps both.
        return new ModuleInfo(this.Owner, head, this.Tail, this.Source, this.Context, this.Policy, this.Action);
    }
    public ModuleInfo WithTail(ValueBase2 tail)
    {
        return new ModuleInfo(this.Owner, this.Head, tail, this.Source, this.Context, this.Policy, this.Action);
    }
    public ModuleInfo WithSource(BindingTable source)
    {
        return new ModuleInfo(this.Owner, this.Head, this.Tail, source, this.Context, this.Policy, this.Action);
    }
    public ModuleInfo WithPolicy(FlowController policy)
    {
        return new ModuleInfo(this.Owner, this.Head, this.Tail, this.Source, this.Context, policy, this.Action);
    }
    /// <summary>
    /// Returns the nearest node, starting at Head itself, that has its own binding; null when Head
    /// is null or no ancestor has one.
    /// </summary>
    internal ValueBase2 FindNode()
    {
        ValueBase2 node = this.Head;
        while (node != null)
        {
            bool flag = node.HasThisBinding();
            if (flag)
            {
                return node;
            }
            node = node.parent;
        }
        return null;
    }
    /// <summary>
    /// Looks only at whether a policy exists, not at its state, so an inactive policy still yields
    /// PolicyFlag.Active, unlike IsPolicyActive.
    /// </summary>
    internal PolicyFlag GetPolicyFlag()
    {
        bool flag = this.Policy == null;
        PolicyFlag result;
        if (flag)
        {
            result = PolicyFlag.None;
        }
        else
        {
            result = PolicyFlag.Active;
        }
        return result;
    }
}
