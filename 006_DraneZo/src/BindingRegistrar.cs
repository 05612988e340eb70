/// <summary>
/// Fills a FontRegistry3 in two passes: first it adds metric objects under decoded keys, then it
/// maps each decoded family name plus a face name and weight onto one of those keys. The two flags
/// are the only state and are read only inside ComputeOffset, where metricsFlag goes to most metric
/// constructors and alternateLayout picks the object for one key. SetAlternateLayout must therefore
/// run before ComputeOffset to affect the result. Every font is added before any RegisterFamily
/// call names its key, and the method ends by returning 15 whatever its inputs.
/// </summary>
internal sealed class BindingRegistrar : IOffsetCalculator
{
    /// <summary>
    /// Set once by the constructor and handed unchanged to every metric constructor that takes a
    /// bool, which is all but FontMetrics2 and the two FontMetricsProvider instances.
    /// </summary>
    private bool metricsFlag;
    /// <summary>
    /// Defaults to false, so without a SetAlternateLayout(true) call the key decoded from
    /// 1579545573 gets a FontMetricsProvider rather than FontMetrics5.
    /// </summary>
    private bool alternateLayout;
    public BindingRegistrar(bool flag)
    {
        metricsFlag = flag;
    }
    /// <summary>
    /// Only changes which object ComputeOffset builds for one key, so it has to be called before
    /// ComputeOffset. Calling it afterwards leaves a registry that was already filled as it is.
    /// </summary>
    public void SetAlternateLayout(bool value)
    {
        alternateLayout = value;
    }
    /// <summary>
    /// Adds 14 metric objects, one from the branch below plus 13 fixed ones, then makes 105
    /// RegisterFamily calls. Keys and family names are all produced by StringDecoder2.GetString, so
    /// the same integer always names the same entry. The offset argument does not take part in the
    /// result.
    /// </summary>
    public int ComputeOffset(int offset, FontRegistry3 registry)
    {
        // Both branches register under the same decoded key, so exactly one object is added for it
        // per call, whichever branch runs.
        if (alternateLayout)
        {
            registry.AddLoadedFont(StringDecoder2.GetString(1579545573), new FontMetrics5(metricsFlag));
        }
        else
        {
            // Builds a format at size 1 with regular style from FontConfiguration's shared
            // instance and gives the provider the same decoded name that selected that format.
            registry.AddLoadedFont(StringDecoder2.GetString(1579545573), new FontMetricsProvider(FontConfiguration.GetInstance().CreateFormat(StringDecoder2.GetString(1580728209), 1f, System.Drawing.FontStyle.Regular), StringDecoder2.GetString(1580728209)));
        }

        // The loaded keys fall into three sets of four, and each family group below uses one set.
        // Set A is 1579545486, 1579545473, 1579545496 and 1579545491. Set B is 1579545573,
        // 1579545596, 1579545591 and 1580487544. Set C is 1579545514, 1580246678, 1579545533 and
        // 1579545527.
        registry.AddLoadedFont(StringDecoder2.GetString(1579545596), new StandardFontMetrics4(metricsFlag));
        registry.AddLoadedFont(StringDecoder2.GetString(1579545591), new FontMetrics3(metricsFlag));
        registry.AddLoadedFont(StringDecoder2.GetString(1580487544), new FontMetrics6(metricsFlag));
        registry.AddLoadedFont(StringDecoder2.GetString(1579545486), new TimesRomanMetrics(metricsFlag));
        registry.AddLoadedFont(StringDecoder2.GetString(1579545473), new FontMetrics4(metricsFlag));
        registry.AddLoadedFont(StringDecoder2.GetString(1579545496), new HelveticaMetrics(metricsFlag));
        registry.AddLoadedFont(StringDecoder2.GetString(1579545491), new StandardFontMetrics2(metricsFlag));
        registry.AddLoadedFont(StringDecoder2.GetString(1579545514), new StandardFontMetrics(metricsFlag));
        registry.AddLoadedFont(StringDecoder2.GetString(1580246678), new StandardFont(metricsFlag));
        registry.AddLoadedFont(StringDecoder2.GetString(1579545533), new Type1FontMetrics(metricsFlag));
        registry.AddLoadedFont(StringDecoder2.GetString(1579545527), new GlyphWidthProvider(metricsFlag));
        // The only fixed entry built with no arguments, so metricsFlag has no effect on it.
        registry.AddLoadedFont(StringDecoder2.GetString(1579545161), new FontMetrics2());
        // Like the non-alternate branch above, this uses one decoded name both to create the
        // format and to name the provider. The same name reappears as a family in the last
        // RegisterFamily call.
        registry.AddLoadedFont(StringDecoder2.GetString(1579545155), new FontMetricsProvider(FontConfiguration.GetInstance().CreateFormat(StringDecoder2.GetString(1580379404), 1f, System.Drawing.FontStyle.Regular), StringDecoder2.GetString(1580379404)));
        // Each six-call group maps one family onto a four-key set. The first key takes
        // DefaultFontName at NormalWeight, the second takes both ItalicFaceName and
        // ObliqueFaceName at NormalWeight, the third takes DefaultFontName at BoldWeight, and the
        // fourth takes both italic and oblique at BoldWeight. In this group, which uses set A,
        // that gives TimesRomanMetrics for the default face, FontMetrics4 for both slanted faces,
        // HelveticaMetrics for bold, and StandardFontMetrics2 for both slanted bold faces.
        registry.RegisterFamily(StringDecoder2.GetString(1579545486), StringDecoder2.GetString(1580680687), GlyphMetrics.DefaultFontName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545473), StringDecoder2.GetString(1580680687), GlyphMetrics.ItalicFaceName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545473), StringDecoder2.GetString(1580680687), GlyphMetrics.ObliqueFaceName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545496), StringDecoder2.GetString(1580680687), GlyphMetrics.DefaultFontName, GlyphMetrics.BoldWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545491), StringDecoder2.GetString(1580680687), GlyphMetrics.ItalicFaceName, GlyphMetrics.BoldWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545491), StringDecoder2.GetString(1580680687), GlyphMetrics.ObliqueFaceName, GlyphMetrics.BoldWeight);
        // Set B, whose first key holds whichever object alternateLayout chose, so this family's
        // normal default face follows that flag. From here on the groups list oblique before
        // italic, but each face still points at the same key.
        registry.RegisterFamily(StringDecoder2.GetString(1579545573), StringDecoder2.GetString(1580462580), GlyphMetrics.DefaultFontName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545596), StringDecoder2.GetString(1580462580), GlyphMetrics.ObliqueFaceName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545596), StringDecoder2.GetString(1580462580), GlyphMetrics.ItalicFaceName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545591), StringDecoder2.GetString(1580462580), GlyphMetrics.DefaultFontName, GlyphMetrics.BoldWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1580487544), StringDecoder2.GetString(1580462580), GlyphMetrics.ObliqueFaceName, GlyphMetrics.BoldWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1580487544), StringDecoder2.GetString(1580462580), GlyphMetrics.ItalicFaceName, GlyphMetrics.BoldWeight);
        // Another family on set B, with the same six face and weight pairs as the group above.
        registry.RegisterFamily(StringDecoder2.GetString(1579545573), StringDecoder2.GetString(1580204436), GlyphMetrics.DefaultFontName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545596), StringDecoder2.GetString(1580204436), GlyphMetrics.ObliqueFaceName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545596), StringDecoder2.GetString(1580204436), GlyphMetrics.ItalicFaceName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545591), StringDecoder2.GetString(1580204436), GlyphMetrics.DefaultFontName, GlyphMetrics.BoldWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1580487544), StringDecoder2.GetString(1580204436), GlyphMetrics.ObliqueFaceName, GlyphMetrics.BoldWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1580487544), StringDecoder2.GetString(1580204436), GlyphMetrics.ItalicFaceName, GlyphMetrics.BoldWeight);
        // Set A again, so this family resolves to the same four metric objects as the first group.
        registry.RegisterFamily(StringDecoder2.GetString(1579545486), StringDecoder2.GetString(1580367477), GlyphMetrics.DefaultFontName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545473), StringDecoder2.GetString(1580367477), GlyphMetrics.ObliqueFaceName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545473), StringDecoder2.GetString(1580367477), GlyphMetrics.ItalicFaceName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545496), StringDecoder2.GetString(1580367477), GlyphMetrics.DefaultFontName, GlyphMetrics.BoldWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545491), StringDecoder2.GetString(1580367477), GlyphMetrics.ObliqueFaceName, GlyphMetrics.BoldWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545491), StringDecoder2.GetString(1580367477), GlyphMetrics.ItalicFaceName, GlyphMetrics.BoldWeight);
        // Set C, which resolves to StandardFontMetrics, StandardFont, Type1FontMetrics and
        // GlyphWidthProvider in the usual default, slanted, bold and slanted bold order.
        registry.RegisterFamily(StringDecoder2.GetString(1579545514), StringDecoder2.GetString(1580249797), GlyphMetrics.DefaultFontName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1580246678), StringDecoder2.GetString(1580249797), GlyphMetrics.ObliqueFaceName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1580246678), StringDecoder2.GetString(1580249797), GlyphMetrics.ItalicFaceName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545533), StringDecoder2.GetString(1580249797), GlyphMetrics.DefaultFontName, GlyphMetrics.BoldWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545527), StringDecoder2.GetString(1580249797), GlyphMetrics.ObliqueFaceName, GlyphMetrics.BoldWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545527), StringDecoder2.GetString(1580249797), GlyphMetrics.ItalicFaceName, GlyphMetrics.BoldWeight);
        // A second family on set C.
        registry.RegisterFamily(StringDecoder2.GetString(1579545514), StringDecoder2.GetString(1580204090), GlyphMetrics.DefaultFontName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1580246678), StringDecoder2.GetString(1580204090), GlyphMetrics.ObliqueFaceName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1580246678), StringDecoder2.GetString(1580204090), GlyphMetrics.ItalicFaceName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545533), StringDecoder2.GetString(1580204090), GlyphMetrics.DefaultFontName, GlyphMetrics.BoldWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545527), StringDecoder2.GetString(1580204090), GlyphMetrics.ObliqueFaceName, GlyphMetrics.BoldWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545527), StringDecoder2.GetString(1580204090), GlyphMetrics.ItalicFaceName, GlyphMetrics.BoldWeight);
        // A third family on set B, so it also follows alternateLayout for its normal default face.
        registry.RegisterFamily(StringDecoder2.GetString(1579545573), StringDecoder2.GetString(1580463081), GlyphMetrics.DefaultFontName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545596), StringDecoder2.GetString(1580463081), GlyphMetrics.ObliqueFaceName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545596), StringDecoder2.GetString(1580463081), GlyphMetrics.ItalicFaceName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545591), StringDecoder2.GetString(1580463081), GlyphMetrics.DefaultFontName, GlyphMetrics.BoldWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1580487544), StringDecoder2.GetString(1580463081), GlyphMetrics.ObliqueFaceName, GlyphMetrics.BoldWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1580487544), StringDecoder2.GetString(1580463081), GlyphMetrics.ItalicFaceName, GlyphMetrics.BoldWeight);
        // A fourth family on set A.
        registry.RegisterFamily(StringDecoder2.GetString(1579545486), StringDecoder2.GetString(1580224417), GlyphMetrics.DefaultFontName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545473), StringDecoder2.GetString(1580224417), GlyphMetrics.ObliqueFaceName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545473), StringDecoder2.GetString(1580224417), GlyphMetrics.ItalicFaceName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545496), StringDecoder2.GetString(1580224417), GlyphMetrics.DefaultFontName, GlyphMetrics.BoldWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545491), StringDecoder2.GetString(1580224417), GlyphMetrics.ObliqueFaceName, GlyphMetrics.BoldWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545491), StringDecoder2.GetString(1580224417), GlyphMetrics.ItalicFaceName, GlyphMetrics.BoldWeight);
        // A third family on set C.
        registry.RegisterFamily(StringDecoder2.GetString(1579545514), StringDecoder2.GetString(1580498014), GlyphMetrics.DefaultFontName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1580246678), StringDecoder2.GetString(1580498014), GlyphMetrics.ObliqueFaceName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1580246678), StringDecoder2.GetString(1580498014), GlyphMetrics.ItalicFaceName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545533), StringDecoder2.GetString(1580498014), GlyphMetrics.DefaultFontName, GlyphMetrics.BoldWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545527), StringDecoder2.GetString(1580498014), GlyphMetrics.ObliqueFaceName, GlyphMetrics.BoldWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545527), StringDecoder2.GetString(1580498014), GlyphMetrics.ItalicFaceName, GlyphMetrics.BoldWeight);
        // A single mapping: this family gets only the default face at normal weight, and it points
        // at the FontMetrics2 entry. Other faces and weights of this family get no mapping here.
        registry.RegisterFamily(StringDecoder2.GetString(1579545161), StringDecoder2.GetString(1580665056), GlyphMetrics.DefaultFontName, GlyphMetrics.NormalWeight);
        // A fifth family on set A.
        registry.RegisterFamily(StringDecoder2.GetString(1579545486), StringDecoder2.GetString(1580666589), GlyphMetrics.DefaultFontName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545473), StringDecoder2.GetString(1580666589), GlyphMetrics.ObliqueFaceName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545473), StringDecoder2.GetString(1580666589), GlyphMetrics.ItalicFaceName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545496), StringDecoder2.GetString(1580666589), GlyphMetrics.DefaultFontName, GlyphMetrics.BoldWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545491), StringDecoder2.GetString(1580666589), GlyphMetrics.ObliqueFaceName, GlyphMetrics.BoldWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545491), StringDecoder2.GetString(1580666589), GlyphMetrics.ItalicFaceName, GlyphMetrics.BoldWeight);
        // A sixth family on set A, the last full six-call group.
        registry.RegisterFamily(StringDecoder2.GetString(1579545486), StringDecoder2.GetString(1579545173), GlyphMetrics.DefaultFontName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545473), StringDecoder2.GetString(1579545173), GlyphMetrics.ObliqueFaceName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545473), StringDecoder2.GetString(1579545173), GlyphMetrics.ItalicFaceName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545496), StringDecoder2.GetString(1579545173), GlyphMetrics.DefaultFontName, GlyphMetrics.BoldWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545491), StringDecoder2.GetString(1579545173), GlyphMetrics.ObliqueFaceName, GlyphMetrics.BoldWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545491), StringDecoder2.GetString(1579545173), GlyphMetrics.ItalicFaceName, GlyphMetrics.BoldWeight);
        // Only the normal default face of this family is mapped, to the first key of set C. Its
        // slanted and bold faces are not registered here.
        registry.RegisterFamily(StringDecoder2.GetString(1579545514), StringDecoder2.GetString(1579545191), GlyphMetrics.DefaultFontName, GlyphMetrics.NormalWeight);
        registry.RegisterFamily(StringDecoder2.GetString(1579545155), StringDecoder2.GetString(1580379404), GlyphMetrics.DefaultFontName, GlyphMetrics.NormalWeight);
        // A fixed constant. It does not change with the flags, the offset argument or how many
        // entries were registered.
        return 15;
    }
}
