/*
 * Exposes a MaskNode's attributes to the scripting layer as nine read-only properties.
 * DefineAttributes pairs each resource-string name with a getter and a null setter. Every getter
 * follows one rule: a null node value returns null, and any other value is wrapped by
 * CollectionWrapperFactory.eyxp with the provider from eeiq() and then converted by eyxn.
 * UseElementAdapter uses the same namespace id and several of the same property ids.
 */
using System.Runtime.CompilerServices;

using DraneZo;

using System.ComponentModel;



internal sealed class MaskElementAdapter : StylePropertyGroupBase<MaskNode>
{
	[SpecialName]
	public override string ElementName()
	{
		return ResourceStrings.yfi(990703270);
	}

	[SpecialName]
	public override string ElementNamespace()
	{
		return ResourceStrings.yfi(990675499);
	}

	protected override void DefineAttributes(PropertyCollectionBase<MaskNode>.PropertyRegistrar registrar)
	{
		registrar.elgc(ResourceStrings.yfi(990703251), ValueKind.ReadOnly, new PropertyGetter<MaskNode, CssValue>(GetMaskUnits), null);
		registrar.elgc(ResourceStrings.yfi(990703235), ValueKind.ReadOnly, new PropertyGetter<MaskNode, CssValue>(GetMaskContentUnits), null);
		// This id and the four registered after the two size properties also appear in
		// UseElementAdapter, so both elements expose those properties under identical names.
		registrar.elgc(ResourceStrings.yfi(990437358), ValueKind.ReadOnly, new PropertyGetter<MaskNode, CssValue>(GetX), null);
		registrar.elgc(ResourceStrings.yfi(990437339), ValueKind.ReadOnly, new PropertyGetter<MaskNode, CssValue>(GetY), null);
		registrar.elgc(ResourceStrings.yfi(990438813), ValueKind.ReadOnly, new PropertyGetter<MaskNode, CssValue>(GetWidth), null);
		registrar.elgc(ResourceStrings.yfi(990439405), ValueKind.ReadOnly, new PropertyGetter<MaskNode, CssValue>(GetHeight), null);
		registrar.elgc(ResourceStrings.yfi(990675568), ValueKind.ReadOnly, new PropertyGetter<MaskNode, CssValue>(GetRequiredFeatures), null);
		registrar.elgc(ResourceStrings.yfi(990675567), ValueKind.ReadOnly, new PropertyGetter<MaskNode, CssValue>(GetRequiredExtensions), null);
		registrar.elgc(ResourceStrings.yfi(990675520), ValueKind.ReadOnly, new PropertyGetter<MaskNode, CssValue>(GetSystemLanguage), null);
	}

	/// <summary>
	/// Returns null, not a wrapped value, when the node has no MaskUnits, so scripts see null for
	/// an absent attribute.
	/// </summary>
	private CssValue GetMaskUnits(MaskNode node)
	{
		FormInfo maskUnits = node.MaskUnits;
		if (maskUnits == null)
		{
			return null;
		}
		// eyxp is called again on every read, and this adapter keeps no cache of the result.
		return CollectionWrapperFactory.eyxp(maskUnits, this.eeiq()).eyxn();
	}

	private CssValue GetMaskContentUnits(MaskNode node)
	{
		FormInfo maskContentUnits = node.MaskContentUnits;
		if (maskContentUnits == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(maskContentUnits, this.eeiq()).eyxn();
	}

	private CssValue GetX(MaskNode node)
	{
		FormInfo x = node.X;
		if (x == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(x, this.eeiq()).eyxn();
	}

	private CssValue GetY(MaskNode node)
	{
		FormInfo y = node.Y;
		if (y == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(y, this.eeiq()).eyxn();
	}

	private CssValue GetWidth(MaskNode node)
	{
		FormInfo width = node.Width;
		if (width == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(width, this.eeiq()).eyxn();
	}

	private CssValue GetHeight(MaskNode node)
	{
		FormInfo height = node.Height;
		if (height == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(height, this.eeiq()).eyxn();
	}

	private CssValue GetRequiredFeatures(MaskNode node)
	{
		FormInfo requiredFeatures = node.RequiredFeatures;
		if (requiredFeatures == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(requiredFeatures, this.eeiq()).eyxn();
	}

	private CssValue GetRequiredExtensions(MaskNode node)
	{
		FormInfo requiredExtensions = node.RequiredExtensions;
		if (requiredExtensions == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(requiredExtensions, this.eeiq()).eyxn();
	}

	private CssValue GetSystemLanguage(MaskNode node)
	{
		FormInfo systemLanguage = node.SystemLanguage;
		if (systemLanguage == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(systemLanguage, this.eeiq()).eyxn();
	}
}
