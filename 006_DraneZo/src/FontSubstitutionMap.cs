/*
 * Records font substitutions, each an original font replaced by another, but only while the
 * document context tracks substitution. Each new pair is reported to the context at once. Pairs
 * from text rendering states are keyed by object number and by font name, while pairs from font
 * files are keyed by name only. GetFontMap reloads fonts from the stored object numbers, then adds
 * the name pairs that pass did not produce by looking the names up in the font repository.
 * Failures while building fonts are swallowed, so a bad pair is simply left out.
 */
using System;
using System.Collections.Generic;

internal sealed class FontSubstitutionMap : IFontMapping
{
    private readonly DocumentContext6 context;
    /// <summary>
    /// Maps original object number to substitute object number; only the text-state Merge fills it.
    /// </summary>
    private readonly Dictionary<int, int> substitutedObjects = new Dictionary<int, int>();
    /// <summary>
    /// Maps original font name to substitute name and is filled by both Merge overloads. Keys use
    /// the default case-sensitive comparer, while substitutes are compared ignoring case.
    /// </summary>
    private readonly Dictionary<String, String> substitutedNames = new Dictionary<String, String>();

    public FontSubstitutionMap(DocumentContext6 context)
    {
        this.context = context;
    }

    public void Merge(ITextRenderingState original, ITextRenderingState substitute, INodeContainer container)
    {
        if (!context.IsSubstitutionTracked())
        {
            return;
        }

        if (original.GetObjectNumber() == substitute.GetObjectNumber())
        {
            return;
        }

        // A pair already recorded with the same substitute is skipped. An original already mapped
        // to a different substitute makes an Add below throw, and the empty catch absorbs it, so
        // AddFontSubstitution is not reached.
        if (substitutedObjects.ContainsKey(original.GetObjectNumber()) &&
            substitutedObjects[original.GetObjectNumber()] == substitute.GetObjectNumber())
        {
            return;
        }

        String originalName = GetFontName(original);
        String substituteName = GetFontName(substitute);
        // A state without a font file yields an empty name, and such pairs are never recorded.
        if (originalName.Length == 0 || substituteName.Length == 0)
        {
            return;
        }

        // Names that differ only in case count as no substitution.
        if (String.Compare(originalName, substituteName, true) == 0)
        {
            return;
        }

        if (substitutedNames.ContainsKey(originalName) && String.Compare(substituteName, substitutedNames[originalName], true) == 0)
        {
            return;
        }

        try
        {
            // Both maps are updated before the fonts are built, so a pair stays recorded even if
            // creating a Font or AddFontSubstitution throws.
            substitutedObjects.Add(original.GetObjectNumber(), substitute.GetObjectNumber());
            substitutedNames.Add(originalName, substituteName);
            DraneZo.Text.Font originalFont = new DraneZo.Text.Font(container, original);
            DraneZo.Text.Font substituteFont = new DraneZo.Text.Font(container, substitute);
            context.AddFontSubstitution(originalFont, substituteFont);
        }
        catch (Exception)
        {
        }
    }

    public void Merge(FontFile3 original, FontFile3 substitute)
    {
        if (!context.IsSubstitutionTracked())
        {
            return;
        }

        if (original == null || substitute == null)
        {
            return;
        }

        String originalName = GetFontName(original);
        String substituteName = GetFontName(substitute);
        if (String.Compare(originalName, substituteName, true) == 0)
        {
            return;
        }

        if (substitutedNames.ContainsKey(originalName) && String.Compare(substituteName, substitutedNames[originalName], true) == 0)
        {
            return;
        }

        try
        {
            substitutedNames.Add(originalName, substituteName);
            DraneZo.Text.Font originalFont = new DraneZo.Text.Font(PdfObjectFactory.ToFontSource(original), true);
            DraneZo.Text.Font substituteFont = new DraneZo.Text.Font(PdfObjectFactory.ToFontSource(substitute), true);
            context.AddFontSubstitution(originalFont, substituteFont);
        }
        catch (Exception)
        {
        }
    }

    public Dictionary<DraneZo.Text.Font, DraneZo.Text.Font> GetFontMap()
    {
        Dictionary<DraneZo.Text.Font, DraneZo.Text.Font>
            fontMap = new Dictionary<DraneZo.Text.Font, DraneZo.Text.Font>();
        Dictionary<String, String> mappedNames = new Dictionary<String, String>();
        DraneZo.Text.Font originalFont, substituteFont;
        int substituteNumber;
        IFlowNode originalNode;
        ITextRenderingState originalState;
        foreach (int originalNumber in substitutedObjects.Keys)
        {
            substituteNumber = substitutedObjects[originalNumber];
            try
            {
                // Objects are fetched with generation 0. A pair whose objects cannot be loaded or
                // converted, or whose rebuilt original font is already a key, is dropped by the
                // catch. mappedNames keeps the names this pass actually produced.
                originalNode = context.GetDocument().GetObject(originalNumber, 0);
                IFlowNode substituteNode = context.GetDocument().GetObject(substituteNumber, 0);
                originalState = PdfObjectFactory.ToTextState(originalNode);
                ITextRenderingState substituteState = PdfObjectFactory.ToTextState(substituteNode);
                originalFont = new DraneZo.Text.Font(originalState);
                substituteFont = new DraneZo.Text.Font(substituteState);
                fontMap.Add(originalFont, substituteFont);
                mappedNames.Add(originalFont.FontName, substituteFont.FontName);
            }
            catch (Exception)
            {
            }
        }

        DraneZo.Text.Font foundOriginal, foundSubstitute;
        foreach (String name in substitutedNames.Keys)
        {
            // A name pair is looked up only when the object pass did not already yield it, e.g.
            // every pair from the font-file Merge. A repository miss or a duplicate key is skipped
            // by the catch.
            if (!mappedNames.ContainsKey(name) || String.Compare(substitutedNames[name], mappedNames[name], true) != 0)
            {
                try
                {
                    foundOriginal = DraneZo.Text.FontRepository.FindFont(name);
                    foundSubstitute = DraneZo.Text.FontRepository.FindFont(substitutedNames[name]);
                    fontMap.Add(foundOriginal, foundSubstitute);
                }
                catch (Exception)
                {
                }
            }
        }

        return fontMap;
    }

    private String GetFontName(ITextRenderingState state)
    {
        String name = state.GetFontFile() != null
            ? state.GetFontFile().GetBaseFont().GetName()
            : String.Empty;
        // A name with six characters and then a plus at index 6, such as ABCDEF+Arial, goes
        // through SplitPath, and only its first output is kept.
        if (name.Length > 6 && name[6] == '+')
        {
            String first, second;
            ElementBase5.SplitPath(name, out first, out second);
            return first;
        }

        return name;
    }

    private String GetFontName(FontFile3 font)
    {
        return PdfObjectFactory.NormalizeFontName(font.GetFamilyName());
    }
}
