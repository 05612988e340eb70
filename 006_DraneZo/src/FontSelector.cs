/*
 * Font-selection operator carrying a font name and size. SetOperators fills both from parsed
 * operands, or disables the operator when the operand count is wrong. ExecuteCore resolves the
 * font and pushes its metrics, the font and the size onto the canvas. ResolveFont looks the name
 * up among the content's resources, then tries a "Times" alias or a BaseFont match, and builds and
 * caches a dictionary when the resource has none. When IgnoreResourceFontErrors is set, it falls
 * back to fonts remembered on a SecuredPdfDocument page or to a system font. WriteOperands and
 * AppendTo serialize the name and size back out.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class FontSelector : OperatorBase
{
    private String fontName=null;

    private Double fontSize = 0;

    /// <summary>
    /// Keyed by font name plus an integer from the content, so repeated executions reuse one
    /// created dictionary per key.
    /// </summary>
    private DefaultValueDictionary<string, IChannelState> fontCache = new DefaultValueDictionary<string, IChannelState>();

    public FontSelector(String name, Double size)
        : base(StringResources.StringResource65)
    {
        this.SetFontName(name);
        this.SetFontSize(size);
    }

    public string GetFontName()
    {
        return this.fontName;
    }
    private void SetFontName(string value)
    {
        this.fontName = value;
    }

    public double GetFontSize()
    {
        return this.fontSize;
    }
    private void SetFontSize(double value)
    {
        this.fontSize = value;
    }

    protected override void ExecuteCore(PageRenderer2 renderer)
    {
        IFontHost font = this.ResolveFont(renderer);
        // Because && binds tighter than ||, a font without metrics is still accepted when it is a
        // ResourceElement.
        if (font == null || font.GetMetrics() == null && !(font is ResourceElement))
        {
            throw new InvalidOperationException("Font undefined.");
        }
        // Metrics, font and size are applied to the canvas state in this order.
        renderer.GetCanvas().__n2084787146c36a112b7ad05b().__nd93d4f0c041fc3cf6d5b93d1(font.GetMetrics());
        renderer.GetCanvas().__n2084787146c36a112b7ad05b().__ne4c11c31883473eeaaeded66(font);
        renderer.GetCanvas().__n2084787146c36a112b7ad05b().__n9a8e39e5da189ae261890f70(this.GetFontSize());
    }
    public IFontHost ResolveFont(PageRenderer2 renderer)
    {
        // The ignore flag is captured before hkne(false) is called. hkne(true) is called again
        // only on the fallback paths below.
        bool ignoreFontNotFound = renderer.GetRenderingOptions() != null && renderer.GetRenderingOptions().IgnoreResourceFontErrors;
        if (renderer.GetRenderingOptions() != null)
            renderer.GetRenderingOptions().hkne(false);

        var fontModel = renderer.GetContent().__nbb4e4400fd47125570dfa427().__nae9f593968630850d909212d(this.GetFontName());

        //is family name
        if (fontModel == null)
        {
            // The exact name "Times" is looked up as the resource "Times_New_Roman".
            if (this.GetFontName() == "Times")
                fontModel = renderer.GetContent().__nbb4e4400fd47125570dfa427().__nae9f593968630850d909212d("Times_New_Roman");
            else
            {
                // Otherwise the first resource whose BaseFont value equals the requested
                // name is taken.
                foreach (var pair in renderer.GetContent().__nbb4e4400fd47125570dfa427())
                {
                    var fonts = pair.Value.__na9da9eac0c02df734c1add76();
                    if (fonts == null) continue;

                    var descriptor = fonts.GetChild("BaseFont");
                    if (descriptor == null || !descriptor.HasYuv() || !(descriptor.GetYuv().__ncb307a60288bfc4318d72642() == this.GetFontName()))
                        continue;

                    fontModel = pair.Value;
                    break;
                }
            }
        }
        SecuredPdfDocument clone = renderer.GetPage() as SecuredPdfDocument;
        if (fontModel != null)
        {
            IChannelState dict = fontModel.GetWav();
            // A resource with no dictionary gets one created, filled with the model, registered
            // with the content and cached under the key.
            if (dict == null)
            {
                var key = this.GetFontName() + PdfUtility.IntToString(renderer.GetContent().__nc60cc3f67e48acf5ebd0111e().__n36ed031f86baed71a7a0b0b7());
                if (this.fontCache.ContainsKey(key))
                {
                    dict = this.fontCache[key];
                }
                else
                {
                    dict = PdfObjectFactory.CreateDictionaryWithSize((DocumentContext)renderer.GetContent(), renderer.GetContent().__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0);
                    dict.Value(fontModel);
                    renderer.GetContent().__nbf4de1c10f1baece75e16c6f().__n80412667e3d24f582f11b0f7(dict);
                    this.fontCache[key] = dict;
                }
            }
            IFontHost font = PdfObjectFactory.ResolveFontDescriptor(dict);

            // When errors are ignored, the resolved font is remembered on the page under the
            // requested name, for the fallback lookups below.
            if (clone != null && ignoreFontNotFound)
                clone.pendingState.auwq(this.GetFontName(), font);

            return font;
        }
        if (ignoreFontNotFound)
        {
            if (clone != null)
            {
                // A font remembered earlier under this name is preferred over loading a system
                // font.
                var font = clone.pendingState.auwr(this.GetFontName());
                if (font != null)
                {
                    renderer.GetRenderingOptions().hkne(true);
                    return font;
                }
            }

            DraneZo.Text.Font font1;
            // The default font comes from the options, or else "Times New Roman". If the
            // configured name is not found, the lookup retries with "Times New Roman"; a failure
            // there propagates.
            var fontName = renderer.GetRenderingOptions() != null && !string.IsNullOrEmpty(renderer.GetRenderingOptions().DefaultFontName)
                ? renderer.GetRenderingOptions().DefaultFontName
                : "Times New Roman";
            try
            {
                font1 = DraneZo.Text.FontRepository.hlfp(fontName);
            }
            catch (DraneZo.FontNotFoundException)
            {
                font1 = DraneZo.Text.FontRepository.hlfp("Times New Roman");
            }
            if (font1 != null)
            {
                IFontHost result = PdfObjectFactory.docv(PdfObjectFactory.docu((DocumentContext)renderer.GetContent(), font1.hleg()));
                if (result != null)
                {
                    if (clone != null)
                        clone.pendingState.auwq(this.GetFontName(), result);
                    renderer.GetRenderingOptions().hkne(true);
                    return result;
                }
            }
        }

        // Last resort: auws maps the name to a family name, which is then looked up; the result
        // may be null.
        if (ignoreFontNotFound && clone != null)
        {
            string familyName;
            clone.pendingState.auws(this.GetFontName(), out familyName);
            return clone.pendingState.auwr(familyName);
        }

        // Without the ignore flag, an unresolved name yields null, which ExecuteCore turns into an
        // exception.
        return null;
    }
    public override DraneZo.Operator GetOperator(int index)
    {

        // enabled is cleared by SetOperators when the operand count does not fit.
        if (!this.enabled)
            throw new InvalidOperationException();

        return new DraneZo.Operators.SelectFont(index, this);
    }
    public override void SetOperators(System.Collections.Generic.IList<PdfValue> operands)
    {
        PdfValue operand;
        int nameIndex, sizeIndex;

        // Three operands with an empty first string skip that string. For example, ("", F1, 12)
        // gives name F1 and size 12. Otherwise exactly two operands are required.
        if (operands.Count == 3 && operands[0].Kind == ValueKind.String && string.IsNullOrEmpty(operands[0].GetString()))
        {
            nameIndex = 1;
            sizeIndex = 2;
        }
        else
        {
            if (operands.Count != 2)
            {
                this.enabled = false;
                return;
            }
            nameIndex = 0;
            sizeIndex = 1;
        }

        operand = operands[nameIndex];
        this.SetFontName(operand.GetString());

        operand = operands[sizeIndex];
        this.SetFontSize(operand.GetDouble());
    }
    /// <summary>
    /// Name is written before size, the same order SetOperators reads them in.
    /// </summary>
    protected override void WriteOperands(IByteWriter writer)
    {
        this.WriteName(writer, this.GetFontName());
        this.WriteReal(writer, this.GetFontSize());
    }
    public override void AppendTo(System.Text.StringBuilder builder)
    {
        builder.Append(this.GetFontName()).Append(' ');
        builder.Append(OperatorBase.FormatReal(this.GetFontSize())).Append(' ');
        builder.Append(this.GetName());
    }
}
