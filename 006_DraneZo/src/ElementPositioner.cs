/*
 * Attaches an element to its parent, then updates that parent's layout, handler and sort value
 * from the element. When the parent already has a non-empty sort, the element is linked to the
 * parent's owner, and the owner is used as the parent from then on. A parent that is an
 * IFormControl has its layout rebuilt through ChartFactory and the results written back into it.
 * Any other parent is only invalidated.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class ElementPositioner
{
	public static void PositionElement(ChartOptions options, IDocumentObject element)
	{
		// A null element, or an element with no parent, leaves everything unchanged.
		if (element == null)
		{
			return;
		}
		IDocumentObject aParent = element.GetParent();
		if (aParent != null)
		{
			if (aParent.GetSort() != ComparableValue.Empty)
			{
				IDocumentObject owner = aParent.GetOwner();
				element.SetNext(owner);
				aParent = owner;
			}
			ChartLayout.Attach(aParent, element);
			float? aOffset = null;
			if (aParent is IFormControl)
			{
				IFormControl aControl = (object)aParent as IFormControl;
				ChartRenderer aRenderer = new ChartRenderer();
				aRenderer.SetControl(aControl);
				// Null items are replaced with an empty list before the list is copied with ToList
				// below.
				if (aControl.GetItems2() == null)
				{
					aControl.SetItems2(new List<TreeNode3>());
				}
				// The layout is built from a copy of the current items and the control's mode,
				// width and height. Its anchor, items, spacing and line spacing then overwrite the
				// control's font, items, frame, region and width.
				LayoutSpec aSpec = ChartFactory.CreateLayout(((IEnumerable<TreeNode3>)aControl.GetItems2()).ToList(), aControl.GetMode(), options, ComparableValue.Empty, aControl.GetWidth(), aControl.GetHeight());
				aControl.SetFont(aSpec.GetAnchor());
				aControl.SetItems2(aSpec.GetItems());
				aControl.SetFrame((ComparableValue)aSpec.GetSpacingBefore());
				aControl.SetRegion((ComparableValue)aSpec.GetSpacingAfter());
				aControl.SetWidth(new float?(aSpec.GetLineSpacing()));
				aOffset = OffsetCalculator.GetTrailingOffset(element, new ElementKind10[] { ElementKind10.Whitespace });
			}
			else
			{
				LayoutUtil.Invalidate(aParent);
			}
			// A non-zero trailing offset is stored relative to the parent's own offset. For
			// example, an offset of 12 with a parent offset of 5 gives a handler of 7. Otherwise
			// the handler comes from the element's background.
			if (aParent is IFormControl && aOffset.HasValue && aOffset.Value != 0f)
			{
				aParent.SetHandler((ComparableValue)(aOffset.Value - aParent.GetOffset().Value));
			}
			else
			{
				aParent.SetHandler(element.GetBackground());
			}
			aParent.SetSort(element.GetFont());
			// With no alignment, sort ends as font minus the parent's label. Otherwise it is font
			// plus the element's left, and form controls also add label minus baseline. For
			// example, 10 + 2 + (5 - 3) gives 14.
			if (element.GetMode().GetAlignment() == AlignmentMode.None)
			{
				aParent.SetSort(aParent.GetSort() - aParent.GetLabel());
				return;
			}
			aParent.SetSort(aParent.GetSort() + element.GetLeft());
			if (aParent is IFormControl)
			{
				aParent.SetSort(aParent.GetSort() + (aParent.GetLabel() - aParent.GetBaseline()));
			}
		}
	}
}
