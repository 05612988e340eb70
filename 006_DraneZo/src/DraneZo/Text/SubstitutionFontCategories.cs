/*
 * Chooses whether substitution uses same-named embedded fonts or all embedded fonts.
 */
namespace DraneZo.Text
{
    public enum SubstitutionFontCategories
    {
        TheSameNamedEmbeddedFonts,
        AllEmbeddedFonts
    }
}
