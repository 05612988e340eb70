using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class TextPathLayout : TextLayoutBase
{
	public override void SetScale(float value)
	{
		// Divides by the absolute transform scale, so a mirrored transform does not flip the sign.
		// Example: value 12, scale -2, size 6, sizeFactor 1 gives 12/(2·6·1) = 1. A zero factor
		// gives infinity or NaN.
		scale = value / (Math.Abs(transform.GetScale()) * ((FontMetrics)(object)font).GetSize() * ((FontMetrics)(object)font).sizeFactor);
	}

	internal static IList<TextSegment> LayoutText(TextSegment source, PointF position)
	{
		IList<TextSegment> list = new List<TextSegment>(source.GetText().Length);
		// Advance per character is 0.735 of the font size; size 20 gives 14.7.
		float interCharacterSpacing = source.GetFormat().GetFontSize() * 0.735f;
		// Characters step at 90 degrees to the text angle.
		float textDirectionAngle = source.GetAngle() + 90f;
		char[] array = source.GetText().ToCharArray();
		foreach (char c in array)
		{
			TextSegment segment = (TextSegment)source.Copy();
			segment.SetText(c.ToString());
			segment.SetX(position.X);
			segment.SetY(position.Y);
			// Pieces get direction 0, but the step sign still comes from the source's direction.
			segment.SetDirection(0);
			list.Add(segment);
			AdvancePosition(source, ref position, interCharacterSpacing, textDirectionAngle);
		}
		return list;
	}

	internal static void AdvancePosition(TextSegment segment, ref PointF position, float distance, float angle)
	{
		// Direction 1 with left alignment, or 3 with right, steps backwards. Example: distance 10
		// at 90 degrees adds (0,10) forwards and subtracts it backwards.
		if (segment.GetDirection() == 1 && segment.GetAlignment() == TextAlign.Left || (segment.GetDirection() == 3 && segment.GetAlignment() == TextAlign.Right))
		{
			position.X -= (float)((double)distance * Math.Cos(Math.PI * (double)angle / 180.0));
			position.Y -= (float)((double)distance * Math.Sin(Math.PI * (double)angle / 180.0));
		}
		else
		{
			position.X += (float)((double)distance * Math.Cos(Math.PI * (double)angle / 180.0));
			position.Y += (float)((double)distance * Math.Sin(Math.PI * (double)angle / 180.0));
		}
	}
}
