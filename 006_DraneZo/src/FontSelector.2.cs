/*
 * Represents one font-selection operator of a content stream. It carries a resource name and a
 * size, takes them from parsed operands and writes them back in binary or text form. When applied,
 * it resolves the name against the font resources and stores the font, font state and size in the
 * text state. Resolution falls back from a direct resource lookup to a scan of font dictionaries,
 * and then, if the load options ask to ignore font errors, to a substitute font. Resolved and
 * substituted fonts are shared through the writer's FontCache under the resource name, while
 * m_fontHash keeps wrapper nodes per instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// Class helps to select font resources.
/// </summary>
internal sealed class FontSelector : OperatorBase
{
    /// <summary>
    /// Stores the Font resource name.
    /// </summary>
    private string m_fontName;
    /// <summary>
    /// Stores the Font size.
    /// </summary>
    private double m_fontSize;
    /// <summary>
    /// The key is the font name plus the resource owner's depth, so repeated resolves of the same
    /// name at the same depth reuse one wrapper node instead of taking a new object number each
    /// time.
    /// </summary>
    private ResourceMap<string, IFlowNode> m_fontHash = new ResourceMap<string, IFlowNode>();

    public FontSelector(string FontName, double FontSize)
        : base(FontNames.SelectFont)
    {
        SetFontName(FontName);
        SetFontSize(FontSize);
    }

    /// <summary>
    /// Returns the Font resource name.
    /// </summary>
    public string GetFontName()
    {
        return m_fontName;
    }

    private void SetFontName(string value)
    {
        m_fontName = value;
    }

    /// <summary>
    /// Returns the Font size.
    /// </summary>
    public double GetFontSize()
    {
        return m_fontSize;
    }

    private void SetFontSize(double value)
    {
        m_fontSize = value;
    }

    protected override void ApplyFontResources(GraphicsState4 state)
    {
        ITextRenderingState fontState = ResolveFont(state);
        // A missing font is accepted only for a StandardFontState; any other null font throws
        // here, before the text state is touched.
        if (fontState == null || fontState.GetFont() == null && !(fontState is StandardFontState))
            throw new InvalidOperationException(StringTable5.Lookup(-844159383));
        state.GetContext().GetTextState().SetFont(fontState.GetFont());
        state.GetContext().GetTextState().SetFontState(fontState);
        state.GetContext().GetTextState().SetFontSize(GetFontSize());
    }

    public ITextRenderingState ResolveFont(GraphicsState4 state)
    {
        // ignoreErrors can be true only when load options exist, which is why the later
        // substitution branch calls GetLoadOptions() without a null check. The substituted flag is
        // reset first so that an earlier call's substitution is not reported for this font.
        bool ignoreErrors = state.GetLoadOptions() != null && state.GetLoadOptions().IgnoreResourceFontErrors;
        if (state.GetLoadOptions() != null)
            state.GetLoadOptions().SetFontSubstituted(false);

        PdfObject fontObject = state.GetResources().GetFont().Get(GetFontName());
        if (fontObject == null)
        {
            // A missing resource with this one fixed name is retried under a second fixed key. Any
            // other name falls to a scan that takes the first font dictionary whose looked-up
            // entry is a name equal to the requested one.
            if (GetFontName() == StringTable5.Lookup(-844999423))
            {
                fontObject = state.GetResources().GetFont().Get(StringTable5.Lookup(-844769447));
            }
            else
            {
                foreach (KeyValuePair<string, PdfObject> entry in state.GetResources().GetFont())
                {
                    INamedNodeCollection fontDictionary = entry.Value.ToDictionary();
                    if (fontDictionary == null)
                        continue;
                    PdfObject baseFont = fontDictionary.Get(StringTable5.Lookup(-845039071));
                    if (baseFont == null || !baseFont.IsName() || baseFont.ToName().GetValue() != GetFontName())
                        continue;
                    fontObject = entry.Value;
                    break;
                }
            }
        }

        DocumentWriter writer = state.GetWriter() as DocumentWriter;
        ITextRenderingState fontState;
        if (fontObject != null)
        {
            IFlowNode fontNode = fontObject.ToFlowNode();
            if (fontNode == null)
            {
                // Example: the name "F1" with owner depth 2 gives the key "F12".
                string key = GetFontName() + MathHelper.ToInvariantString(state.GetResources().GetOwnerNode().GetDepth());
                if (m_fontHash.ContainsKey(key))
                {
                    fontNode = m_fontHash[key];
                }
                else
                {
                    // The wrapper is a new dictionary node with the next object number and
                    // generation 0. It points at the original object and is registered through
                    // AddObject before being cached.
                    fontNode = PdfObjectFactory.CreateDictionaryNode(state.GetResources(), state.GetResources().GetStyle().NextObjectNumber(), 0);
                    fontNode.SetNext(fontObject);
                    state.GetResources().GetStyle().AddObject(fontNode);
                    m_fontHash[key] = fontNode;
                }
            }
            fontState = PdfObjectFactory.CreateFontState(fontNode);
            // The state is cached only when errors are ignored, so that later failed lookups of
            // the same name can reuse it.
            if (writer != null && ignoreErrors)
                writer.FontCache.Add(GetFontName(), fontState);
            return fontState;
        }

        if (ignoreErrors)
        {
            if (writer != null)
            {
                // A font cached earlier under the same name is returned as a substitute and sets
                // the flag.
                fontState = writer.FontCache.Find(GetFontName());
                if (fontState != null)
                {
                    state.GetLoadOptions().SetFontSubstituted(true);
                    return fontState;
                }
            }

            DraneZo.Text.Font font;
            string defaultFontName;
            if (state.GetLoadOptions() != null && !string.IsNullOrEmpty(state.GetLoadOptions().DefaultFontName))
                defaultFontName = state.GetLoadOptions().DefaultFontName;
            else
                defaultFontName = StringTable5.Lookup(-844175263);
            // If the configured default font is not found, the fixed fallback name is tried; a
            // failure there is not caught and propagates.
            try
            {
                font = DraneZo.Text.FontRepository.FindFontInternal(defaultFontName);
            }
            catch (DraneZo.FontNotFoundException)
            {
                font = DraneZo.Text.FontRepository.FindFontInternal(StringTable5.Lookup(-844175263));
            }
            if (font != null)
            {
                ITextRenderingState substitute = PdfObjectFactory.CreateFontStateFrom(PdfObjectFactory.CreateFontObject(state.GetResources(), font.ResolveSource()));
                if (substitute != null)
                {
                    fontState = substitute;
                    if (writer != null)
                        writer.FontCache.Add(GetFontName(), fontState);
                    state.GetLoadOptions().SetFontSubstituted(true);
                    return fontState;
                }
            }
        }

        // Reached when errors are ignored but no substitute could be built. The result is whatever
        // the cache holds under the name's alias, which may be null.
        if (ignoreErrors && writer != null)
        {
            string alias;
            writer.FontCache.TryGetAlias(GetFontName(), out alias);
            return writer.FontCache.Find(alias);
        }
        return null;
    }

    public override DraneZo.Operator CreateSelectFontOperator(int pos)
    {
        // The flag is inherited; SetOperands clears it when the operand shape is unsupported.
        if (!isOperatorFilled)
            throw new InvalidOperationException();
        return new DraneZo.Operators.SelectFont(pos, this);
    }

    public override void SetOperands(IList<OperandValue> resource)
    {
        int nameIndex;
        int sizeIndex;
        // Two operands are read as name and size. Three are accepted only when the first is an
        // empty name, which is skipped, so ["", "F1", 12] gives name "F1" and size 12. Any other
        // shape marks the operator unfilled and keeps the previous name and size.
        if (resource.Count == 3 && resource[0].ValueType == DashElementKind.Name && string.IsNullOrEmpty(resource[0].StringValue))
        {
            nameIndex = 1;
            sizeIndex = 2;
        }
        else if (resource.Count == 2)
        {
            nameIndex = 0;
            sizeIndex = 1;
        }
        else
        {
            this.isOperatorFilled = false;
            return;
        }
        SetFontName(resource[nameIndex].StringValue);
        SetFontSize(resource[sizeIndex].DoubleValue);
    }

    /// <summary>
    /// Writes the Operator Resources
    /// </summary>
    /// <param name="stream">Output stream</param>
    protected override void WriteOperands(IBinaryStream stream)
    {
        // The name precedes the size, matching the operand order SetOperands reads.
        WriteName(stream, GetFontName());
        WriteNumber(stream, GetFontSize());
    }

    public override void AppendTo(StringBuilder data)
    {
        // Produces "name size operator" with single spaces, writing the name exactly as stored.
        data.Append(GetFontName()).Append(' ');
        data.Append(OperatorBase.PDFNumber(GetFontSize())).Append(' ');
        data.Append(GetName());
    }
}
