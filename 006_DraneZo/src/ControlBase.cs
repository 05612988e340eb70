/*
 * Abstract list node that keeps the page context it was built with in a settable field. Subclasses
 * implement Attach, and Wrap packages any value as a ScriptValue tied to the parent node.
 */
using System;

[Serializable]
internal abstract class ControlBase : NamedListNode
{
	private IPageContext2 source;

	public abstract void Attach(IPageContext2 context);

	public ControlBase(IPageContext2 context)
		: base(context)
	{
		SetSource(context);
	}

	/// <summary>
	/// Passes the script value, not the context, to the base, but still records the context as the
	/// source.
	/// </summary>
	protected ControlBase(IPageContext2 context, ScriptValue value)
		: base(value)
	{
		SetSource(context);
	}

	public IPageContext2 GetSource()
	{
		return source;
	}

	public void SetSource(IPageContext2 context)
	{
		source = context;
	}

	public BoundValue Wrap<T>(T value)
	{
		return new ScriptValue(value, GetParentNode());
	}

	public override string GetDisplaySuffix()
	{
		return StringTable5.Lookup(-844388333);
	}
}
