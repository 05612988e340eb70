/// <summary>
/// A hidden, locked, read-only alias that forwards value reads, writes and dirty checks to a
/// wrapped entity, always reports itself as valid and ignores SetDirty. Built from another
/// ForwardingNode, it wraps that node's target instead, so Clone shares the same target and then
/// copies the current flags over the constructor's defaults.
/// </summary>
internal sealed class ForwardingNode : NamedEntity
{
	private NamedEntity inner;

	private VariableScope context;

	public ForwardingNode(VariableScope owner, string name, NamedEntity source, VariableScope scope)
		: base(owner, name)
	{
		if (source.IsValid())
		{
			ForwardingNode forwarding = source as ForwardingNode;
			inner = forwarding.inner;
			context = forwarding.context;
		}
		else
		{
			inner = source;
		}
		SetReadOnly(true);
		SetLocked(true);
		SetHidden(true);
		// In both branches the context ends up as the scope argument.
		context = scope;
	}

	public VariableScope GetContext()
	{
		return context;
	}

	public override bool IsValid()
	{
		return true;
	}

	public override bool IsDirty()
	{
		return inner.IsDirty();
	}

	protected override void SetDirty(bool dirty)
	{
	}

	public override NamedEntity Clone()
	{
		ForwardingNode clone = new ForwardingNode(GetOwner(), GetName(), this, GetContext());
		clone.SetLocked(IsLocked());
		clone.SetHidden(IsHidden());
		clone.SetReadOnly(IsReadOnly());
		return clone;
	}

	public override Operand GetValue(VariableScope scope)
	{
		return inner.GetValue(scope);
	}

	public override void SetValue(VariableScope scope, Operand value)
	{
		inner.SetValue(scope, value);
	}

	internal override ChangeKind CreateResult()
	{
		return ChangeKind.None;
	}
}
