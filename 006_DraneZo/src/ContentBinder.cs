/*
 * Exposes a ContentElement to the binding layer under a StringTable name and registers one
 * callable method that applies a ContentStyle to the element.
 */
using System;

internal sealed class ContentBinder : BindingBase<ContentElement>
{
	[System.Runtime.CompilerServices.SpecialName]
	public override string GetElementName()
	{
		return StringTable.GetString(-74626132);
	}

	protected override void BindProperties(BindingContext<ContentElement>.PropertyBuilder builder)
	{
		builder.AddMethod(StringTable.GetString(-74626096), new Action<ContentElement, BindingValue[]>(SetStyle));
	}

	private void SetStyle(ContentElement element, BindingValue[] arguments)
	{
		// The style comes from the first argument, so an empty argument array throws, and an
		// object that is not a ContentStyle fails the cast.
		ContentStyle style = (ContentStyle)arguments[0].GetObject();
		element.ApplyStyle(style);
	}
}
