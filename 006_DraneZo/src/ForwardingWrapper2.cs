/*
 * Forwards tree-navigation queries to a target obtained from ApplyPendingTarget. Each accessor
 * fetches that target again on every call and passes back the target's answer unchanged, so the
 * wrapper keeps no navigation state of its own.
 */
using System;
using System.Runtime.CompilerServices;

internal class ForwardingWrapper2 : DelegatingNode2, IDocumentTree2, IContentWriter, IPropertySet, IDisposable
{
	[SpecialName]
	public CssValue __nded155d718101d326f0f898e()
	{
		// The cast throws InvalidCastException if the resolved target does not implement
		// IDocumentTree2.
		return ((IDocumentTree2)ApplyPendingTarget()).__nded155d718101d326f0f898e();
	}

	[SpecialName]
	public CssValue GetLastChild()
	{
		return ((IDocumentTree2)ApplyPendingTarget()).GetLastChild();
	}

	[SpecialName]
	public AnchorFlags GetRoot()
	{
		return ((IDocumentTree2)ApplyPendingTarget()).GetRoot();
	}

	[SpecialName]
	public AnchorFlags GetParent()
	{
		return ((IDocumentTree2)ApplyPendingTarget()).GetParent();
	}

	[SpecialName]
	public CssValue __n9c8becf475640c5b1da62452()
	{
		return ((IDocumentTree2)ApplyPendingTarget()).__n9c8becf475640c5b1da62452();
	}

	[SpecialName]
	public CssValue GetPreviousSibling()
	{
		return ((IDocumentTree2)ApplyPendingTarget()).GetPreviousSibling();
	}
}
