/*
 * Records font substitutions from source to target and passes each new one to the IFontSwap, but
 * only while its first check returns true. One Substitute overload keys pairs by evaluator index
 * and font name, the other by name alone. Both drop same-name pairs and pairs already recorded,
 * comparing names case-insensitively. Mappings later rebuilds Font pairs from the stored indexes
 * through the swap's options, then adds name-only pairs those did not cover, looked up in
 * FontRepository.
 */
using System;
using System.Collections.Generic;
using DraneZo.Text;

internal sealed class FontReplacer : IFontSubstitutionMap
{
    private readonly IFontSwap fontSwap;
    private readonly Dictionary<int, int> indexMap = new Dictionary<int, int>();
    private readonly Dictionary<string, string> nameMap = new Dictionary<string, string>();

    public FontReplacer(
        IFontSwap a)
    {
        fontSwap = a;
    }

    public void Substitute(
        IExpressionEvaluator a,
        IExpressionEvaluator b,
        IDocumentNode3 c)
    {
        if (!fontSwap.__n8e80fbad378a7d31d5753f49())
        {
            return;
        }

        if (a.GetIndex() == b.GetIndex())
        {
            return;
        }

        // A source index already mapped to a different target falls through to the next steps.
        // indexMap.Add then throws, the catch swallows it and the first mapping stays, so 3→5
        // followed by 3→7 keeps 3→5.
        if (indexMap.ContainsKey(a.GetIndex()) && indexMap[a.GetIndex()] == b.GetIndex())
        {
            return;
        }

        string text = GetFontName(a);
        string text2 = GetFontName(b);
        if (text.Length == 0 || text2.Length == 0)
        {
            return;
        }

        if (string.Compare(text, text2, true) == 0)
        {
            return;
        }

        if (nameMap.ContainsKey(text) && string.Compare(text2, nameMap[text], true) == 0)
        {
            return;
        }

        // indexMap is updated before nameMap and the swap call. A failure in any later step
        // therefore leaves the earlier maps changed without notifying the swap.
        try
        {
            indexMap.Add(a.GetIndex(), b.GetIndex());
            nameMap.Add(text, text2);
            Font font2 = new Font(c, a);
            Font font3 = new Font(c, b);
            fontSwap.__nc04003c5968720d7da35eeb3(font2, font3);
        }
        catch (Exception)
        {
        }
    }

    public void Substitute(
        wel a,
        wel b)
    {
        if (!fontSwap.__n8e80fbad378a7d31d5753f49())
        {
            return;
        }

        // Unlike the index overload, this one checks for null but not for empty names, and it
        // records nothing in indexMap. Mappings finds these pairs only through nameMap.
        if (a == null || b == null)
        {
            return;
        }

        string text = GetFontName(a);
        string text2 = GetFontName(b);
        if (string.Compare(text, text2, true) == 0)
        {
            return;
        }

        if (nameMap.ContainsKey(text) && string.Compare(text2, nameMap[text], true) == 0)
        {
            return;
        }

        try
        {
            nameMap.Add(text, text2);
            Font font2 = new Font(PdfObjectFactory.bqth(a));
            Font font3 = new Font(PdfObjectFactory.bqth(b));
            fontSwap.__nc04003c5968720d7da35eeb3(font2, font3);
        }
        catch (Exception)
        {
        }
    }

    public Dictionary<Font, Font> Mappings()
    {
        Dictionary<Font, Font> dictionary = new Dictionary<Font, Font>();
        Dictionary<string, string> dictionary2 = new Dictionary<string, string>();
        foreach (int num in indexMap.Keys)
        {
            int num2 = indexMap[num];
            try
            {
                IContentNode sourceNode = fontSwap.GetOptions().__n3ccde6ac8e9b6c23565e5289(num, 0);
                IContentNode targetNode = fontSwap.GetOptions().__n3ccde6ac8e9b6c23565e5289(num2, 0);
                IExpressionEvaluator enco = PdfObjectFactory.bqtj(sourceNode);
                IExpressionEvaluator enco2 = PdfObjectFactory.bqtj(targetNode);
                Font font = new Font(enco);
                Font font2 = new Font(enco2);
                dictionary.Add(font, font2);
                dictionary2.Add(font.FontName, font2.FontName);
            }
            catch (Exception)
            {
            }
        }

        foreach (string text in nameMap.Keys)
        {
            // A name is looked up again only if the index pass did not produce it or mapped it to
            // a different target. A duplicate Font key or a failed lookup is skipped by the catch.
            if (!dictionary2.ContainsKey(text) || string.Compare(nameMap[text], dictionary2[text], true) != 0)
            {
                try
                {
                    Font font3 = FontRepository.FindFont(text);
                    Font font4 = FontRepository.FindFont(nameMap[text]);
                    dictionary.Add(font3, font4);
                }
                catch (Exception)
                {
                }
            }
        }

        return dictionary;
    }

    private string GetFontName(
        IExpressionEvaluator a)
    {
        string text = ((a.GetRight() != null) ? a.GetRight().__na733a962f100da5f6d9345a4().GetDescription() : string.Empty);
        // A PDF subset font name carries a six-letter tag and '+', as in ABCDEF+Arial. In that
        // case only the base-name output of gpc.bwbs is returned.
        if (text.Length > 6 && text[6] == '+')
        {
            gpc.bwbs(text, out var fontBaseNameInPdfFile, out var defaultFontNameInPdfFile);
            return fontBaseNameInPdfFile;
        }

        return text;
    }

    private string GetFontName(
        wel a)
    {
        return PdfObjectFactory.bqtb(a.__n2263749c03307a596b75277a());
    }
}
