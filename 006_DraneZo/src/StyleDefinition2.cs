/// <summary>
/// Resolves a style name to horizontal and vertical scale factors. In __nb8defe3c7382b964bf469f5e,
/// one reserved name is first replaced by a markup attribute value read under GetStyleName(). The
/// resulting name is then matched against the eight ShapeNames. IsSpecialStyle accepts those eight
/// plus one more name.
/// </summary>
internal abstract class StyleDefinition2 : ModelBase
{
	public static float LargeInset = 3f;

	public static float MediumInset = 3f;

	public static float SmallInset = 2f;

	public static float TinyInset = 2f;

	public float HorizontalScale;

	public float VerticalScale;

	protected string[] ShapeNames = new string[8]
	{
		StringDecoder2.GetString(1580722214),
		StringDecoder2.GetString(1580722229),
		StringDecoder2.GetString(1580722376),
		StringDecoder2.GetString(1580722396),
		StringDecoder2.GetString(1580722387),
		StringDecoder2.GetString(1580722313),
		StringDecoder2.GetString(1580722406),
		StringDecoder2.GetString(1580722426)
	};

	protected abstract string GetStyleName();

	public StyleDefinition2(string name, ReportElement element)
	{
		eqwd = name;
		target = element;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}

	public override void __nb8defe3c7382b964bf469f5e()
	{
		if (eqwd.Equals(StringDecoder2.GetString(1580722336)))
		{
			eqwd = MarkupLoader.GetAttributeValue(target.context, GetStyleName());
		}
		string[] names = ShapeNames;
		// With the default insets the first name gives 2 and 2, the second 3 and 3, and the other
		// six 1 and 0. An unmatched name leaves both scales as they were. The insets are public
		// static fields, so changing one changes every later resolution.
		foreach (string shapeName in names)
		{
			if (eqwd.Equals(shapeName))
			{
				if (shapeName == StringDecoder2.GetString(1580722214))
				{
					HorizontalScale = TinyInset;
					VerticalScale = SmallInset;
				}
				else if (shapeName == StringDecoder2.GetString(1580722229))
				{
					HorizontalScale = MediumInset;
					VerticalScale = LargeInset;
				}
				else
				{
					HorizontalScale = 1f;
					VerticalScale = 0f;
				}
				break;
			}
		}
	}

	public static bool IsSpecialStyle(string name)
	{
		if (!name.Equals(StringDecoder2.GetString(1580722214)) && !name.Equals(StringDecoder2.GetString(1580722229)) && !name.Equals(StringDecoder2.GetString(1580722376)) && !name.Equals(StringDecoder2.GetString(1580722396)) && !name.Equals(StringDecoder2.GetString(1580722387)) && !name.Equals(StringDecoder2.GetString(1580722313)) && !name.Equals(StringDecoder2.GetString(1580722406)) && !name.Equals(StringDecoder2.GetString(1580722426)) && !name.Equals(StringDecoder2.GetString(1580664456)))
		{
			return false;
		}
		return true;
	}
}
