/// <summary>
/// Forwards integer codes to RenderSettings3, each cast to the enum type its setter takes. The
/// casts do no range check, so any int passes through, and the method names do not always match the
/// setter they call.
/// </summary>
internal sealed class StyleApplier2
{
	private RenderSettings3 settings;

	public StyleApplier2(RenderSettings3 value)
	{
		settings = value;
	}

	public void SetAlignment(int value)
	{
		settings.SetMode((aatf)value);
	}

	public void SetStyle(int value)
	{
		settings.SetLayout((ColorScheme)value);
	}

	public void SetWeight(int value)
	{
		settings.SetPalette((ReaderOptions)value);
	}

	public void SetColor(int value)
	{
		settings.SetColorSpace((phm)value);
	}

	public void SetDash(int value)
	{
		settings.SetEncoding((ColorRole)value);
	}

	public void SetJoin(int value)
	{
		settings.SetAlphaMask((ReaderOptions)value);
	}

	public void SetCap(int value)
	{
		settings.SetSmaskSource((ReaderOptions)value);
	}
}
