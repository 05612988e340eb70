/*
 * Pairs a member kind, a list-backed host, an inner element and three flags, all set in the
 * constructor through private setters. Resolve hands the host, the inner element and the locked
 * flag to the enumerator, and visitors are dispatched to VisitCondition. Rebind returns this same
 * instance when both arguments are the current host and inner element. Otherwise it returns a new
 * node that keeps the kind and all three flags.
 */
using System.Runtime.CompilerServices;

internal sealed class PropertyBinding : ElementBase, IResourceProvider3
{
	public PropertyBinding(MemberKind t, ListBackedPropertyHost l, bool m, ElementBase c, bool u, bool s) : base(NodeKind5.Property)
	{
		this.SetMemberKind(t);
		this.SetHost(l);
		this.SetLoaded(m);
		this.Inner = c;
		this.SetFlagged(u);
		this.SetLocked(s);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public MemberKind GetDictionary()
	{
		return this.memberKind;
	}

	private void SetMemberKind(MemberKind a)
	{
		this.memberKind = a;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public ListBackedPropertyHost GetStream()
	{
		return this.host;
	}

	private void SetHost(ListBackedPropertyHost a)
	{
		this.host = a;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public bool IsLoaded()
	{
		return this.loaded;
	}

	private void SetLoaded(bool a)
	{
		this.loaded = a;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public ElementBase GetInner()
	{
		return this.Inner;
	}

	ElementBase IResourceProvider3.GetElement()
	{
		return this.GetInner();
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal bool IsFlagged()
	{
		return this.flagged;
	}

	private void SetFlagged(bool a)
	{
		this.flagged = a;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal bool IsLocked()
	{
		return this.locked;
	}

	private void SetLocked(bool a)
	{
		this.locked = a;
	}

	internal override ElementBase Resolve(ref ExpressionContext.NodeEnumerator a)
	{
		return a.NextConditional(this.GetStream(), this.GetInner(), this.IsLocked());
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private PropertyBinding CreateCopy(ListBackedPropertyHost a, ElementBase b)
	{
		return new PropertyBinding(this.GetDictionary(), a, this.IsLoaded(), b, this.IsFlagged(), this.IsLocked());
	}

	protected internal override object AcceptVisitor(NodeVisitor a)
	{
		return a.VisitCondition(this);
	}

	/// <summary>
	/// Both checks compare by reference. For example, passing the current host with a different
	/// inner element yields a copy, while passing both current values returns this, so callers can
	/// compare the result with the original to detect a change.
	/// </summary>
	public PropertyBinding Rebind(ListBackedPropertyHost a, ElementBase b)
	{
		ListBackedPropertyHost host = a;
		if (host != this.GetStream())
		{
			return this.CreateCopy(a, b);
		}
		ElementBase inner = b;
		if (inner != this.GetInner())
		{
			return this.CreateCopy(a, b);
		}
		return this;
	}

	internal ElementBase Inner;

	private MemberKind memberKind;

	private ListBackedPropertyHost host;

	private bool loaded;

	private bool flagged;

	private bool locked;
}
