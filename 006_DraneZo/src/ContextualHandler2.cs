/// <summary>
/// An abstract two-operand node that also records an owner and a source, set once in the
/// constructor through private setters and readable afterwards; subclasses decide CanHandle.
/// </summary>
internal abstract class ContextualHandler2 : TwoOperandNode
{
	private AnchorValue _owner;

	private PathPattern _source;

	public abstract bool CanHandle();

	protected ContextualHandler2(AnchorValue owner, PathPattern source, LayerGrid left, LayerGrid right)
		: base(left, right)
	{
		SetOwner(owner);
		SetSource(source);
	}

	public AnchorValue GetOwner()
	{
		return _owner;
	}

	private void SetOwner(AnchorValue owner)
	{
		_owner = owner;
	}

	public PathPattern GetSource()
	{
		return _source;
	}

	private void SetSource(PathPattern source)
	{
		_source = source;
	}
}
