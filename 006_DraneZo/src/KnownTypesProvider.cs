/*
 * Node provider whose overrides all return constants: supported, pinned and animated are true, its
 * kind is TypeProvider, and Types lists FilterGroup and UnitKindProvider.
 */
using System;

internal sealed class KnownTypesProvider : LabeledNode, IIdentity, Element8, BlockBox, IContentWriter, IPropertySet, IDisposable
{
	public override bool IsSupported()
	{
		return true;
	}

	public override bool IsPinned()
	{
		return true;
	}

	public override Type[] Types()
	{
		return new Type[] { typeof(FilterGroup), typeof(UnitKindProvider) };
	}

	public override bool IsAnimated()
	{
		return true;
	}

	public override NodeKind8 Font()
	{
		return NodeKind8.TypeProvider;
	}
}
