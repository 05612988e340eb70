/*
 * Holds a horizontal and a vertical scale, both 1 by default, and writes them as a dictionary with
 * a fixed named string entry. When the context is enabled, both scale names get a fixed string
 * value instead of the numbers.
 */
namespace DraneZo;

internal sealed class ScaleEffect : IndexedItem6
{
	private float scaleX = 1f;

	private float scaleY = 1f;

	internal ScaleEffect(GenerationContext context)
		: base(context)
	{
	}

	public override void Write(ContentWriter3 writer)
	{
		writer.AddEntry(this);
		writer.WriteDictionaryStart();
		writer.WriteNamedString(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580246358));
		// The stored scales reach the output only when the context is disabled.
		if (!context.IsEnabled())
		{
			writer.WriteNamedFloat(StringDecoder2.GetString(1580246369), scaleX);
			writer.WriteNamedFloat(StringDecoder2.GetString(1580246395), scaleY);
		}
		else
		{
			writer.WriteNamedString(StringDecoder2.GetString(1580246369), StringDecoder2.GetString(1580670058));
			writer.WriteNamedString(StringDecoder2.GetString(1580246395), StringDecoder2.GetString(1580670058));
		}
		writer.WriteDictionaryEnd();
		writer.WriteTrailer();
	}

	/// <summary>
	/// Uses exact float comparison, so 1 and 1.0000001 differ. A null argument never matches.
	/// </summary>
	internal bool IsSameScale(ScaleEffect other)
	{
		if (other == null)
		{
			return false;
		}
		if (scaleX != other.scaleX)
		{
			return false;
		}
		return scaleY == other.scaleY;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override FontType GetKeyType()
	{
		return FontType.Scale;
	}

	internal float GetScaleX()
	{
		return scaleX;
	}

	internal void SetScaleX(float value)
	{
		scaleX = value;
	}

	internal float GetScaleY()
	{
		return scaleY;
	}

	internal void SetScaleY(float value)
	{
		scaleY = value;
	}
}
