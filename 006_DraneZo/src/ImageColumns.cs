/*
 * Lets a script read and write four string properties of an ImageElement2 by name. BuildColumns
 * registers each name as read-write with a getter and a setter. Each getter passes the element's
 * property to elfy. Each setter turns the script value into a string before assigning it. The
 * category key is the same one CiteColumns returns.
 */
using System;

internal sealed class ImageColumns : StylePropertyGroupBase<ImageElement2>
{
	public override string DisplayName()
	{
		return ResourceStrings.yfi(990688193);
	}

	public override string Category()
	{
		return ResourceStrings.yfi(990690106);
	}

	protected override void BuildColumns(PropertyCollectionBase<ImageElement2>.PropertyRegistrar registrar)
	{
		registrar.elgc(ResourceStrings.yfi(990431140), ValueKind.ReadWrite, new PropertyGetter<ImageElement2, CssValue>(GetSrc), new PropertySetter<ImageElement2, CssValue>(SetSrc));
		registrar.elgc(ResourceStrings.yfi(990416495), ValueKind.ReadWrite, new PropertyGetter<ImageElement2, CssValue>(GetTypeAttribute), new PropertySetter<ImageElement2, CssValue>(SetTypeAttribute));
		registrar.elgc(ResourceStrings.yfi(990438813), ValueKind.ReadWrite, new PropertyGetter<ImageElement2, CssValue>(GetWidth), new PropertySetter<ImageElement2, CssValue>(SetWidth));
		registrar.elgc(ResourceStrings.yfi(990439405), ValueKind.ReadWrite, new PropertyGetter<ImageElement2, CssValue>(GetHeight), new PropertySetter<ImageElement2, CssValue>(SetHeight));
	}

	private CssValue GetSrc(ImageElement2 element)
	{
		return elfy(element.Src);
	}

	private void SetSrc(ImageElement2 element, CssValue value)
	{
		// Convert.ChangeType returns null for a null value, so a null script value sets Src to
		// null. A number becomes text formatted with the current thread culture. An object that is
		// not IConvertible throws InvalidCastException. The Type, Width and Height setters follow
		// the same rule.
		element.Src = (string)Convert.ChangeType(value.ajoz(), typeof(string));
	}

	private CssValue GetTypeAttribute(ImageElement2 element)
	{
		return elfy(element.Type);
	}

	private void SetTypeAttribute(ImageElement2 element, CssValue value)
	{
		element.Type = (string)Convert.ChangeType(value.ajoz(), typeof(string));
	}

	private CssValue GetWidth(ImageElement2 element)
	{
		return elfy(element.Width);
	}

	private void SetWidth(ImageElement2 element, CssValue value)
	{
		element.Width = (string)Convert.ChangeType(value.ajoz(), typeof(string));
	}

	private CssValue GetHeight(ImageElement2 element)
	{
		return elfy(element.Height);
	}

	private void SetHeight(ImageElement2 element, CssValue value)
	{
		element.Height = (string)Convert.ChangeType(value.ajoz(), typeof(string));
	}
}
