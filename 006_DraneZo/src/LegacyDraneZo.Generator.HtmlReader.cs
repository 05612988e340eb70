/*
 * Attaches once to an ItemLayout box and copies its total width and height. It reports the
 * element's measured size with the height forced to zero.
 */
using System;
using System.Drawing;

internal sealed class ElementWrapper3 : CounterNode
{
	protected ItemLayout element;

	public override void OnAttached(LayoutBox7 box)
	{
		// A second attach throws, and so does a box that is not an ItemLayout.
		if (element != null)
		{
			throw new InvalidOperationException(StringDecoder2.DecodeString(1579567756));
		}
		ItemLayout itemLayout = box as ItemLayout;
		if (itemLayout != null)
		{
			element = itemLayout;
			SetWidth(box.ComputeTotalWidth());
			SetHeight(box.ComputeTotalHeight());
			return;
		}
		throw new InvalidOperationException(StringDecoder2.DecodeString(1579567802));
	}

	public ItemLayout GetElement()
	{
		return element;
	}

	internal override Size MeasureSize(bool flag)
	{
		// Before OnAttached runs, element is null and this call throws.
		Size result = element.MeasureSize(flag);
		result.Height = 0;
		return result;
	}
}
