/*
 * Turns a group shape into an absolutely positioned element. It prepends a new fragment element to
 * the parent and gives it a generated id. It then adds a style rule for that id with absolute
 * position and the group's z-order. Finally it hands the group's child shapes to TextFormatter
 * with the new element as their parent.
 */
using System;

internal static class ShapeEntryBuilder
{
	internal static void AddShapeEntry(Aspose.Slides.IGroupShape group, Element3 parentElement, CssStylesheet activeState, PresentationContext visitor)
	{
		if (group == null)
			throw new System.ArgumentNullException(StringResolver.Resolve(-1069181249), StringResolver.Resolve(-1069181084));
		if (parentElement == null)
			throw new System.ArgumentNullException(StringResolver.Resolve(-1069181260), StringResolver.Resolve(-1069181779));
		if (activeState == null)
			throw new System.ArgumentNullException(StringResolver.Resolve(-1069181375), StringResolver.Resolve(-1069181854));
		FragmentElement aElement = parentElement.PrependElement<FragmentElement>(new FragmentElement());
		aElement.GetAttributes().Add(PlatformKind.Variant3);
		string id = NameGenerator.GenerateId(aElement);
		AttributeSet refs = aElement.GetAttributes().GetIdAttribute();
		refs.SetValue(id);
		DeclarationCollection properties = new DeclarationCollection();
		properties.Contains2(PositionKeyword.Absolute);
		properties.Contains2(ZIndex.FromNumber(group.ZOrderPosition));
		activeState.Add(new StyleBlock(new IdSelector(id), properties));
		TextFormatter.ApplyToShapes(group.Shapes, aElement, activeState, visitor);
	}
}
