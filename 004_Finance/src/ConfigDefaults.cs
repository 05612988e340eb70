/// <summary>
/// Holds static defaults that the static constructor or ResetDefaults sets, with ResetDefaults also
/// zeroing ChecksumWriter.StatusCode; GetBufferSize returns 256 only for flags 128 with mode 0,
/// otherwise 4096.
/// </summary>
internal sealed class ConfigDefaults
{
	internal static int DefaultFlags;

	internal static int DefaultMode;

	static ConfigDefaults()
	{
		ResetDefaults();
	}

	public ConfigDefaults()
	{
	}

	internal static void ResetDefaults()
	{
		DefaultFlags = 48;
		DefaultMode = 1;
		ChecksumWriter.StatusCode = 0;
	}

	internal static int GetBufferSize()
	{
		if (DefaultFlags == 128 && DefaultMode == 0)
		{
			return 256;
		}
		return 4096;
	}
}
