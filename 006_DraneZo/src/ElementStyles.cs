/*
 * Works out the effective text style of a text element by merging states up its chain of text
 * ancestors, and loads fonts by name with a substitution fallback.
 */
using DraneZo;
using DraneZo.LogicalStructure;
using DraneZo.Text;

internal static partial class ElementStyles
{
    /// <summary>
    /// Merges, in this order, the element's own state, each text ancestor's state, the paragraph
    /// style for the outermost text ancestor's structure type, and the state from hiqv on the
    /// starting element. The variable element ends as that outermost ancestor, or as the start
    /// itself when it has none.
    /// </summary>
    internal static StructureTextState CollectTextState(ITextElement textElement)
    {
        var structureTextState = new StructureTextState();
        ITextElement textElement2 = textElement;
        ITextElement element = textElement;
        while (textElement2 != null)
        {
            structureTextState.MergeFrom(textElement2.StructureTextState);
            textElement2 = LogicalStructureHelpers.FindTextAncestor(textElement2 as Element);
            if (textElement2 != null)
                element = textElement2;
        }
        structureTextState.MergeFrom(GetStructureTextState(element as StructureElement));
        structureTextState.MergeFrom((textElement as Element).hiqv().StructureTextState);
        return structureTextState;
    }

    internal static TextState GetTextState(ITextElement textNode)
    {
        return CollectTextState(textNode).ToTextState();
    }

    internal static StructureTextState GetStructureTextState(StructureElement structElem)
    {
        return GetParagraphStyle(structElem.StructureType);
    }

    internal static StructureTextState CreateHighlightState()
    {
        return new StructureTextState
        {
            ForegroundColor = Color.Blue,
            Underline = true
        };
    }

    /// <summary>
    /// A font missing from the catalog is replaced by the substitute that FontResolver8 returns for
    /// the same name, and the chosen file is then loaded through the cache.
    /// </summary>
    private static DraneZo.Text.Font LoadFont(string fontName)
    {
        FontFile2 fontFile = FontCatalog.aldb().aldj(fontName);
        if (fontFile == null)
        {
            fontFile = FontResolver8.GetFontSubstitution(fontName, false).hlgb();
        }
        return new DraneZo.Text.Font(PdfObjectFactory.LoadFontFromCache(fontFile), true);
    }
}
