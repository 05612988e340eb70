/*
 * Exposes four DomNode2 references of an ElementMetadata as read-only bound properties:
 * TargetElement, RequiredFeatures, RequiredExtensions and SystemLanguage. Each getter returns null
 * when its node is absent; otherwise it converts the node through ValueConverter. The BindingPath
 * key is the same one TripleReferenceBinding uses.
 */
using System;

internal sealed class ElementMetadataBinding : BindingBase<ElementMetadata>
{
	public override string BindingName()
	{
		return StringTable.xmn(-74616130);
	}

	public override string BindingPath()
	{
		return StringTable.xmn(-74615675);
	}

	protected override void RegisterBinding(BindingContext<ElementMetadata>.PropertyBuilder builder)
	{
		// Each entry passes a null setter, which matches ValueKind.Read, so scripts cannot assign
		// these properties.
		builder.fazh(StringTable.xmn(-74615638), ValueKind.Read, new Func<ElementMetadata, BindingValue>(this.GetTargetElement), null);
		builder.fazh(StringTable.xmn(-74615586), ValueKind.Read, new Func<ElementMetadata, BindingValue>(this.GetRequiredFeatures), null);
		builder.fazh(StringTable.xmn(-74615615), ValueKind.Read, new Func<ElementMetadata, BindingValue>(this.GetRequiredExtensions), null);
		builder.fazh(StringTable.xmn(-74615570), ValueKind.Read, new Func<ElementMetadata, BindingValue>(this.GetSystemLanguage), null);
	}

	private BindingValue GetTargetElement(ElementMetadata metadata)
	{
		DomNode2 requires = metadata.TargetElement;
		// A missing node yields a null BindingValue rather than a converted one. The other three
		// getters follow the same pattern.
		if (requires == null)
		{
			return null;
		}
		// ValueConverter.cill wraps the node together with this binding's bybm() result, and cilj
		// produces the returned value.
		return ValueConverter.cill(requires, this.bybm()).cilj();
	}

	private BindingValue GetRequiredFeatures(ElementMetadata metadata)
	{
		DomNode2 requiredFeatures = metadata.RequiredFeatures;
		if (requiredFeatures == null)
		{
			return null;
		}
		return ValueConverter.cill(requiredFeatures, this.bybm()).cilj();
	}

	private BindingValue GetRequiredExtensions(ElementMetadata metadata)
	{
		DomNode2 requiredExtensions = metadata.RequiredExtensions;
		if (requiredExtensions == null)
		{
			return null;
		}
		return ValueConverter.cill(requiredExtensions, this.bybm()).cilj();
	}

	private BindingValue GetSystemLanguage(ElementMetadata metadata)
	{
		DomNode2 systemLanguage = metadata.SystemLanguage;
		if (systemLanguage == null)
		{
			return null;
		}
		return ValueConverter.cill(systemLanguage, this.bybm()).cilj();
	}
}
