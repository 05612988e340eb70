/// <summary>
/// A single shared registry of default text run values, built by the private constructor when the
/// class is first initialised. GetDefault returns that same instance to every caller. Flags such as
/// bold, italics and proofing default to false, while SmartTagsClean is true. Language fields
/// default to empty strings, the baseline to zero, the font size to an OrdinalValue of 1800 and
/// SmartTagID to int.MinValue. Highlight colour and all four font slots are null, and fill and
/// outline get fresh default objects.
/// </summary>
internal class DefaultRunProperties : ValueRegistry
{
    private DefaultRunProperties()
    {
        base.Store(TextRunProperty.AlternativeLanguage,string.Empty);
        base.Store(TextRunProperty.Bold,false);
        base.Store(TextRunProperty.Baseline,ScaledCoordinate.FromValue(0.0));
        base.Store(TextRunProperty.BookmarkLinkTarget,string.Empty);
        base.Store(TextRunProperty.Capitalization,ExpansionMode.None);
        base.Store(TextRunProperty.IsDirty,false);
        base.Store(TextRunProperty.HasSpellingError,false);
        base.Store(TextRunProperty.Italics,false);
        base.Store(TextRunProperty.Kerning,new OrdinalValue());
        base.Store(TextRunProperty.Kumimoji,false);
        base.Store(TextRunProperty.Language,string.Empty);
        base.Store(TextRunProperty.NoProofing,false);
        base.Store(TextRunProperty.NormalizeHeights,false);
        base.Store(TextRunProperty.SmartTagsClean,true);
        base.Store(TextRunProperty.SmartTagID,int.MinValue);
        base.Store(TextRunProperty.Spacing,new OrdinalValue());
        base.Store(TextRunProperty.Strikethrough,QuoteStyle.No);
        base.Store(TextRunProperty.FontSize,new OrdinalValue(1800));
        base.Store(TextRunProperty.Underline,UnderlineStyle.None);
        base.Store(TextRunProperty.Fill,new PassThroughNode());
        base.Store(TextRunProperty.Outline,new OutlineFormat());
        base.Store(TextRunProperty.HighlightColor,null);
        base.Store(TextRunProperty.LatinFont,null);
        base.Store(TextRunProperty.EastAsianFont,null);
        base.Store(TextRunProperty.SymbolFont,null);
        base.Store(TextRunProperty.ComplexScriptFont,null);
    }

    static DefaultRunProperties instance=new DefaultRunProperties();

    public static DefaultRunProperties GetDefault()
    {
        return instance;
    }
}
