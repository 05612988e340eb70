using System;
using System.Collections.Generic;
using System.Text;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Operators;

internal sealed class TextLayout
{
    private sealed class WordPart
    {
        private string word;

        private bool trailingSpace;

        public WordPart(string pText, bool pEndsWithSpace)
        {
            word = pText;
            trailingSpace = pEndsWithSpace;
        }

        public string GetWord()
        {
            return word;
        }

        public bool HasTrailingSpace()
        {
            return trailingSpace;
        }
    }

    /// <summary>
    /// The positioning operators go in at index 1, after the builder's first operator. InsertRange
    /// throws ArgumentOutOfRangeException if the builder returns an empty list.
    /// </summary>
    internal List<Operator> BuildRotatedOperators(string pTextForAppearance, string pText, Rectangle pRect, Rectangle pPageRect, double pRotation, Rectangle pPaddingRect, IResourceGroup pStyle, Rectangle pMatrixRect, IElementContext pPdfMainObject)
    {
        OperatorBuilder textBuilder = new OperatorBuilder(pPdfMainObject, pPageRect, true, pStyle, pMatrixRect, pRotation);
        textBuilder.SetText(pTextForAppearance, pText);
        List<Operator> operators = textBuilder.GetOperators();
        double offsetX = 0;
        double offsetY = 0;
        double shiftY = 0;
        List<Operator> positionOperators = new List<Operator>();
        // Only exactly 0, 90, 180 or 270 take the axis-aligned paths. A value such as 90.2 or -90
        // goes to the general matrix instead, where 90.2 rounds to 90.
        if (pRotation == 0)
        {
            positionOperators.Add(new MoveTextPosition(pRect.LowerLeftX + offsetX, pRect.LowerLeftY + offsetY));
        }
        else if (pRotation == 90)
        {
            positionOperators.Add(new ConcatenateMatrix(0, 1, -1, 0, 0, 0));
            positionOperators.Add(new MoveTextPosition(pRect.LowerLeftY + offsetX, -pRect.LowerLeftX - pRect.Height));
        }
        else if (pRotation == 180)
        {
            positionOperators.Add(new ConcatenateMatrix(-1, 0, 0, -1, 0, 0));
            positionOperators.Add(new MoveTextPosition(-pRect.UpperRightX + offsetX, -pRect.UpperRightY + offsetY + shiftY));
        }
        else if (pRotation == 270)
        {
            positionOperators.Add(new ConcatenateMatrix(0, -1, 1, 0, 0, 0));
            positionOperators.Add(new MoveTextPosition(-pRect.UpperRightY + offsetX, pRect.UpperRightX - pRect.Height));
        }
        else
        {
            // Example: 30 degrees gives cos 0.866 and sin 0.5. With centre (100, 50) and padding
            // rect 42 by 21, the translation is (100 - 20 * 0.866, 50 - 10 * 0.5) = (82.68, 45).
            double angle = Math.Round(pRotation) * Math.PI / 180;
            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);
            Point rectCenter = pRect.Center();
            Matrix mat = new Matrix(cos, sin, -sin, cos, rectCenter.X - pPaddingRect.Width / 2.1 * cos, rectCenter.Y - pPaddingRect.Height / 2.1 * sin);
            positionOperators.Add(new ConcatenateMatrix(mat));
        }

        operators.InsertRange(1, positionOperators);
        return operators;
    }

    /// <summary>
    /// The repository lookup runs only when a repository exists and no font was given. Whenever
    /// nothing is found, a default font built with an empty name is used.
    /// </summary>
    private FontHandle3 ResolveFont(IOutlineNode document, IFontProgram fontRepository, string pText, FontHandle3 pFont)
    {
        if (fontRepository != null && pFont == null)
        {
            FontResolver.FindFont(fontRepository, pText, new ResolveOptions(true), out pFont);
        }

        if (pFont == null)
        {
            pFont = FontFactory2.CreateDefault(string.Empty, (IElementContext)document);
        }

        return pFont;
    }

    internal List<Operator> BuildTextFieldOperators(string pValue, Rectangle pRect, string pFontName, double pFontSize, DraneZo.HorizontalAlignment pHorizontalAlignment, Justification pJustification, Border pBorder, Rectangle pMatrixRect, IResourceGroup pResources, IOutlineNode pDocument, double pRotation, bool pFlag)
    {
        List<Operator> textOperators = new List<Operator>();
        textOperators.Add(new BT());
        FontHandle3 font;
        IFontProgram fontRepository;
        string resName;
        // CR and LF split separately, so "a\r\nb" gives three entries, and the empty middle one
        // becomes a blank line.
        string[] array = pValue.Split(new char[2] { '\r', '\n' });
        FontResolver.Resolve(new FontSource2[3]
        {
            new StandardFontSource(pFontName),
            new EmbeddedFontSource(pFontName),
            new FallbackFontSource()
        }, DoubleComparer.Normalize(pValue), pResources, EmbedMode.Embedded, true, Annotation.UseFontSubset, out font, out fontRepository, out resName);
        // The code below uses fontRepository without a null check, so Resolve must supply one.
        font = ResolveFont(pDocument, fontRepository, DoubleComparer.Normalize(pValue), font);
        textOperators.Add(new SelectFont(resName, pFontSize));
        double widthXt = fontRepository.MeasureWidth(font, pFontSize);
        double x = 0;
        double textHeight = 0;
        double padding = 2;
        // Example: height 20 with a border of width 1 gives 19, so the first line starts near the
        // top and moves down from there.
        textHeight = -(pBorder != null ? pBorder.Width : 0) + pRect.Height;
        // Example for Center: width 100, text width 30 and padding 2 give x = 2 + 35 = 37. Any
        // other alignment leaves x at 0.
        switch (pHorizontalAlignment)
        {
            case DraneZo.HorizontalAlignment.Left:
                x = padding;
                break;
            case DraneZo.HorizontalAlignment.Right:
                x = pRect.Width - padding - widthXt;
                break;
            case DraneZo.HorizontalAlignment.Center:
                x = padding + (pRect.Width - widthXt) / 2;
                break;
        }

        // ret is the line width used for wrapping. At 90 and 270 the field height becomes the line
        // length, minus padding on both sides: a height of 30 gives 26.
        double ret = pRect.Width;
        if (pRotation == 0)
        {
            textOperators.Add(new MoveTextPosition(pRect.LowerLeftX + x, pRect.LowerLeftY + textHeight));
        }
        else if (pRotation == 90)
        {
            textOperators.Add(new ConcatenateMatrix(0, 1, -1, 0, 0, 0));
            textOperators.Add(new MoveTextPosition(pRect.LowerLeftY + x, -pRect.LowerLeftX));
            ret = pRect.Height - 2 * padding;
        }
        else if (pRotation == 180)
        {
            textOperators.Add(new ConcatenateMatrix(-1, 0, 0, -1, 0, 0));
            textOperators.Add(new MoveTextPosition(-pRect.UpperRightX + x, -pRect.UpperRightY + textHeight + padding));
        }
        else if (pRotation == 270)
        {
            textOperators.Add(new ConcatenateMatrix(0, -1, 1, 0, 0, 0));
            textOperators.Add(new MoveTextPosition(-pRect.UpperRightY + x, pRect.UpperRightX));
            ret = pRect.Height - 2 * padding;
        }
        else
        {
            // For non-right angles the matrix rect replaces pRect, so both the centre and the
            // offsets come from it.
            pRect = pMatrixRect;
            double angle = Math.Round(pRotation) * Math.PI / 180;
            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);
            Point rectCenter = pRect.Center();
            Matrix mat = new Matrix(cos, sin, -sin, cos, rectCenter.X - pMatrixRect.Width / 2.1 * cos, rectCenter.Y - pMatrixRect.Height / 2.1 * sin);
            textOperators.Add(new ConcatenateMatrix(mat));
        }

        List<string> wordLines = new List<string>();
        foreach (string lines in array)
        {
            string[] words = lines.Split(' ');
            List<WordPart> list = new List<WordPart>();
            foreach (string word in words)
            {
                // A word that cannot fit on any line is broken into single characters. Only the
                // last character keeps the trailing space, so the pieces can wrap anywhere.
                // Example: ret 50 and a word 60 wide, since 60 + 4 > 50.
                if (fontRepository.MeasureWidth(word, pFontSize) + padding * 2 > ret)
                {
                    for (int i = 0; i < word.Length; i++)
                    {
                        list.Add(new WordPart(word[i].ToString(), i == word.Length - 1));
                    }
                }
                else
                {
                    list.Add(new WordPart(word, true));
                }
            }

            StringBuilder container = new StringBuilder();
            foreach (WordPart part in list)
            {
                // The line is flushed before the part that would overflow. If a single character
                // is wider than the line, an empty line is flushed ahead of it.
                if (fontRepository.MeasureWidth(container?.ToString() + part.GetWord(), pFontSize) + padding * 2 > ret)
                {
                    wordLines.Add(container.ToString().TrimEnd());
                    container.Clear();
                }

                container.Append(part.GetWord());
                if (part.HasTrailingSpace())
                {
                    container.Append(' ');
                }
            }

            if (container.Length > 0)
            {
                wordLines.Add(container.ToString().TrimEnd());
            }
        }

        int count = 0;
        double textWidth = 0;
        foreach (string myWord in wordLines)
        {
            // Text moves are relative, so each line steps down by the font size, plus 2.38 from
            // the second line on. At size 12 that is -12, then -14.38.
            double lineY = -pFontSize;
            if (count > 0)
            {
                lineY -= 2.38;
            }

            // The font is picked again for each line, but the fallback lookup still uses the whole
            // value.
            fontRepository.SelectFontFor(myWord, out font, (ICompletable2)null);
            font = ResolveFont(pDocument, fontRepository, DoubleComparer.Normalize(pValue), font);
            double lineX = padding;
            double lineWidth = fontRepository.MeasureWidth(myWord, pFontSize);
            // Justification applies only to single-line text. Wrapped lines always start at
            // padding.
            if (wordLines.Count == 1)
            {
                switch (pJustification)
                {
                    case Justification.Right:
                        lineX = ret - padding - lineWidth;
                        break;
                    case Justification.Center:
                        lineX = (ret - lineWidth) / 2;
                        break;
                }
            }

            // The move is relative to the previous line start, so the x already applied is
            // subtracted. Example: lines at x 30 then 2 give moves of 30 and -28.
            double deltaX = lineX - textWidth;
            textWidth += deltaX;
            textOperators.Add(new MoveTextPosition(deltaX, lineY));
            FontDescriptor descriptor = new FontDescriptor(font.Text(), font.IsNull(), font.Encoding(), font.GetRootNode()?.GetLevel(), font.GetRootNode()?.GetIndex());
            textOperators.Add(new ShowText(-1, new TextSource(descriptor)));
            count++;
        }

        textOperators.Add(new ET());
        return textOperators;
    }
}
