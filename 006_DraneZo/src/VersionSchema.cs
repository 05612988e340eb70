/*
 * Exposes the Version string of a VersionedItem as one read-write property. It is read through
 * ToCssValue and written back through Convert.ChangeType.
 */
using System;

internal sealed class VersionSchema : StylePropertyGroupBase<VersionedItem>
{
	public override string GetElementName()
	{
		return ResourceStrings.Get(990687623);
	}

	public override string GetElementNamespace()
	{
		return ResourceStrings.Get(990690106);
	}

	protected override void DefineAttributes(PropertyCollectionBase<VersionedItem>.PropertyRegistrar registrar)
	{
		registrar.AddProperty(ResourceStrings.Get(990481839), ValueKind.ReadWrite, GetVersion, SetVersion);
	}

	private CssValue GetVersion(VersionedItem item)
	{
		return ToCssValue(item.Version);
	}

	/// <summary>
	/// Convert.ChangeType formats a non-string primitive with the current culture, and a null
	/// primitive sets Version to null.
	/// </summary>
	private void SetVersion(VersionedItem item, CssValue value)
	{
		item.Version = (string)Convert.ChangeType(value.GetPrimitiveValue(), typeof(string));
	}
}
