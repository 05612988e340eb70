/*
 * Computes a box's rectangle from two lengths, the extent and the alignment, and optionally
 * adjusts it by the context's style.
 */
using System.Drawing;

internal sealed class BoxLayout : OperatorBase2
{
	internal override string GetDefaultLabel()
	{
		return StringTable5.Lookup(-844677154);
	}

	public override RectangleF GetBounds(BoxContext box)
	{
		LengthValue2 first = LookupFirst(0);
		LengthValue2 second = LookupSecond(0);
		LengthValue2 target;
		RectangleF result;
		// Left or retrieve-boundary alignment takes the width from the first length and the full
		// available length as height, and uses the second length for any adjustment. Every other
		// alignment swaps these roles.
		switch ((PropertyId)GetAlignment().GetValue())
		{
		case PropertyId.PR_LEFT:
		case PropertyId.PR_RETRIEVE_BOUNDARY:
			target = second;
			result = new RectangleF(0f, 0f, (float)((INumericValue2)GetExtent()).Offset(first), (float)box.AvailableLength);
			break;
		default:
			target = first;
			result = new RectangleF(0f, 0f, (float)box.AvailableLength, (float)((INumericValue2)GetExtent()).Offset(second));
			break;
		}
		if (GetPrecedence() == 48)
		{
			AdjustBounds(result, context.GetStyle(), target);
		}
		return result;
	}

	public override string GetTypeName()
	{
		return StringTable5.Lookup(-844730069);
	}

	public override int GetTypeCode()
	{
		return 57;
	}
}
