/*
 * Pushes each HSV component of the current color, computed from its normalized RGB channels scaled
 * to 0–255 and truncated; an empty color pushes nothing.
 */
using System;

[Serializable]
internal sealed class HsbColorWriter : ActionRegistry3
{
	public override string GetTagName()
	{
		return StringTable5.Lookup(-845032633);
	}

	public override bool Execute(EvalStack stack)
	{
		if (!stack.GetGraphicsState().GetColor().IsEmpty)
		{
			float[] array = ColorConvert.ToNormalizedRgb(stack.GetGraphicsState().GetColor());
			float[] array2 = ColorConvert.RgbToHsv((int)(array[0] * 255f), (int)(array[1] * 255f), (int)(array[2] * 255f));
			for (int i = 0; i < array2.Length; i++)
			{
				stack.Push(array2[i]);
			}
		}
		return true;
	}
}
