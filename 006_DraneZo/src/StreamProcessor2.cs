/*
 * Converts colour values from an input ICC profile to an output one. Each profile is loaded from a
 * stream or falls back to a built-in default. With no streams at all, instances on the same thread
 * share one default transform. TransformPair remembers earlier results in a cache kept per
 * instance.
 */
using System;

internal sealed class StreamProcessor2 : ColorProfileBase
{
	/// <summary>
	/// The transform.
	/// </summary>
	private ColorTransform transform;

	/// <summary>
	/// The shared default transform of the current thread.
	/// </summary>
	[ThreadStatic]
	private static ColorTransform sharedTransform;

	private PairCache cache = new PairCache();

	/// <summary>
	/// Initializes a new instance from the given profile streams.
	/// </summary>
	public StreamProcessor2(
		System.IO.Stream inputProfile = null,
		System.IO.Stream outputProfile = null)
	{
		// If both streams are absent, the shared per-thread transform is used and no new one is
		// built.
		if (inputProfile == null && outputProfile == null)
		{
			UseDefaultTransform();
			return;
		}

		this.transform = new ColorTransform();

		if (inputProfile != null)
		{
			IccProfile profile = new IccProfile();
			profile.gzki(inputProfile);
			// An input profile that fails the gzkp check is refused. The output profile is checked
			// with gzkq instead.
			if (!profile.gzkp())
			{
				throw new ArgumentException(StringTable5.Lookup(-844399887));
			}
			this.transform.axra(profile);
		}
        else
        {
			this.transform.axra(ColorProfileBase.ejvx());
		}
		if (outputProfile != null)
		{
			IccProfile profile2 = new IccProfile();
			profile2.gzki(outputProfile);
			if (!profile2.gzkq())
			{
				throw new ArgumentException(StringTable5.Lookup(-844399945));
			}
			this.transform.axra(profile2);
		}
        else
        {
			this.transform.axra(ColorProfileBase.ejvy());
		}
	}

	static StreamProcessor2()
	{
	}

	public void TransformPair(double[] source, double[] target)
	{
		ColorTransform current = this.transform;
		// On a cache hit the transform is skipped. On a miss the result is computed and then
		// stored.
		if (!cache.axbp(source, target))
		{
			current.axrb(source, target);
			cache.axbq(source, target);
		}
	}

	/// <summary>
	/// Uses the shared default transform, creating it on first use.
	/// </summary>
	protected void UseDefaultTransform()
	{
		// Each thread builds its own default once, because the field is thread-static.
		if (sharedTransform == null)
		{
			sharedTransform = new ColorTransform();
			sharedTransform.axra(ColorProfileBase.ejvx());
			sharedTransform.axra(ColorProfileBase.ejvy());
		}
		this.transform = sharedTransform;
	}
}
