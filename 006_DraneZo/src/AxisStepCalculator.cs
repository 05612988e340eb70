/*
 * Works out a horizontal and a vertical step size for an item. A nonzero cursor or marker setting
 * wins outright. Otherwise the step comes from the character map built for the same settings: it
 * is the spread between the lowest and highest frame bottom of the 'X' glyph (horizontal) or the
 * 'x' glyph (vertical), divided by ten. The two methods share the same logic and differ only in
 * the setting they read and the glyph they look up.
 */
using System.Collections.Generic;

internal sealed class AxisStepCalculator
{
	public static int GetXStep(ItemSettings settings)
	{
		int step = settings.GetCursor();
		if (step != 0)
		{
			return step;
		}
		CharMapBuilder builder = new CharMapBuilder(settings, false);
		int index = builder.GetGlyphIndex('X');
		IEnumerator<FrameBounds> frames = builder.CreateGlyphEntries()[index].GetFrames().GetEnumerator();
		// A glyph entry with no frames yields a step of 0, the same value as an unset setting.
		if (!frames.MoveNext())
		{
			return 0;
		}
		int min = frames.Current.GetBottom();
		int max = frames.Current.GetBottom();
		while (frames.MoveNext())
		{
			int bottom = frames.Current.GetBottom();
			if (bottom > max)
			{
				max = bottom;
			}
			if (bottom < min)
			{
				min = bottom;
			}
		}
		// Integer division, so bottoms of 100, 140 and 125 give (140 - 100) / 10 = 4, and any
		// spread under 10 gives 0.
		step = (max - min) / 10;
		return step;
	}

	public static int GetYStep(ItemSettings settings)
	{
		int step = settings.GetMarker();
		if (step != 0)
		{
			return step;
		}
		CharMapBuilder builder = new CharMapBuilder(settings, false);
		int index = builder.GetGlyphIndex('x');
		IEnumerator<FrameBounds> frames = builder.CreateGlyphEntries()[index].GetFrames().GetEnumerator();
		if (!frames.MoveNext())
		{
			return 0;
		}
		int min = frames.Current.GetBottom();
		int max = frames.Current.GetBottom();
		while (frames.MoveNext())
		{
			int bottom = frames.Current.GetBottom();
			if (bottom > max)
			{
				max = bottom;
			}
			if (bottom < min)
			{
				min = bottom;
			}
		}
		step = (max - min) / 10;
		return step;
	}
}
