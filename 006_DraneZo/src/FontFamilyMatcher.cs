/// <summary>
/// Resolves a comma-separated list of font names to an installed family name. Resolve tries each
/// listed name in order and keeps the first installed family whose name contains it. If none
/// matches, it keeps the whole source text only when GDI+ can create a font under it; otherwise
/// resolvedText is left unchanged.
/// </summary>
internal sealed class FontFamilyMatcher : ModelBase {
    public FontFamilyMatcher(string fontNames, ReportElement element) {
        this.sourceText = fontNames;
        this.target = element;
        this.isActive = true;
    }

    public override void Resolve() {
        {
            string[] names = this.sourceText.Split(new char[] {','});
            for (int i = 0; i < names.Length; i++) {
                string name = names[i].Trim();
                if (name.Length == 0) {
                    continue;
                }
                for (int j = 0; j < System.Drawing.FontFamily.Families.Length; j++) {
                    System.Drawing.FontFamily family = System.Drawing.FontFamily.Families[j];
                    if (UtilityHelpers.Contains(family.Name, name, true)) {
                        this.resolvedText = family.Name;
                        return;
                    }
                }
            }
        }
        // Reached only when no listed name matched; the unsplit text, commas included, is tested
        // as one name.
        if (FontFamilyMatcher.IsFontAvailable(this.sourceText)) {
            this.resolvedText = this.sourceText;
        }
        return;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element) {
    }

    public static bool IsFontAvailable(string name) {
        {
            string actualName;
            using (System.Drawing.Font font = new System.Drawing.Font(name, (float) MarkupLoader.DefaultFontSize)) {
                actualName = font.Name;
            }
            // GDI+ substitutes another family for an unknown name, so the created font's name
            // contains the request only when that family was found.
            if (actualName.IndexOf(name) > -1) {
                return true;
            }
        }
        return false;
    }
}
