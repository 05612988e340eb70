/*
 * Holds one set of tuning values. The constructor first writes a fixed default into every field,
 * then overrides a few of them according to the given PoolProfile. Validate is a separate step: it
 * checks numeric fields against their allowed ranges and throws SettingsException at the first one
 * out of range. Callers that change fields after construction need to call it before use.
 */
using System;

/// <summary>
/// As a struct, default(TuningOptions) skips the constructor and leaves every field zero. That
/// makes Slots null and Weight and Concurrency 0, which Validate rejects because both must be at
/// least 1. Copies of the struct share one Slots array.
/// </summary>
internal struct TuningOptions
{
	public bool IsEnabled;

	public int MinThreads;

	public int MaxItems;

	public bool IsPrefetch;

	public bool IsCompacting;

	public int Level;

	public int Threshold;

	public bool IsAutoEvict;

	public ImageKind Mode;

	public bool IsLocked;

	public int Depth;

	public int Capacity;

	public int[] Slots;

	public int Priority;

	public int Kind;

	public int Weight;

	public int Flags;

	public float Ratio;

	public int Concurrency;

	public bool IsVerbose;

	public int Quota;

	public float Factor;

	public int Offset;

	public bool IsStrict;

	public TuningOptions(PoolProfile profile)
	{
		IsEnabled = true;
		MinThreads = 1;
		MaxItems = 100;
		IsPrefetch = false;
		IsCompacting = false;
		Level = 0;
		Threshold = 60;
		IsAutoEvict = true;
		Mode = ImageKind.Default;
		IsLocked = false;
		Depth = 4;
		Capacity = 100;
		Slots = new int[4];
		Priority = 0;
		Kind = 0;
		Weight = 1;
		Flags = 0;
		Ratio = 80f;
		Concurrency = 4;
		IsVerbose = false;
		Quota = 50;
		Factor = 0f;
		Offset = 0;
		IsStrict = false;
		// Profiles not listed here keep the defaults above. For example, Fast changes only Quota,
		// Level and Threshold, so Concurrency stays at 4.
		switch (profile)
		{
		case PoolProfile.Detailed:
			Quota = 80;
			Level = 4;
			Threshold = 35;
			// Here &= -3 clears the bit with value 2, and |= 2 in Legacy sets it; other bits are
			// left as they are. Starting from the default 0, Legacy ends with Flags at 2.
			Flags &= -3;
			break;
		case PoolProfile.Legacy:
			Quota = 80;
			Level = 3;
			Threshold = 30;
			Flags |= 2;
			break;
		case PoolProfile.Fast:
			Quota = 25;
			Level = 6;
			Threshold = 10;
			break;
		case PoolProfile.Minimal:
			Quota = 0;
			Threshold = 0;
			Flags &= -3;
			break;
		case PoolProfile.Compact:
			Quota = 0;
			Threshold = 0;
			Flags &= -3;
			Concurrency = 2;
			break;
		}
	}

	/// <summary>
	/// Checks run in the order below and stop at the first failure. Slots and the bool fields are
	/// not checked, and MinThreads, Offset and Factor have only a lower bound.
	/// </summary>
	public void Validate()
	{
		if (Ratio < 0f || Ratio > 100f)
		{
			throw new SettingsException(string.Format(StringTable.GetString(516176503), Ratio));
		}
		if (Offset < 0)
		{
			throw new SettingsException(string.Format(StringTable.GetString(516176569), Offset));
		}
		if (Factor < 0f)
		{
			throw new SettingsException(string.Format(StringTable.GetString(516176589), Factor));
		}
		if (Depth < 0 || Depth > 6)
		{
			throw new SettingsException(string.Format(StringTable.GetString(516176145), Depth));
		}
		if (Concurrency < 1 || Concurrency > 4)
		{
			throw new SettingsException(string.Format(StringTable.GetString(516176294), Concurrency));
		}
		if (Quota < 0 || Quota > 100)
		{
			throw new SettingsException(string.Format(StringTable.GetString(516176361), Quota));
		}
		if (Threshold < 0 || Threshold > 100)
		{
			throw new SettingsException(string.Format(StringTable.GetString(516175879), Threshold));
		}
		if (Level < 0 || Level > 7)
		{
			throw new SettingsException(string.Format(StringTable.GetString(516175954), Level));
		}
		if (Weight < 1 || Weight > 10)
		{
			throw new SettingsException(string.Format(StringTable.GetString(516176110), Weight));
		}
		// Only the three low bits may be set, so 7 passes and 8 throws.
		if (Flags < 0 || Flags > 7)
		{
			throw new SettingsException(string.Format(StringTable.GetString(516175668), Flags));
		}
		if (Kind < 0 || Kind > 3)
		{
			throw new SettingsException(string.Format(StringTable.GetString(516175682), Kind));
		}
		if (Priority < 0 || Priority > 100)
		{
			throw new SettingsException(string.Format(StringTable.GetString(516175763), Priority));
		}
		if (MinThreads < 0)
		{
			throw new SettingsException(string.Format(StringTable.GetString(516175406), MinThreads));
		}
		if (MaxItems < 0 || MaxItems > 100)
		{
			throw new SettingsException(string.Format(StringTable.GetString(516175486), MaxItems));
		}
		if (Capacity < 0 || Capacity > 100)
		{
			throw new SettingsException(string.Format(StringTable.GetString(516175499), Capacity));
		}
		// Rejects Raw and any enum value ordered after it, so only kinds below Raw are accepted.
		if (Mode >= ImageKind.Raw)
		{
			throw new SettingsException(string.Format(StringTable.GetString(516175576), Mode));
		}
	}
}
