/// <summary>
/// A color space of kind ICCBased whose component count comes from the ColorProfile behind the
/// given kernel. One constructor also copies in initial component values, which must match that
/// count exactly; the other only sizes the component array.
/// </summary>
internal sealed class IccBasedColorSpace : ColorSpace2
{
    private static readonly global::System.Double[] emptyDefaults = new global::System.Double[0];

    /// <summary>
    /// The null checks and the ColorProfile check throw before the component array is allocated,
    /// and the length check throws after it; e.g. a profile giving 3 components with a 4-value
    /// array throws ArgumentException.
    /// </summary>
    public IccBasedColorSpace(double[] components, IMathKernel kernel) : base()
    {
        if (components == null)
        {
            throw new global::System.ArgumentNullException(StringTable2.ezih(937256058));
        }
        if (kernel == null)
        {
            throw new global::System.ArgumentNullException(StringTable2.ezih(937256055));
        }
        ColorProfile profile;
        profile = kernel as ColorProfile;
        if (profile == null)
        {
            throw new global::System.ArgumentException(StringTable2.ezih(937255948));
        }
        // Sizes the component array from profile.gnwe(); the length check below reads it back
        // through agad().
        base.agae(new double[profile.gnwe().__n243c4621dbfc33dd2dddbdc9()]);
        if (components.Length != base.agad().Length)
        {
            throw new global::System.ArgumentException(StringTable2.ezih(937255992));
        }
        // Each value is stored by its index through agah.
        for (int i = 0; i < components.Length; i++)
        {
            base.agah(components[i], i);
        }
    }

    /// <summary>
    /// Same kernel checks as the other constructor, but no component values are set after agae.
    /// </summary>
    public IccBasedColorSpace(IMathKernel kernel) : base()
    {
        if (kernel == null)
        {
            throw new global::System.ArgumentNullException(StringTable2.ezih(937256425));
        }
        ColorProfile profile;
        profile = kernel as ColorProfile;
        if (profile == null)
        {
            throw new global::System.ArgumentException(StringTable2.ezih(937255948));
        }
        base.agae(new double[profile.gnwe().__n243c4621dbfc33dd2dddbdc9()]);
    }

    /// <summary>
    /// Every instance returns the same shared zero-length array.
    /// </summary>
    protected override double[] DefaultValues()
    {
        return IccBasedColorSpace.emptyDefaults;
    }

    public override ColorSpaceKind __n506e35da121caebbd813cdac()
    {
        return ColorSpaceKind.ICCBased;
    }
}
