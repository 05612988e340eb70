/*
 * Holds a single float gray level with custom equality.
 */
namespace DraneZo;

internal sealed class GrayValue : ValueBase3
{
	public float Value;

	public GrayValue(float size)
	{
		Value = size;
	}

	public static bool operator ==(GrayValue w1, GrayValue w2)
	{
		// gtuz decides equality on both values widened to double.
		return DictionaryHelper.gtuz((double)w1.Value, (double)w2.Value);
	}

	public static bool operator !=(GrayValue w1, GrayValue w2)
	{
		return !(w1 == w2);
	}
}
