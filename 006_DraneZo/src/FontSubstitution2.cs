/*
 * Records font substitution pairs as they are reported, by object ID and by name, and forwards
 * each new pair to the replacer; BuildFontMap later turns the records into a Font-to-Font
 * dictionary. The first overload takes two font objects and records both their IDs and names,
 * while the second takes two font files and records names only. Both return at once while the
 * replacer's IsFontReplaced is false, and they skip pairs that are identical or already recorded.
 * Exceptions while recording or building are swallowed, so a pair that cannot be resolved is left
 * out.
 */
using System;
using System.Collections.Generic;
using DraneZo.Text;

internal sealed class FontSubstitution2 : gmb
{
    private readonly IFontReplacer replacer;
    /// <summary>
    /// Source ID to target ID; Add throws on a repeated source, so the first target recorded for a
    /// source stays.
    /// </summary>
    private readonly Dictionary<int, int> fonts = new Dictionary<int, int>();
    private readonly Dictionary<string, string> fontsNames = new Dictionary<string, string>();

    public FontSubstitution2(IFontReplacer replacer)
    {
        this.replacer = replacer;
    }

    public void __ndbebbac8fc8f9ba2cf856b54(IFontHost fontObj, IFontHost fontObjRef, DocumentContext context)
    {
        if (!replacer.IsFontReplaced())
            return;
        if (fontObj.__n36ed031f86baed71a7a0b0b7() == fontObjRef.__n36ed031f86baed71a7a0b0b7())
            return;
        // The same pair reported again returns here, so the replacer sees it once.
        if (fonts.ContainsKey(fontObj.__n36ed031f86baed71a7a0b0b7()) && fonts[fontObj.__n36ed031f86baed71a7a0b0b7()] == fontObjRef.__n36ed031f86baed71a7a0b0b7())
            return;

        string sourceFontName = GetFontNameFromPdfObject(fontObj);
        string targetFontName = GetFontNameFromPdfObject(fontObjRef);

        if (sourceFontName.Length == 0 || targetFontName.Length == 0)
            return;

        if (string.Compare(sourceFontName, targetFontName, true) == 0)
            return;

        // A source name already mapped to this target, compared ignoring case, is also treated as
        // a repeat.
        if (fontsNames.ContainsKey(sourceFontName) && string.Compare(targetFontName, fontsNames[sourceFontName], true) == 0)
            return;

        try
        {
            // IDs are added before names, so if the name Add throws for an already mapped source
            // name, the ID pair stays recorded while the replacer is not called.
            fonts.Add(fontObj.__n36ed031f86baed71a7a0b0b7(), fontObjRef.__n36ed031f86baed71a7a0b0b7());
            fontsNames.Add(sourceFontName, targetFontName);

            Font sourceFont = new Font(context, fontObj);
            Font targetFont = new Font(context, fontObjRef);
            replacer.ReplaceFont(sourceFont, targetFont);
        }
        catch (Exception)
        {
        }
    }

    public void __ndbebbac8fc8f9ba2cf856b54(FontFile2 sourceFont, FontFile2 targetFont)
    {
        if (!replacer.IsFontReplaced())
            return;
        if (sourceFont == null || targetFont == null)
            return;

        string sourceFontName = GetFontNameFromPdfName(sourceFont);
        string targetFontName = GetFontNameFromPdfName(targetFont);

        if (string.Compare(sourceFontName, targetFontName, true) == 0)
            return;

        if (fontsNames.ContainsKey(sourceFontName) && string.Compare(targetFontName, fontsNames[sourceFontName], true) == 0)
            return;

        try
        {
            fontsNames.Add(sourceFontName, targetFontName);

            Font sourceFontObj = new Font(PdfObjectFactory.LoadFontFromCache(sourceFont), true);
            Font targetFontObj = new Font(PdfObjectFactory.LoadFontFromCache(targetFont), true);
            replacer.ReplaceFont(sourceFontObj, targetFontObj);
        }
        catch (Exception)
        {
        }
    }

    public Dictionary<Font, Font> BuildFontMap()
    {
        var allSubstitutions = new Dictionary<Font, Font>();

        Dictionary<string, string> fontWithNameSubstitutions = new Dictionary<string, string>();

        foreach (var k in fonts.Keys)
        {
            int sourceRefId = fonts[k];

            try
            {
                IChannelState source = replacer.__nbf4de1c10f1baece75e16c6f().__n7cbc622240c6faf92fca7fdf(k, 0);
                IChannelState target = replacer.__nbf4de1c10f1baece75e16c6f().__n7cbc622240c6faf92fca7fdf(sourceRefId, 0);
                IFontHost sourceHost = PdfObjectFactory.ResolveFontDescriptor(source);
                IFontHost targetHost = PdfObjectFactory.ResolveFontDescriptor(target);
                Font sourceFont = new Font(sourceHost);
                Font targetFont = new Font(targetHost);
                allSubstitutions.Add(sourceFont, targetFont);
                fontWithNameSubstitutions.Add(sourceFont.FontName, targetFont.FontName);
            }
            catch (System.Exception)
            {
            }
        }

        // Name pairs that the ID loop already produced with the same target are skipped; a
        // duplicate Font key in either Add throws, and that pair is dropped.
        foreach (var k in fontsNames.Keys)
        {
            if (fontWithNameSubstitutions.ContainsKey(k) && string.Compare(fontsNames[k], fontWithNameSubstitutions[k], true) == 0)
                continue;

            try
            {
                Font sourceFont = FontRepository.FindFont(k);
                Font targetFont = FontRepository.FindFont(fontsNames[k]);
                allSubstitutions.Add(sourceFont, targetFont);
            }
            catch (System.Exception)
            {
            }
        }

        return allSubstitutions;
    }

    private string GetFontNameFromPdfObject(IFontHost pdfObject)
    {
        string fontName = pdfObject.GetLayer() != null ? pdfObject.GetLayer().GetYuv().__nc06104b4d979c3dfe87074fa() : string.Empty;

        // A '+' at index 6 marks a subset name such as ABCDEF+Arial; the first part produced by
        // SplitPath is returned instead of the full name.
        if (fontName.Length > 6 && fontName[6] == '+')
        {
            PdfElement.SplitPath(fontName, out string subsetTag, out string baseFontName);

            return subsetTag;
        }

        return fontName;
    }

    private string GetFontNameFromPdfName(FontFile2 pdfName)
    {
        FontFile2 n = pdfName;
        return PdfObjectFactory.doch(n.GetFamilyName());
    }
}
