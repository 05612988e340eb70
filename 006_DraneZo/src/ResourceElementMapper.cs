/*
 * Exposes a resource element to script through three properties. Type and cross-origin are
 * read-write strings whose setters convert whatever script supplies to a string with
 * Convert.ChangeType. Href is read-only and, when present, is wrapped with the current context as
 * a collection value.
 */
using System;

internal sealed class ResourceElementMapper : StylePropertyGroupBase<ResourceElement>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementName()
	{
		return ResourceStrings.GetString(990707436);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string ElementNamespace()
	{
		return ResourceStrings.GetString(990675499);
	}

	protected override void RegisterHandlers(PropertyCollectionBase<ResourceElement>.PropertyRegistrar registrar)
	{
		// InputElementMapper uses this same name id for its type property, and
		// ViewerAttributeRegistry registers it as an attribute.
		registrar.RegisterProperty(ResourceStrings.GetString(990416495), ValueKind.ReadWrite, new PropertyGetter<ResourceElement, CssValue>(GetType), new PropertySetter<ResourceElement, CssValue>(SetType));
		// The cross-origin getter is an inline lambda, while its setter is the named
		// SetCrossOrigin.
		registrar.RegisterProperty(ResourceStrings.GetString(990707419), ValueKind.ReadWrite, new PropertyGetter<ResourceElement, CssValue>((ResourceElement element) => ToCssValue((object)element.CrossOrigin)), new PropertySetter<ResourceElement, CssValue>(SetCrossOrigin));
		registrar.RegisterProperty(ResourceStrings.GetString(990479774), ValueKind.ReadOnly, new PropertyGetter<ResourceElement, CssValue>(GetHref), null);
	}

	private CssValue GetType(ResourceElement element)
	{
		return ToCssValue((object)element.Type);
	}

	private void SetType(ResourceElement element, CssValue value)
	{
		element.Type = (string)Convert.ChangeType(value.GetValue(), typeof(string));
	}

	private CssValue GetCrossOrigin(ResourceElement element)
	{
		return ToCssValue((object)element.CrossOrigin);
	}

	private void SetCrossOrigin(ResourceElement element, CssValue value)
	{
		element.CrossOrigin = (string)Convert.ChangeType(value.GetValue(), typeof(string));
	}

	private CssValue GetHref(ResourceElement element)
	{
		// A null href returns null, so no wrapper is built.
		if (element.Href == null)
		{
			return null;
		}
		return CollectionWrapperFactory.Create(element.Href, GetContext()).AsCssValue();
	}
}
