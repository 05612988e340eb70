/*
 * Descriptor keyed "horizontal" holding a position, a thickness and an intensity, which
 * ParseDescriptorText fills from text, Accept passes to DrawRectangle and ToString writes back
 * out. GetY and SetY access posX, GetX and SetX access posY, and GetWidth and GetHeight map to
 * thickness and intensity.
 */
using System.Text;

sealed class RectangleValue : NumberFormatterBase
{
	private float posX = -1073741824;
	private float posY = -1073741824;
	private float thickness = -32768;
	private float intensity = 5;

	public RectangleValue()
	{ }

	public override string GetKey()
	{
		return "horizontal";
	}

	public float GetWidth()
	{
		return thickness;
	}

	public void SetWidth(float value)
	{
		thickness = value;
	}

	public float GetHeight()
	{
		return intensity;
	}

	public void SetHeight(float value)
	{
		intensity = value;
	}

	public override int ParseDescriptorText(string descriptorText)
	{
		// The first two characters are skipped; e.g. "xy1,2,3" gives posX 1, posY 2 and thickness
		// 3, and leaves intensity at 5. Text of two characters or fewer leaves every field
		// unchanged.
		if (descriptorText.Length > 2)
		{
			var text = new Tokenizer(descriptorText.Substring(2), ",");
			posX = float.Parse(text.NextToken(), ci);
			posY = float.Parse(text.NextToken(), ci);
			thickness = float.Parse(text.NextToken(), ci);
			if (text.HasNext())
			{
				intensity = float.Parse(text.NextToken(), ci);
			}
		}
		return 0;
	}

	public override void Accept(IGraphicsContext3 context)
	{
		context.GetGraphicsState().DrawRectangle(posX, posY, thickness, intensity, true);
	}

	public override string ToString()
	{
		var strBuilder = new StringBuilder("horizontal");

		strBuilder.Append(FormatNumber(posX, null));
		strBuilder.Append(',');
		strBuilder.Append(FormatNumber(posY, null));
		strBuilder.Append(',');
		// Thickness goes through FormatNumber like the other fields.
		strBuilder.Append(FormatNumber(thickness, null));
		// The default intensity of 5 passes this test, so it is written.
		if (intensity > -1)
		{
			strBuilder.Append(',');
			strBuilder.Append(FormatNumber(intensity, null));
		}
		strBuilder.Append(';');
		return strBuilder.ToString();
	}

	public float GetY()
	{
		return posX;
	}

	public void SetY(float value)
	{
		posX = value;
	}

	public float GetX()
	{
		return posY;
	}

	public void SetX(float value)
	{
		posY = value;
	}
}
