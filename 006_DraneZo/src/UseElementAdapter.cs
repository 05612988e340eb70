/*
 * Exposes a UseNode's position, href and three further attributes to the scripting layer as
 * read-only properties. Each getter returns null for an absent value, and otherwise returns a
 * CssValue built by CollectionWrapperFactory.eyxp and eyxn with the eeiq() provider. The namespace
 * id and five property ids are the same as in MaskElementAdapter, so both elements expose those
 * attributes under the same names.
 */
using System.Runtime.CompilerServices;

using DraneZo;

using System.ComponentModel;



internal sealed class UseElementAdapter : StylePropertyGroupBase<UseNode>
{
	[SpecialName]
	public override string ElementName()
	{
		return ResourceStrings.yfi(990683039);
	}

	[SpecialName]
	public override string ElementNamespace()
	{
		return ResourceStrings.yfi(990675499);
	}

	protected override void DefineAttributes(PropertyCollectionBase<UseNode>.PropertyRegistrar registrar)
	{
		// Every entry has a null setter and ValueKind.ReadOnly, so scripts can read these values
		// but cannot assign them.
		registrar.elgc(ResourceStrings.yfi(990437358), ValueKind.ReadOnly, new PropertyGetter<UseNode, CssValue>(GetX), null);
		registrar.elgc(ResourceStrings.yfi(990437339), ValueKind.ReadOnly, new PropertyGetter<UseNode, CssValue>(GetY), null);
		registrar.elgc(ResourceStrings.yfi(990479774), ValueKind.ReadOnly, new PropertyGetter<UseNode, CssValue>(GetHref), null);
		registrar.elgc(ResourceStrings.yfi(990675568), ValueKind.ReadOnly, new PropertyGetter<UseNode, CssValue>(GetRequiredFeatures), null);
		registrar.elgc(ResourceStrings.yfi(990675567), ValueKind.ReadOnly, new PropertyGetter<UseNode, CssValue>(GetRequiredExtensions), null);
		registrar.elgc(ResourceStrings.yfi(990675520), ValueKind.ReadOnly, new PropertyGetter<UseNode, CssValue>(GetSystemLanguage), null);
	}

	private CssValue GetX(UseNode node)
	{
		FormInfo x = node.X;
		if (x == null)
		{
			return null;
		}
		// eeiq() is called on each read, so the wrapper uses whatever provider is current at that
		// moment.
		return CollectionWrapperFactory.eyxp(x, eeiq()).eyxn();
	}

	private CssValue GetY(UseNode node)
	{
		FormInfo y = node.Y;
		if (y == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(y, eeiq()).eyxn();
	}

	private CssValue GetHref(UseNode node)
	{
		// Href is the only property here with no counterpart in MaskElementAdapter, and it follows
		// the same null rule.
		FormInfo href = node.Href;
		if (href == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(href, eeiq()).eyxn();
	}

	private CssValue GetRequiredFeatures(UseNode node)
	{
		FormInfo requiredFeatures = node.RequiredFeatures;
		if (requiredFeatures == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(requiredFeatures, eeiq()).eyxn();
	}

	private CssValue GetRequiredExtensions(UseNode node)
	{
		FormInfo requiredExtensions = node.RequiredExtensions;
		if (requiredExtensions == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(requiredExtensions, eeiq()).eyxn();
	}

	private CssValue GetSystemLanguage(UseNode node)
	{
		FormInfo systemLanguage = node.SystemLanguage;
		if (systemLanguage == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(systemLanguage, eeiq()).eyxn();
	}
}
