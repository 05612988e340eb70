/*
 * Copies the font choices from IFontSubstituteLoadOptions into three rendering back ends: a
 * ZenbeMex FontSettings object, the static DraneZo FontRepository, and Aspose.Cells individual
 * font configs. The two inputs are a non-empty DefaultFont and a non-empty FontSubstitutes list.
 * Each method returns early when the inputs it uses are absent.
 */
using Aspose.Cells;
using DraneZo.Text;
using ZenbeMex.Fonts;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Options.Load;

internal static class FontSubstitution
{
    public static void ApplyToFontSettings(ZenbeMex.Fonts.FontSettings fontSettings, GalnoRas.Conversion.Options.Load.IFontSubstituteLoadOptions loadOptions)
    {
        // A null or empty DefaultFont leaves the default substitution as it was; it does not
        // disable it.
        if (!string.IsNullOrEmpty(loadOptions.DefaultFont))
        {
            fontSettings.SubstitutionSettings.DefaultFontSubstitution.Enabled = true;
            fontSettings.SubstitutionSettings.DefaultFontSubstitution.DefaultFontName = loadOptions.DefaultFont;
        }
        if (loadOptions.FontSubstitutes == null || loadOptions.FontSubstitutes.Count == 0)
        {
            return;
        }
        // Each original font name is mapped to a one-element array holding its single substitute.
        fontSettings.SubstitutionSettings.TableSubstitution.Enabled = true;
        foreach (var substitute in loadOptions.FontSubstitutes)
        {
            fontSettings.SubstitutionSettings.TableSubstitution.AddSubstitutes(substitute.OriginalFontName, new string[]
            {
                substitute.SubstituteFontName
            });
        }
    }
    public static void ApplyToPdfRepository(GalnoRas.Conversion.Options.Load.IFontSubstituteLoadOptions loadOptions)
    {
        // The substitution is registered only if DefaultFont or FontSubstitutes is set. The ary
        // object receives the whole options and is added to the static
        // FontRepository.Substitutions collection, so every call adds another entry.
        if (string.IsNullOrEmpty(loadOptions.DefaultFont))
        {
            if (loadOptions.FontSubstitutes == null || loadOptions.FontSubstitutes.Count == 0)
            {
                return;
            }
        }
        DraneZo.Text.FontRepository.Substitutions.Add(new ary(loadOptions));
    }
    public static void ApplyToIndividualConfigs(Aspose.Cells.IndividualFontConfigs fontConfigs, GalnoRas.Conversion.Options.Load.IFontSubstituteLoadOptions loadOptions)
    {

        // DefaultFont is not used here; only the substitute table is applied.
        if (loadOptions.FontSubstitutes == null || loadOptions.FontSubstitutes.Count == 0)
        {
            return;
        }
        foreach (var substitute in loadOptions.FontSubstitutes)
        {
            fontConfigs.SetFontSubstitutes(substitute.OriginalFontName, new string[]
            {
                substitute.SubstituteFontName
            });
        }
    }
}
