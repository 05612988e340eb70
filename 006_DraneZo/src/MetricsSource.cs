/*
 * Converts color samples through a ColorTransform5 built from an RGB and a CMYK ICC profile, and
 * uses embedded resource streams for either profile that is not supplied. The constructor fixes
 * the transform once: with no streams it reuses a lazily built per-thread default, otherwise it
 * builds a private one. AddPoints then runs each conversion through a SampleCache, so an input
 * found in the cache skips the transform.
 */
using System;
using System.IO;

internal sealed class MetricsSource : ResourceStreams
{
    private ColorTransform5 transform;

    [ThreadStatic]
    private static ColorTransform5 sharedTransform;

    private SampleCache cache = new SampleCache(4);
    public MetricsSource(Stream rgbProfile = null, Stream cmykProfile = null)
    {
        if (rgbProfile == null && cmykProfile == null)
        {
            this.InitializeDefault();
            return;
        }

        this.transform = new ColorTransform5();
        if (rgbProfile != null)
        {
            // The supplied stream must load as an RGB profile, otherwise ArgumentException; the
            // RGB profile is always loaded into the transform before the CMYK one.
            IccProfile profile = new IccProfile();
            profile.Load(rgbProfile);
            if (!profile.IsRgb())
            {
                throw new ArgumentException(StringDecoder2.GetString(1580885203));
            }

            this.transform.LoadProfile(profile);
        }
        else
        {
            this.transform.LoadProfile(ResourceStreams.OpenMainResourceStream());
        }

        if (cmykProfile != null)
        {
            IccProfile profile = new IccProfile();
            profile.Load(cmykProfile);
            if (!profile.IsCmyk())
            {
                throw new ArgumentException(StringDecoder2.GetString(1580885146));
            }

            this.transform.LoadProfile(profile);
            return;
        }

        this.transform.LoadProfile(ResourceStreams.OpenResourceStream());
    }

    public void AddPoints(double[] source, double[] target)
    {
        ColorTransform5 current = this.transform;
        if (!this.cache.TryGetCached(source, target))
        {
            current.Transform(source, target);
            this.cache.Store(source, target);
        }
    }

    protected void InitializeDefault()
    {
        // ThreadStatic gives each thread its own default transform, so all default instances
        // created on one thread share the same object.
        if (MetricsSource.sharedTransform == null)
        {
            MetricsSource.sharedTransform = new ColorTransform5();
            MetricsSource.sharedTransform.LoadProfile(ResourceStreams.OpenMainResourceStream());
            MetricsSource.sharedTransform.LoadProfile(ResourceStreams.OpenResourceStream());
        }

        this.transform = MetricsSource.sharedTransform;
    }
}
