/// <summary>
/// Element whose four offsets are attributes looked up with atlw and read as floats through dzif,
/// exposed through IGlyphMetrics. Descent gives the bottom offset, LineGap the left, Left the top
/// and Ascent the right. The remaining metric members return fixed zero, null or TopLeft values.
/// </summary>
internal sealed class StampElement : MeasurableElement, IPlaceable, IGlyphMetrics, IPageSize
{
	internal override ElementFactory2 CreateInstance()
	{
		return new StampElement();
	}

	float IGlyphMetrics.Descent()
	{
		return ReadBottomOffset();
	}

	float IGlyphMetrics.LineGap()
	{
		return ReadLeftOffset();
	}

	float IGlyphMetrics.Left()
	{
		return ReadTopOffset();
	}

	public float Top()
	{
		return 0f;
	}

	public float Right()
	{
		return 0f;
	}

	public float Bottom()
	{
		return 0f;
	}

	public float Leading()
	{
		return 0f;
	}

	public int GlyphCount()
	{
		return 0;
	}

	internal float ReadLeftOffset()
	{
		return (float)atlw(StringTable2.GetString2(2122293807)).dzif();
	}

	internal float ReadTopOffset()
	{
		return (float)atlw(StringTable2.GetString2(2122293308)).dzif();
	}

	public FontRef Font()
	{
		return null;
	}

	public FormEnumParsers.ContentAlignment Matrix()
	{
		return FormEnumParsers.ContentAlignment.TopLeft;
	}

	float IGlyphMetrics.Ascent()
	{
		return ReadRightOffset();
	}

	internal float ReadRightOffset()
	{
		return (float)atlw(StringTable2.GetString2(2122293848)).dzif();
	}

	internal float ReadBottomOffset()
	{
		return (float)atlw(StringTable2.GetString2(2122293837)).dzif();
	}

	internal override string ComponentName()
	{
		return StringTable2.GetString2(2121475857);
	}

	/// <summary>
	/// Two dependency names are reported, each supplied by its own class.
	/// </summary>
	internal override string[] DependencyNames()
	{
		return new string[2]
		{
			zlm.gncu(),
			dut.bjiq()
		};
	}
	public System.Drawing.SizeF __nc2cdc154adad77fbe7a50031()
	{
		// Width comes from the top offset and height from the left offset, then the pair passes
		// through __n861e15e95c93af13c701aa44.
		return __n861e15e95c93af13c701aa44(new System.Drawing.SizeF(ReadTopOffset(), ReadLeftOffset()));
	}
	public void __n8ce3237c5d8b2cebab8b0391(System.Drawing.SizeF value)
	{
	}
	public void Draw(mtv target, System.Drawing.PointF location, System.Drawing.SizeF size)
	{
	}

}
