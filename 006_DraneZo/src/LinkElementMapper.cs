/*
 * Exposes a link element's href and target to script as read-write string properties. Each getter
 * goes through ToCssValue, and each setter converts the incoming value to a string before
 * assigning it.
 */
using System;

internal sealed class LinkElementMapper : StylePropertyGroupBase<LinkElement>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return ResourceStrings.GetString(990689801);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementNamespace()
	{
		return ResourceStrings.GetString(990690106);
	}

	protected override void RegisterHandlers(PropertyCollectionBase<LinkElement>.PropertyRegistrar registrar)
	{
		registrar.RegisterProperty(ResourceStrings.GetString(990479774), ValueKind.ReadWrite, new PropertyGetter<LinkElement, CssValue>(GetHref), new PropertySetter<LinkElement, CssValue>(SetHref));
		registrar.RegisterProperty(ResourceStrings.GetString(990690313), ValueKind.ReadWrite, new PropertyGetter<LinkElement, CssValue>(GetTarget), new PropertySetter<LinkElement, CssValue>(SetTarget));
	}

	private CssValue GetHref(LinkElement element)
	{
		return ToCssValue(element.Href);
	}

	private void SetHref(LinkElement element, CssValue value)
	{
		// Convert.ChangeType gives any IConvertible value its string form, so the number 5 becomes
		// "5"; a null underlying value assigns null, and a value that is not IConvertible throws
		// InvalidCastException.
		element.Href = (string)Convert.ChangeType(value.GetValue(), typeof(string));
	}

	private CssValue GetTarget(LinkElement element)
	{
		return ToCssValue(element.Target);
	}

	private void SetTarget(LinkElement element, CssValue value)
	{
		element.Target = (string)Convert.ChangeType(value.GetValue(), typeof(string));
	}
}
