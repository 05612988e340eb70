/*
 * Exposes the Cite string of a CiteElement as one read-write column, under the same category key
 * that ImageColumns uses. Reads go through elfy. Writes convert the script value with
 * Convert.ChangeType, so a null value sets Cite to null.
 */
using System;

internal sealed class CiteColumns : StylePropertyGroupBase<CiteElement>
{
	public override string DisplayName()
	{
		return ResourceStrings.yfi(990678745);
	}

	public override string Category()
	{
		return ResourceStrings.yfi(990690106);
	}

	protected override void BuildColumns(PropertyCollectionBase<CiteElement>.PropertyRegistrar registrar)
	{
		registrar.elgc(ResourceStrings.yfi(990678945), ValueKind.ReadWrite, new PropertyGetter<CiteElement, CssValue>(GetCite), new PropertySetter<CiteElement, CssValue>(SetCite));
	}

	private CssValue GetCite(CiteElement element)
	{
		return elfy(element.Cite);
	}

	private void SetCite(CiteElement element, CssValue value)
	{
		element.Cite = (string)Convert.ChangeType(value.ajoz(), typeof(string));
	}
}
