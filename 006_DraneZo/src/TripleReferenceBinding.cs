/*
 * Exposes a TripleReferenceItem's X, Y and Z nodes as three read-only bound properties. Each
 * getter returns null for a missing node; otherwise it converts the node with ValueConverter.cill
 * and this binding's bybm() result.
 */
using System;

internal sealed class TripleReferenceBinding : BindingBase<TripleReferenceItem>
{
	public override string BindingName()
	{
		return StringTable.xmn(-74620686);
	}

	public override string BindingPath()
	{
		return StringTable.xmn(-74615675);
	}

	protected override void RegisterBinding(BindingContext<TripleReferenceItem>.PropertyBuilder builder)
	{
		// The X key is shared with FloatPropertyBinding, and BindingPath's key with
		// ElementMetadataBinding.
		builder.fazh(StringTable.xmn(-74897088), ValueKind.Read, new Func<TripleReferenceItem, BindingValue>(this.GetX), null);
		builder.fazh(StringTable.xmn(-74897035), ValueKind.Read, new Func<TripleReferenceItem, BindingValue>(this.GetY), null);
		builder.fazh(StringTable.xmn(-74849208), ValueKind.Read, new Func<TripleReferenceItem, BindingValue>(this.GetZ), null);
	}

	private BindingValue GetX(TripleReferenceItem item)
	{
		DomNode2 x = item.X;
		// A null node returns before ValueConverter is called; GetY and GetZ do the same.
		if (x == null)
		{
			return null;
		}
		return ValueConverter.cill(x, this.bybm()).cilj();
	}

	private BindingValue GetY(TripleReferenceItem item)
	{
		DomNode2 y = item.Y;
		if (y == null)
		{
			return null;
		}
		return ValueConverter.cill(y, this.bybm()).cilj();
	}

	private BindingValue GetZ(TripleReferenceItem item)
	{
		DomNode2 z = item.Z;
		if (z == null)
		{
			return null;
		}
		return ValueConverter.cill(z, this.bybm()).cilj();
	}
}
