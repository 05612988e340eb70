/*
 * Builds the appearance stream for a text box form field by replaying text lines gathered from the
 * field's element tree, and falls back to the base class when it has none to replay. The
 * constructor runs a visitor over one child of the target field that appends each TextElement to
 * textLines, and sets useCollectedLines when lines were found or when two string properties of the
 * field are both empty. BuildAppearanceOperators checks that flag and then resolves a font
 * resource. It may copy that resource from a document-level dictionary into the appearance's own
 * resources under a free name. It picks a text state through up to three lookups and emits one
 * positioned, coloured text block per collected line. ComputeLinePosition caps the font size and
 * offsets the first baseline for vertical alignment.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Forms;
using DraneZo.Operators;
using sd = System.Drawing;
using DraneZo.Text;
using System.Linq;

internal sealed class AppearanceTextBoxField : TextBoxField
{
    /// <summary>
    /// Filled by TextLineCollector during construction; each element later becomes one text block
    /// with its own colour, font size and position.
    /// </summary>
    private List<TextElement> textLines = new List<TextElement>();
    
    /// <summary>
    /// When null, ComputeLinePosition adds no font-height offset for centre or bottom alignment.
    /// </summary>
    private FontFace fontFace;
    
    /// <summary>
    /// Read in BuildAppearanceOperators to choose between drawing the collected lines and deferring
    /// to the base class.
    /// </summary>
    private bool useCollectedLines;
    
    /// <summary>
    /// Upper bound applied to the font size in ComputeLinePosition; a value of zero means no cap.
    /// </summary>
    private readonly float maxFontSize;
    
    public AppearanceTextBoxField(AnnotationElement taretField, Page page, Rectangle box)
        : base(page, box)
    {
        fontFace = taretField.elqg() as FontFace;
        maxFontSize = taretField.elqm();
        TextLineCollector textInfoToLines = new TextLineCollector(textLines);
        // Lines are collected only when this child exists; otherwise useCollectedLines stays false
        // and the base rendering is used.
        if (taretField.ffhv() != null)
        {
            taretField.ffhv().Accept(textInfoToLines);
            // Example: no lines were collected but one of the two strings is non-empty, so the
            // flag stays false; any collected line sets it to true whatever the strings hold.
            if (textLines.Count != 0 || (string.IsNullOrEmpty(taretField.elqe()) && string.IsNullOrEmpty(taretField.elqc())))
                useCollectedLines = true;
        }
    }
    
    /// <summary>
    /// Returns the offset of the first line within the box; fontSize is passed by ref so the caller
    /// sees the capped size.
    /// </summary>
    internal override float ComputeLinePosition(int linesCount, float totalHeight, ref double fontSize)
    {
        float num = 0f;
        float num1 = 0f;
        // Example: maxFontSize 10 and fontSize 14 give fontSize 10; a maxFontSize of 0 leaves
        // fontSize as passed.
        if (!maxFontSize.Equals(0f))
        {
            double num2 = maxFontSize;
            if (fontSize > num2)
                fontSize = num2;
        }
        // Height of the whole block of lines, e.g. 3 lines at size 10 give 30.
        float num3 = (float)((double)linesCount * fontSize);
        // Any other alignment, top included, keeps both offsets at 0.
        switch (VerticalAlignment)
        {
            case VerticalAlignment.Center:
                // Example: totalHeight 100 and a block of 30 give 35, plus half of the font's
                // scaled height.
                num = (totalHeight - num3) / 2f;
                if (fontFace != null)
                {
                    num1 = (float)fontFace.gvui().hjjm().GetScaledHeight(fontFace.biio()) / 2f;
                }
                break;
            case VerticalAlignment.Bottom:
                // Example: totalHeight 100 and a block of 30 give 70, plus the full scaled height
                // of the font.
                num = totalHeight - num3;
                if (fontFace != null)
                {
                    num1 = (float)fontFace.gvui().hjjm().GetScaledHeight(fontFace.biio());
                }
                break;
        }
        return num + num1;
    }
    
    internal override List<Operator> BuildAppearanceOperators(Annotation.AppearanceContext context, Annotation annotation)
    {
        if (!useCollectedLines)
            return base.BuildAppearanceOperators(context, annotation);
        Rectangle boxRectLocal = annotation.RotatedRect;
        DefaultAppearance defaultAppearance = this.DefaultAppearance;
        // An appearance string stored on the annotation under this key replaces the field's own
        // default appearance.
        if (annotation.hcei().Contains(StringTable5.Lookup(-844186240)))
        {
            defaultAppearance = new DefaultAppearance(annotation.hcei()[StringTable5.Lookup(-844186240)]);
        }
        List<Operator> operatorCollection = new List<Operator>();
        // The marked-content and GSave opened here are closed by the ET, GRestore and EMC at the
        // end, which every path through the rest of the method reaches.
        operatorCollection.Add((Operator)new BMC(StringTable5.Lookup(-844187829)));
        operatorCollection.Add(new GSave());
        operatorCollection.AddRange(__n71d755185b2cff9b9bbc8041(context, annotation));
        // When Value is null the content is taken from an entry on the field itself; if neither
        // exists, content stays null and only an empty BT/ET pair is emitted.
        var content = this.Value;
        if (this.Value == null)
        {
            if (this.hcei().Contains(StringTable5.Lookup(-844203925)))
            {
                content = this.hcei()[StringTable5.Lookup(-844203925)].__n2bc0fb4f47299868cbbc5282().GetFont();
            }
        }
        operatorCollection.Add(new DraneZo.Operators.BT());
        AppearanceDictionary currentState = annotation.States;
        var fonts = currentState[StringTable5.Lookup(-844883899)].GetResources().Fonts;
        IFlowNode fontDict = null;
        string fontName = defaultAppearance.FontName;
        // A font name from the string table is used when the default appearance names none.
        if (string.IsNullOrEmpty(fontName))
        {
            fontName = StringTable5.Lookup(-844769447);
        }
        string fontId = null;
        INamedNodeCollection resourceFonts;
        var resource = currentState[StringTable5.Lookup(-844883899)].hkxn.__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-845047438)].__n60ce7a6f460d0f6727ed136b();
        // First look for the font in the appearance stream's own font resources.
        if (resource.Contains(StringTable5.Lookup(-844735422)))
        {
            resourceFonts = resource[StringTable5.Lookup(-844735422)].__n60ce7a6f460d0f6727ed136b();
            if (resourceFonts.Contains(fontName))
            {
                fontDict = resourceFonts[fontName].__nbad25f458777881a9093bb20();
                fontId = fontName;
            }
        }
        // A font of the same name in the document-level dictionary takes precedence and is copied
        // into the local resources so the stream can refer to it.
        if (PdfRuntime.hdqd.__ncbd6926d3dff3920e619abe1().__na17364fe1faaee3b84265596() != null && PdfRuntime.hdqd.__ncbd6926d3dff3920e619abe1().__na17364fe1faaee3b84265596().Contains(StringTable5.Lookup(-844203911)))
        {
            var docAcroForm = PdfRuntime.hdqd.__ncbd6926d3dff3920e619abe1().__na17364fe1faaee3b84265596()[StringTable5.Lookup(-844203911)].__n60ce7a6f460d0f6727ed136b();
            if (docAcroForm.Contains(StringTable5.Lookup(-844735422)))
            {
                var docFonts = docAcroForm[StringTable5.Lookup(-844735422)].__n60ce7a6f460d0f6727ed136b();
                if (docFonts.Contains(fontName))
                {
                    fontDict = docFonts[fontName].__nbad25f458777881a9093bb20();
                    fontId = fontName;
                    if (fontDict != null)
                    {
                        if (!resource.Contains(StringTable5.Lookup(-844735422)))
                            resource.Set(StringTable5.Lookup(-844735422), new PdfDictionary((INodeContainer)resource));
                        resourceFonts = resource[StringTable5.Lookup(-844735422)].__n60ce7a6f460d0f6727ed136b();
                        var tempId = string.Empty;
                        int iter = 0;
                        // A new name is searched for only when the local entry is missing, null or
                        // has a different depth; the same font keeps its name because tempId stays
                        // empty.
                        if (!resourceFonts.Contains(fontName) || resourceFonts[fontName].__nbad25f458777881a9093bb20() == null || resourceFonts[fontName].__nbad25f458777881a9093bb20().GetDepth() != fontDict.GetDepth())
                        {
                            // The suffix is a table string followed by a counter that counts up
                            // from 1 until fontName plus the suffix is not yet in the local
                            // resources.
                            while (resourceFonts.Contains(fontName + tempId))
                            {
                                ++iter;
                                tempId = StringTable5.Lookup(-844751033) + iter.ToString();
                            }
                        }
                        fontName += tempId;
                        fontId = fontName;
                        // Adds or overwrites the local entry under the final name, which is also
                        // the id later passed to SelectFont.
                        resourceFonts.Set(fontName, (PdfObject)fontDict);
                    }
                }
            }
        }
        IDictionaryMap fontRepository = PdfObjectFactory.fpym(currentState[StringTable5.Lookup(-844883899)].hkxn.__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-845047438)].__n60ce7a6f460d0f6727ed136b());
        ITextRange textFragmentCollection = null;
        ITextRenderingState textState = null;
        if (content != null)
        {
            TextBuffer textBuilderTempPage = new TextBuffer();
            textBuilderTempPage.btiu(content);
            string stringContent = textBuilderTempPage.btit();
            // First attempt: a text state built from the resolved font dictionary.
            if (fontDict != null && fontId != null)
            {
                textState = PdfObjectFactory.fqac(fontDict);
                FontLookup2.fgds(PdfUtilities.RemoveControlChars(stringContent), fontRepository, out textFragmentCollection, ref textState, ref fontId);
            }
            // Second attempt, taken only if the first gave no fragments or no id: a lookup by the
            // default appearance's font name.
            if (textFragmentCollection == null || fontId == null)
            {
                if (defaultAppearance != null && defaultAppearance.FontName != null)
                {
                    FontLookup2.fgdo(new fbr[]
                {
                new erh(defaultAppearance.FontName),
                new gtm(defaultAppearance.FontName),
                },
                    PdfUtilities.RemoveControlChars(stringContent), fontRepository, FontFlags.FillText, true, DraneZo.Annotations.Annotation.UseFontSubset, out textFragmentCollection, out textState, out fontId);
                }
            }
            // Last resort: a lookup that names no preferred font.
            if (textFragmentCollection == null || fontId == null)
            {
                FontLookup2.fgdr(stringContent, fontRepository, out textFragmentCollection, out textState, out fontId);
            }
            this.GetRectangle(true);
            foreach (TextElement textInfo in textLines)
            {
                string text = textInfo.__n3fa42495cfe84c89006a5741();
                // Text flagged by the checker is rewritten by a transformer; when Create returns
                // null the text is used unchanged.
                if (ExcludedTextChecker.gxxp(text))
                {
                    TextTransformer2 socInfo = TextTransformer2.Create(text);
                    if (socInfo != null)
                        text = socInfo.__n892fece9082bb4022bf7ac5d(text, false, DraneZo.Text.TextEditOptions.LanguageTransformation.Default);
                }
                // Each line sits in its own GSave/GRestore pair so its colour does not carry into
                // the next line.
                operatorCollection.Add(new DraneZo.Operators.GSave());
                operatorCollection.Add(new SetRGBColor(ArgbColorMapper.ToColor(textInfo.cifi())));
                operatorCollection.Add(new SelectFont(fontId, textInfo.cifh().biio()));
                // The element's Y is flipped against the box height; a result below a small
                // negative tolerance has a second Y of the element added back, e.g. height 50 and
                // Y 52 give -2 before that correction.
                double y = boxRectLocal.Height - textInfo.cifq().Y;
                if (y < -0.0001)
                {
                    y += textInfo.__nd3f96eb039d48d283482cd0e().Y;
                }
                // An X of exactly 0 is replaced by 0.5.
                operatorCollection.Add(new MoveTextPosition(textInfo.cifq().X != 0 ? textInfo.cifq().X : 0.5, y));
                // When TryParse fails no ShowText is emitted for the line, but its colour, font
                // and position operators are still emitted.
                if (textState.TryParse(text, out ITextRange segment, null))
                operatorCollection.Add(new ShowText(-1, new TextOperand(new TextRunInfo(
                    segment.GetText(),
                    segment.IsEmpty(),
                    segment.GetBorder(),
                    segment.__n0381571341fd1b84c8c08ce7() == null ? (int?)null : segment.__n0381571341fd1b84c8c08ce7().GetDepth(),
                    segment.__n0381571341fd1b84c8c08ce7() == null ? (int?)null : segment.__n0381571341fd1b84c8c08ce7().GetIndex()))));
                operatorCollection.Add(new DraneZo.Operators.GRestore());
            }
        }
        operatorCollection.Add(new DraneZo.Operators.ET());
        operatorCollection.Add(new DraneZo.Operators.GRestore());
        operatorCollection.Add(new EMC());
        return operatorCollection;
    }
    
    private sealed class TextLineCollector : ElementVisitor
    {
        private List<TextElement> textInformations;
        
        public TextLineCollector(List<TextElement> textInformations)
        {
            this.textInformations = textInformations;
        }
        
        public override void Collect(TextElement information)
        {
            this.textInformations.Add(information);
        }
    }
}
