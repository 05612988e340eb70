/*
 * Exposes a SequenceNode as a length property and an item method that wraps the entry at an index.
 * Every value it produces gets one more provider after the base one is attached.
 */
using System.Runtime.CompilerServices;

using DraneZo;

using System.ComponentModel;


using System;

internal sealed class SequenceAdapter : StylePropertyGroupBase<SequenceNode>
{
	[SpecialName]
	public override string ElementName()
	{
		return ResourceStrings.yfi(990677491);
	}

	protected override void DefineAttributes(PropertyCollectionBase<SequenceNode>.PropertyRegistrar registrar)
	{
		registrar.elgc(ResourceStrings.yfi(990444809), ValueKind.ReadOnly, new PropertyGetter<SequenceNode, CssValue>(GetLength), null);
		registrar.elgb(ResourceStrings.yfi(990479787), new MethodDelegate<SequenceNode, CssValue[], CssValue>(InvokeItem));
	}

	private CssValue GetLength(SequenceNode node)
	{
		return this.elfy((object)node.Length);
	}

	private CssValue InvokeItem(SequenceNode node, CssValue[] arguments)
	{
		// Convert.ChangeType rounds instead of truncating, so 2.7 selects index 3. A missing
		// argument throws IndexOutOfRangeException.
		int index = (int)Convert.ChangeType(arguments[0].aalw(), typeof(int));
		FormInfo item = node[index];
		// A null entry from the indexer reaches the script as null.
		if (item == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(item, this.eeiq()).eyxn();
	}

	protected override void AttachProvider(CssValue value)
	{
		base.AttachProvider(value);
		// This runs after the base attachment, so the base setup is in place before fbwh adds the
		// provider obtained from hrf.
		value.fbwh(eeiq().ahdn<hrf>().cgfj<SequenceNode, DomNode3>());
	}
}
