/// <summary>
/// Holds optional compression settings and turns them into either a CompressedStream wrapper or
/// entries written through a ContentWriter. Each setter stores its value and sets its flag only
/// when the value differs from the initial one. Both entry points first call UpdatePredictor, which
/// derives the predictor from the raw-format flag and windowBits. Configure writes the predictor,
/// then only the settings whose flags are set.
/// </summary>
internal sealed class CompressionOptions : StreamFilterBase
{
	private bool windowBitsSet;

	private int windowBits = 1;

	private bool memLevelSet;

	private int memLevel = 1;

	private bool strategySet;

	private int strategy = 8;

	private CompressionLevel2 predictor = CompressionLevel2.PngNone;

	private bool rawFormat;

	private bool rawFormatSet;

	public CompressionOptions()
	{
	}

	internal override System.IO.Stream __nffa11ad3a4d50b629477790d(System.IO.Stream stream)
	{
		UpdatePredictor();
		// With no setter called, UpdatePredictor keeps PngNone, which differs from None, so the
		// five-argument stream is built with the initial values.
		if (predictor != CompressionLevel2.None)
		{
			return new CompressedStream(stream, predictor, windowBits, memLevel, strategy);
		}
		return new CompressedStream(stream);
	}

	internal override void Configure(ContentWriter writer)
	{
		UpdatePredictor();
		writer.aozb(StringTable2.GetString2(2121874306), StringTable2.GetString2(2121874027));
		if (predictor != CompressionLevel2.None)
		{
			writer.aoyv(StringTable2.GetString2(2121874012));
			writer.aoyz();
			writer.aozb(StringTable2.GetString2(2121873999), (int)predictor);
			if (windowBitsSet)
			{
				writer.aozb(StringTable2.GetString2(2121874080), windowBits);
			}
			if (memLevelSet)
			{
				writer.aozb(StringTable2.GetString2(2121874373), memLevel);
			}
			if (strategySet)
			{
				writer.aozb(StringTable2.GetString2(2121874094), strategy);
			}
			writer.aoza();
		}
	}

	private void UpdatePredictor()
	{
		// Returning here keeps the current predictor when nothing was set. Otherwise windowBits
		// below 3 gives None, and 3 or more gives PngPaeth for raw format or PngOptimum for other
		// formats.
		if (!rawFormatSet && !windowBitsSet && !strategySet && !memLevelSet)
		{
			return;
		}
		if (rawFormat)
		{
			if (windowBits < 3)
			{
				predictor = CompressionLevel2.None;
			}
			else
			{
				predictor = CompressionLevel2.PngPaeth;
			}
		}
		else if (windowBits < 3)
		{
			predictor = CompressionLevel2.None;
		}
		else
		{
			predictor = CompressionLevel2.PngOptimum;
		}
	}

	internal int GetWindowBits()
	{
		return windowBits;
	}

	internal void SetWindowBits(int value)
	{
		// Passing 1, the initial value, changes nothing and leaves the flag unset, so Configure
		// does not write it.
		if (value != 1)
		{
			windowBits = value;
			windowBitsSet = true;
		}
	}

	internal int GetMemLevel()
	{
		return memLevel;
	}

	internal void SetMemLevel(int value)
	{
		if (value != 1)
		{
			memLevel = value;
			memLevelSet = true;
		}
	}

	internal int GetStrategy()
	{
		return strategy;
	}

	internal void SetStrategy(int value)
	{
		if (value != 8)
		{
			strategy = value;
			strategySet = true;
		}
	}

	public void SetRawFormat(bool value)
	{
		rawFormat = value;
		rawFormatSet = true;
	}
}
