/*
 * Exposes a FrameNode to the scripting layer as eight read-write properties, each backed by a
 * getter and a setter, plus one read-only content property. Getters pass the node value to elfy.
 * Setters unwrap the incoming CssValue with ajoz and coerce it with Convert.ChangeType before
 * assigning it to the node. Only ContentDocument goes through CollectionWrapperFactory, and it
 * returns null when the node has none.
 */
using System.Runtime.CompilerServices;

using DraneZo;

using System.ComponentModel;



using System;

internal sealed class FrameElementAdapter : StylePropertyGroupBase<FrameNode>
{
	[SpecialName]
	public override string ElementName()
	{
		return ResourceStrings.yfi(990687913);
	}

	[SpecialName]
	public override string ElementNamespace()
	{
		return ResourceStrings.yfi(990690106);
	}

	protected override void DefineAttributes(PropertyCollectionBase<FrameNode>.PropertyRegistrar registrar)
	{
		registrar.elgc(ResourceStrings.yfi(990687872), ValueKind.ReadWrite, new PropertyGetter<FrameNode, CssValue>(GetFrameBorder), new PropertySetter<FrameNode, CssValue>(SetFrameBorder));
		registrar.elgc(ResourceStrings.yfi(990687986), ValueKind.ReadWrite, new PropertyGetter<FrameNode, CssValue>(GetLongDesc), new PropertySetter<FrameNode, CssValue>(SetLongDesc));
		registrar.elgc(ResourceStrings.yfi(990687969), ValueKind.ReadWrite, new PropertyGetter<FrameNode, CssValue>(GetMarginHeight), new PropertySetter<FrameNode, CssValue>(SetMarginHeight));
		registrar.elgc(ResourceStrings.yfi(990687964), ValueKind.ReadWrite, new PropertyGetter<FrameNode, CssValue>(GetMarginWidth), new PropertySetter<FrameNode, CssValue>(SetMarginWidth));
		registrar.elgc(ResourceStrings.yfi(990426436), ValueKind.ReadWrite, new PropertyGetter<FrameNode, CssValue>(GetName), new PropertySetter<FrameNode, CssValue>(SetName));
		registrar.elgc(ResourceStrings.yfi(990687950), ValueKind.ReadWrite, new PropertyGetter<FrameNode, CssValue>(GetNoResize), new PropertySetter<FrameNode, CssValue>(SetNoResize));
		registrar.elgc(ResourceStrings.yfi(990687549), ValueKind.ReadWrite, new PropertyGetter<FrameNode, CssValue>(GetScrolling), new PropertySetter<FrameNode, CssValue>(SetScrolling));
		registrar.elgc(ResourceStrings.yfi(990431140), ValueKind.ReadWrite, new PropertyGetter<FrameNode, CssValue>(GetSrc), new PropertySetter<FrameNode, CssValue>(SetSrc));
		// This is the only entry with a null setter, which matches its ReadOnly kind.
		registrar.elgc(ResourceStrings.yfi(990687533), ValueKind.ReadOnly, new PropertyGetter<FrameNode, CssValue>(GetContentDocument), null);
	}

	private CssValue GetFrameBorder(FrameNode node)
	{
		return this.elfy(node.FrameBorder);
	}

	private void SetFrameBorder(FrameNode node, CssValue value)
	{
		// Convert.ChangeType passes a null value through as null for string, so a script can clear
		// the attribute. A value that is neither a string nor IConvertible throws
		// InvalidCastException.
		node.FrameBorder = (string)Convert.ChangeType(value.ajoz(), typeof(string));
	}

	private CssValue GetLongDesc(FrameNode node)
	{
		return this.elfy(node.LongDesc);
	}

	private void SetLongDesc(FrameNode node, CssValue value)
	{
		node.LongDesc = (string)Convert.ChangeType(value.ajoz(), typeof(string));
	}

	private CssValue GetMarginHeight(FrameNode node)
	{
		return this.elfy(node.MarginHeight);
	}

	private void SetMarginHeight(FrameNode node, CssValue value)
	{
		node.MarginHeight = (string)Convert.ChangeType(value.ajoz(), typeof(string));
	}

	private CssValue GetMarginWidth(FrameNode node)
	{
		return this.elfy(node.MarginWidth);
	}

	private void SetMarginWidth(FrameNode node, CssValue value)
	{
		node.MarginWidth = (string)Convert.ChangeType(value.ajoz(), typeof(string));
	}

	private CssValue GetName(FrameNode node)
	{
		return this.elfy(node.Name);
	}

	private void SetName(FrameNode node, CssValue value)
	{
		node.Name = (string)Convert.ChangeType(value.ajoz(), typeof(string));
	}

	private CssValue GetNoResize(FrameNode node)
	{
		// Unlike the other getters, this value is a bool, and it is boxed explicitly before elfy
		// receives it.
		return this.elfy((object)node.NoResize);
	}

	private void SetNoResize(FrameNode node, CssValue value)
	{
		// A null value throws InvalidCastException here, because Convert.ChangeType cannot produce
		// a bool from null. A string such as "true" converts, while "yes" throws FormatException.
		node.NoResize = (bool)Convert.ChangeType(value.ajoz(), typeof(bool));
	}

	private CssValue GetScrolling(FrameNode node)
	{
		return this.elfy(node.Scrolling);
	}

	private void SetScrolling(FrameNode node, CssValue value)
	{
		node.Scrolling = (string)Convert.ChangeType(value.ajoz(), typeof(string));
	}

	private CssValue GetSrc(FrameNode node)
	{
		return this.elfy(node.Src);
	}

	private void SetSrc(FrameNode node, CssValue value)
	{
		node.Src = (string)Convert.ChangeType(value.ajoz(), typeof(string));
	}

	private CssValue GetContentDocument(FrameNode node)
	{
		// A missing content document is reported as null rather than as a wrapper.
		FormInfo contentDocument = node.ContentDocument;
		if (contentDocument == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(contentDocument, this.eeiq()).eyxn();
	}
}
