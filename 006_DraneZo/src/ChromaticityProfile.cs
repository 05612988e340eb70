/*
 * Holds a named profile of eight chromaticity coordinates: red, green, blue and white, each as an
 * x and y pair. Load reads the node's text into the name and then ParseValues turns that same text
 * into the coordinates. The name therefore doubles as the serialized coordinate list. Clone copies
 * the name onto the base clone.
 */
using System;
using System.Text;
using System.Xml;

internal sealed partial class ChromaticityProfile : OptionItemBase
{
	private string name;

	private double redX;

	private double redY;

	private double greenX;

	private double greenY;

	private double blueX;

	private double blueY;

	private double whiteX;

	private double whiteY;

	public ChromaticityProfile(ConfigNode parent, string profileName)
	{
		SetParent(parent);
		name = profileName;
	}

	public string GetName9()
	{
		return name;
	}

	/// <summary>
	/// A null value is ignored, so this setter never makes the name null.
	/// </summary>
	public void SetName5(string value)
	{
		if (value == null)
		{
			return;
		}

		name = value;
	}

	public double GetRedX()
	{
		return redX;
	}

	public void SetRedX(double value)
	{
		redX = value;
	}

	public double GetRedY()
	{
		return redY;
	}

	public void SetRedY(double value)
	{
		redY = value;
	}

	public double GetGreenX()
	{
		return greenX;
	}

	public void SetGreenX(double value)
	{
		greenX = value;
	}

	public double GetGreenY()
	{
		return greenY;
	}

	public void SetGreenY(double value)
	{
		greenY = value;
	}

	public double GetBlueX()
	{
		return blueX;
	}

	public void SetBlueX(double value)
	{
		blueX = value;
	}

	public double GetBlueY()
	{
		return blueY;
	}

	public void SetBlueY(double value)
	{
		blueY = value;
	}

	public double GetWhiteX()
	{
		return whiteX;
	}

	public void SetWhiteX(double value)
	{
		whiteX = value;
	}

	public double GetWhiteY()
	{
		return whiteY;
	}

	public void SetWhiteY(double value)
	{
		whiteY = value;
	}

	public override object Clone()
	{
		var copy = (ChromaticityProfile)base.Clone();
		copy.SetName5(GetName9());
		return copy;
	}

	internal override void Load(XmlContext context, XmlNode node)
	{
		base.Load(context, node);
		SetName5(context.GetText(node));
		ParseValues();
	}

	internal override OptionItemBase CreateCopy()
	{
		return new ChromaticityProfile();
	}

	internal override string GetElementName()
	{
		return StringDecoder2.GetString(1580918050);
	}

	public string GetTitle()
	{
		return name;
	}

	/// <summary>
	/// Returns false while the name is null. Otherwise it uses case-sensitive ordinal equality
	/// through string.Equals.
	/// </summary>
	public bool HasName(string value)
	{
		if (name == null)
		{
			return false;
		}

		var matches = name.Equals(value);
		return matches;
	}

	private void ParseValues()
	{
		// An empty or null name leaves every coordinate at its current value.
		if (string.IsNullOrEmpty(GetName9()))
		{
			return;
		}

		// Tokens are split on any whitespace, and each is parsed as an integer divided by 1000.
		// For example, "640 330" gives redX 0.64 and redY 0.33. Slots with no token stay 0, and a
		// non-integer token makes int.Parse throw.
		var values = new double[8];
		var count = 0;
		var token = new StringBuilder();
		for (var index = 0; index < GetName9().Length; index++)
		{
			var character = GetName9()[index];
			if (!char.IsWhiteSpace(character))
			{
				token.Append(character);
			}
			else if (token.Length > 0)
			{
				values[count] = int.Parse(token.ToString()) / 1000.0;
				count++;
				token = new StringBuilder();
			}
		}

		// The last token has no trailing whitespace, so it is flushed here after the loop.
		if (token.Length > 0)
		{
			values[count] = int.Parse(token.ToString()) / 1000.0;
		}

		// The order is fixed: the first pair is red, then green, then blue, then white.
		SetRedX(values[0]);
		SetRedY(values[1]);
		SetGreenX(values[2]);
		SetGreenY(values[3]);
		SetBlueX(values[4]);
		SetBlueY(values[5]);
		SetWhiteX(values[6]);
		SetWhiteY(values[7]);
	}
}
