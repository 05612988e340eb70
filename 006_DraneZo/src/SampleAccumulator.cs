/// <summary>
/// Converts color sample arrays through a ColorTransform5 loaded with two ICC profiles. SampleCache
/// is consulted before each transform, and each new result is stored in it.
/// </summary>
internal sealed class SampleAccumulator : ResourceStreams
{
	private ColorTransform5 transform;

	[System.ThreadStatic]
	private static ColorTransform5 sharedTransform;

	private SampleCache cache = new SampleCache();

	public SampleAccumulator(System.IO.Stream cmykProfile = null, System.IO.Stream rgbProfile = null)
	{
		// With neither profile given, the per-thread shared transform is reused instead of a new
		// one being built.
		if (cmykProfile == null)
		{
			if (rgbProfile == null)
			{
				UseDefaultSamples();
				return;
			}
		}
		transform = new ColorTransform5();
		// A missing profile of the pair falls back to a built-in resource stream, so one custom
		// and one default profile can be combined. The CMYK-side profile is loaded before the
		// RGB-side one, as in UseDefaultSamples.
		if (cmykProfile != null)
		{
			IccProfile profile = new IccProfile();
			profile.Load(cmykProfile);
			// A profile of the wrong color space throws ArgumentException after the transform has
			// already been created.
			if (!profile.IsCmyk())
			{
				throw new System.ArgumentException(StringDecoder2.GetString(1580859906));
			}
			transform.LoadProfile(profile);
		}
		else
		{
			transform.LoadProfile(ResourceStreams.OpenResourceStream());
		}
		if (rgbProfile != null)
		{
			IccProfile profile2 = new IccProfile();
			profile2.Load(rgbProfile);
			if (!profile2.IsRgb())
			{
				throw new System.ArgumentException(StringDecoder2.GetString(1580860100));
			}
			transform.LoadProfile(profile2);
		}
		else
		{
			transform.LoadProfile(ResourceStreams.OpenMainResourceStream());
		}
	}

	public void AddSamples(double[] source, double[] target)
	{
		ColorTransform5 value = transform;
		// The transform runs only on a cache miss, and its output is then stored for the same
		// source.
		if (!cache.TryGetCached(source, target))
		{
			value.Transform(source, target);
			cache.Store(source, target);
		}
	}

	protected void UseDefaultSamples()
	{
		// The field is ThreadStatic, so each thread builds its own shared transform once, and
		// every default-profile instance on that thread reuses it.
		if (sharedTransform == null)
		{
			sharedTransform = new ColorTransform5();
			sharedTransform.LoadProfile(ResourceStreams.OpenResourceStream());
			sharedTransform.LoadProfile(ResourceStreams.OpenMainResourceStream());
		}
		transform = sharedTransform;
	}
}
