/*
 * Holds several independent helpers for a document and form-rendering library. A float setting is
 * parsed from text and applied to a graphics context's shadow. A form field's info is exposed as
 * table entries and written into a container. A text box field draws its appearance from
 * separately collected text runs. A bisection solver inverts an abstract curve, and two holders
 * expose their fields as fixed lists of named table entries.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Operators;

internal sealed class PrefixedFloatValue : NumberFormatterBase
{
    /// <summary>
    /// The value -1 means unset: Accept applies the value only when it is greater than -1, so the
    /// default and any smaller number are ignored.
    /// </summary>
    private float value = -1f;

    public override string GetKey()
    {
        return StringDecoder2.GetString(1581198069);
    }

    public float GetValue()
    {
        return value;
    }

    public void SetValue(float newValue)
    {
        value = newValue;
    }

    /// <summary>
    /// Drops the first two characters and the last one, then parses the rest with the invariant
    /// format. For "ab1.5c", Substring(2, 3) yields "1.5". Text shorter than three characters makes
    /// Substring throw, and a non-numeric middle makes float.Parse throw. The method always returns
    /// 0.
    /// </summary>
    public override int ParseText(string text)
    {
        value = float.Parse(text.Substring(2, text.Length - 1 - 2), (IFormatProvider)NumberFormatterBase.InvariantFormat);
        return 0;
    }

    public override void Accept(IGraphicsContext3 context)
    {
        // Strict comparison, so exactly -1 never reaches the shadow.
        if (value > -1f)
        {
            // The scale passed on is the value after PageGeometry.DivideByTen, not the raw parsed
            // number.
            context.GetShadow().SetScaleX(PageGeometry.DivideByTen(value));
        }
    }

    public override string ToString()
    {
        // Formats with FourDigitFormat and substitutes the result into a decoded template, then
        // prefixes DefaultLabel. ParseText's own two-character prefix and one-character suffix are
        // not rebuilt here.
        string text = value.ToString((IFormatProvider)NumberFormatterBase.FourDigitFormat);
        return string.Concat(NumberFormatterBase.DefaultLabel, StringDecoder2.GetString(1581197967).Replace(StringDecoder2.GetString(1580711850), text));
    }
}

/// <summary>
/// The target must be set before WriteProperties, which dereferences it; BuildEntries only wraps
/// the reference, so a null target passes through there.
/// </summary>
internal sealed class FormFieldInfo : IResources
{
    private ScoreValue target;

    public ScoreValue GetTarget()
    {
        return target;
    }

    public void SetTarget(ScoreValue value)
    {
        target = value;
    }

    /// <summary>
    /// Returns exactly one entry, pairing a decoded name with the target.
    /// </summary>
    public ItemDescriptor2[] BuildEntries()
    {
        ItemDescriptor2[] entries = { new ItemDescriptor2(StringDecoder2.GetString(1580719115), (IIdentified2)target) };
        return entries;
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[0];
    }

    /// <summary>
    /// Creates a named child, attaches it to the given container, then adds two items. The first is
    /// the index as text; the second is the target's scaled value formatted by
    /// NumberText.FormatFloatTagged.
    /// </summary>
    internal void WriteProperties(RtfContainer container, int index)
    {
        RtfContainer child = new RtfContainer(StringDecoder2.GetString(1580719780));
        container.AddHost((ReadableTag)child);
        child.AddItem(new TextDefaults(StringDecoder2.GetString(1580719793), index.ToString()));
        child.AddItem(new TextDefaults(StringDecoder2.GetString(1580718429), NumberText.FormatFloatTagged(target.GetScaledValue())));
    }
}

internal sealed class FormTextBoxField : DraneZo.Forms.TextBoxField
{
    /// <summary>
    /// Null when the block's font is not a PdfFontMeasure, because of the as-cast;
    /// GetBaselineOffset then skips its font-size correction.
    /// </summary>
    private PdfFontMeasure fontMeasure;
    private bool useTextRuns;
    /// <summary>
    /// Read from the block's GetOpacity and used as a cap on line height; 0 means no cap.
    /// </summary>
    private readonly float lineHeightLimit;
    /// <summary>
    /// Filled by TextRunCollector during construction, since the collector holds this same list;
    /// each entry is drawn separately by BuildAppearanceOperators.
    /// </summary>
    private List<TextBlock2> textRuns = new List<TextBlock2>();

    public FormTextBoxField(TextBlock block, Page page, Rectangle rect) : base(page, rect)
    {
        fontMeasure = block.GetFont() as PdfFontMeasure;
        lineHeightLimit = block.GetOpacity();
        TextRunCollector collector = new TextRunCollector(textRuns);
        if (block.GetContainer() != null)
        {
            block.GetContainer().Accept(collector);
            // && binds tighter than ||, so runs are used when any were collected, or when both the
            // display text and the text are null or empty. A null container leaves useTextRuns
            // false.
            if (textRuns.Count != 0 || string.IsNullOrEmpty(block.GetDisplayText()) && string.IsNullOrEmpty(block.GetText()))
            {
                useTextRuns = true;
            }
        }
    }

    /// <summary>
    /// lineHeight is passed by reference, so the clamp is visible to the caller. Example: cap 12,
    /// lineHeight 14, 3 lines, height 50, Center: lineHeight becomes 12, textHeight 36, offset (50
    /// - 36) / 2 = 7, plus half the font size in units. Bottom gives 14 plus the full font size.
    /// </summary>
    internal override float GetBaselineOffset(int lineCount, float height, ref double lineHeight)
    {
        float offset = 0;
        float correction = 0;
        if (!lineHeightLimit.Equals(0f))
        {
            if (lineHeight > lineHeightLimit)
            {
                lineHeight = lineHeightLimit;
            }
        }

        float textHeight = (float)(lineCount * lineHeight);
        // Any alignment other than Center or Bottom leaves both offset and correction at 0.
        switch (VerticalAlignment)
        {
            case VerticalAlignment.Center:
            {
                offset = (height - textHeight) / (float)2.0;
                if (fontMeasure != null)
                {
                    correction = (float)fontMeasure.CurrentFont().GetFontHost().ToUnits(fontMeasure.GetSize()) / (float)2.0;
                }

                break;
            }
            case VerticalAlignment.Bottom:
            {
                offset = height - textHeight;
                if (fontMeasure != null)
                {
                    correction = (float)fontMeasure.CurrentFont().GetFontHost().ToUnits(fontMeasure.GetSize());
                }

                break;
            }
        }

        return offset + correction;
    }

    internal override List<Operator> BuildAppearanceOperators(Annotation.AppearanceContext context, Annotation annotation)
    {
        // Without text runs the base appearance is used unchanged.
        if (!useTextRuns)
        {
            return base.BuildAppearanceOperators(context, annotation);
        }

        string fontName;
        List<Operator> operators;
        IChannelState font;
        string resourceName;
        INamedValueMap resources;
        DefaultAppearance appearance;
        ITextCursor span;
        INamedValueMap fonts;
        string runText;
        double y;
        string value;
        AppearanceDictionary states;
        string suffix;
        IDocumentNodeMap resourceMap;
        string text;
        INamedValueMap formResources;
        INamedValueMap formFonts;
        int index;
        ITextCursor glyphs;
        IFontHost fontHost;
        TextTransformer transformer;
        System.Drawing.PointF location;
        Rectangle rect = annotation.RotatedRect;
        appearance = DefaultAppearance;
        // An appearance string stored on the annotation overrides the field's DefaultAppearance.
        if (annotation.GetDictionary().ContainsKey(StringDecoder2.GetString(1581218336)))
        {
            appearance = new DefaultAppearance(annotation.GetDictionary()[StringDecoder2.GetString(1581218336)]);
        }

        // The marked-content, save, text and restore operators opened here are closed in reverse
        // order at the end. Each run adds its own balanced save/restore pair inside the text
        // object.
        operators = new List<Operator>();
        operators.Add(new BMC(StringDecoder2.GetString(1581216420)));
        operators.Add(new GSave());
        operators.AddRange(BuildBorderOperators(context, annotation));
        value = Value;
        // A null Value falls back to a token read from the field dictionary. The resulting value
        // only drives font resolution below; the runs' own texts are what get drawn.
        if (Value == null)
        {
            if (GetDictionary().ContainsKey(StringDecoder2.GetString(1581196543)))
            {
                value = GetDictionary()[StringDecoder2.GetString(1581196543)].GetEpg().ReadToken();
            }
        }

        operators.Add(new BT());
        states = annotation.States;
        _ = states[StringDecoder2.GetString(1580565994)].GetResources().Fonts;
        font = null;
        fontName = appearance.FontName;
        if (string.IsNullOrEmpty(fontName))
        {
            fontName = StringDecoder2.GetString(1580498330);
        }

        resourceName = null;
        // The font is first looked up in the resources of the state under the decoded key.
        resources = states[StringDecoder2.GetString(1580565994)].EngineObject.AsDictionary()[StringDecoder2.GetString(1580206073)].AsDictionary();
        if (resources.ContainsKey(StringDecoder2.GetString(1580727635)) && resources[StringDecoder2.GetString(1580727635)].AsDictionary().ContainsKey(fontName))
        {
            font = resources[StringDecoder2.GetString(1580727635)].AsDictionary()[fontName].GetWav();
            resourceName = fontName;
        }

        // A matching font in the form-level resources replaces the state's one. When it is not
        // null it is also copied into the state's font dictionary, which is created if absent.
        if (DocumentSource2.Scope.GetCurrent().GetFormResources() != null && DocumentSource2.Scope.GetCurrent().GetFormResources().ContainsKey(StringDecoder2.GetString(1581196425)))
        {
            formResources = DocumentSource2.Scope.GetCurrent().GetFormResources()[StringDecoder2.GetString(1581196425)].AsDictionary();
            if (formResources.ContainsKey(StringDecoder2.GetString(1580727635)))
            {
                formFonts = formResources[StringDecoder2.GetString(1580727635)].AsDictionary();
                if (formFonts.ContainsKey(fontName))
                {
                    font = formFonts[fontName].GetWav();
                    resourceName = fontName;
                    if (font != null)
                    {
                        if (!resources.ContainsKey(StringDecoder2.GetString(1580727635)))
                        {
                            resources.AddChild(StringDecoder2.GetString(1580727635), (IStreamObject)new DictionaryNode((DocumentContext)resources));
                        }

                        fonts = resources[StringDecoder2.GetString(1580727635)].AsDictionary();
                        suffix = string.Empty;
                        index = 0;
                        // A new suffix is sought only when the name is free, empty, or held by a
                        // different object number. Example: a different font already under name N,
                        // with N plus the separator and 1 also taken, ends on N plus the separator
                        // and 2. When the same object already sits under N, the suffix stays empty
                        // and the font is added under N again.
                        if (!fonts.ContainsKey(fontName) || fonts[fontName].GetWav() == null || fonts[fontName].GetWav().ObjectNumber() != font.ObjectNumber())
                        {
                            while (fonts.ContainsKey(fontName + suffix))
                            {
                                index++;
                                suffix = StringDecoder2.GetString(1580711826) + index.ToString();
                            }
                        }

                        fontName += suffix;
                        resourceName = fontName;
                        fonts.AddChild(fontName, (IStreamObject)font);
                    }
                }
            }
        }

        // Built after the font insertion above, so the copied font is visible in this
        // graphics-state map.
        resourceMap = PdfObjectFactory.CreateGraphicsState(states[StringDecoder2.GetString(1580565994)].EngineObject.AsDictionary()[StringDecoder2.GetString(1580206073)].AsDictionary());
        glyphs = null;
        fontHost = null;
        // A null value skips all font resolution and run drawing, leaving an empty text object
        // between the opening and closing operators.
        if (value != null)
        {
            TextEditState editState = new TextEditState();
            editState.SetText(value);
            text = editState.GetTransformedText();
            // Resolution has three tiers, each tried only while glyphs or resourceName is still
            // null. First comes the resolved resource font, then the appearance's font name
            // through a standard provider followed by a cached loader, then a source-based
            // fallback.
            if (font != null && resourceName != null)
            {
                fontHost = PdfObjectFactory.ResolveFontDescriptor(font);
                FontResolver8.ResolveWithDefaults(CommonHelpers.RemoveControlChars(text), resourceMap, out glyphs, ref fontHost, ref resourceName);
            }

            if (glyphs == null || resourceName == null)
            {
                if (appearance != null && appearance.FontName != null)
                {
                    FontResolver8.TryProviders(new IFontLookup[]
                    {
                        new StandardFontProvider2(appearance.FontName),
                        new CachedFontLoader(appearance.FontName)
                    },
                    CommonHelpers.RemoveControlChars(text), resourceMap,
                    FontFlags3.Regular,
                    true, Annotation.UseFontSubset, out glyphs, out fontHost, out resourceName);
                }
            }

            if (glyphs == null || resourceName == null)
            {
                FontResolver8.ResolveFontForSource(text, resourceMap, out glyphs, out fontHost, out resourceName);
            }

            GetRectangle(true);
            // Each run is drawn at its own position, color and size, all sharing the single
            // resolved resourceName.
            foreach (TextBlock2 run in textRuns)
            {
                runText = run.GetText();
                // Text that needs Arabic shaping is transformed before measuring; if no
                // transformer is created, the raw text is kept.
                if (ArabicShaper3.RequiresShaping(runText))
                {
                    transformer = TextTransformer.Create(runText);
                    if (transformer != null)
                    {
                        runText = transformer.Transform(runText, false, DraneZo.Text.TextEditOptions.LanguageTransformation.Default);
                    }
                }

                operators.Add(new GSave());
                operators.Add(new SetRGBColor(ArgbColorConverter.ToColor(run.GetTransform())));
                operators.Add(new SelectFont(resourceName, (double)run.GetFont().GetSize()));
                double height = rect.Height;
                location = run.GetLocation();
                // PDF y grows upward, so the run's top-down Y is flipped against the rectangle
                // height. Example: height 20, location.Y 25 gives -5, which is below -0.0001, so
                // the run's offset Y is added.
                y = height - location.Y;
                if (y < -0.0001)
                {
                    y += run.GetOffset().Y;
                }

                location = run.GetLocation();
                float x;
                if (location.X != 0f)
                {
                    location = run.GetLocation();
                    x = location.X;
                }
                else
                {
                    // A zero X is replaced by 0.5 so text does not start exactly on the left edge.
                    x = 0.5f;
                }

                operators.Add(new MoveTextPosition((double)x, y));
                fontHost.TryGetSpan(runText, out span, (IReadable)null);
                // Object number and generation stay null when the span has no PDF value.
                int? objectNumber = span.GetPdfValue() == null ? (int?)null : span.GetPdfValue().ObjectNumber();
                int? generation = span.GetPdfValue() == null ? (int?)null : span.GetPdfValue().Generation();
                operators.Add(new ShowText(-1, new TextPainter2(new SignatureKey(span.ReadLine(), span.IsAtEnd(), span.GetState(), objectNumber, generation))));
                operators.Add(new GRestore());
            }
        }

        operators.Add(new ET());
        operators.Add(new GRestore());
        operators.Add(new EMC());
        return operators;
    }

    private sealed class TextRunCollector : NodeVisitor8
    {
        private List<TextBlock2> runs;

        public TextRunCollector(List<TextBlock2> runs)
        {
            this.runs = runs;
        }

        /// <summary>
        /// Only TextBlock2 nodes are collected, in the order the container's Accept visits them.
        /// </summary>
        public override void VisitZkg(TextBlock2 run)
        {
            runs.Add(run);
        }
    }
}

/// <summary>
/// Subclasses supply Evaluate over 0..1. SolveFor assumes Evaluate does not decrease on that range,
/// or the halving can pick the wrong side.
/// </summary>
internal abstract class CurveInterpolator2 : RecordEntry4
{
    protected float[] samples;

    public abstract float Evaluate(float p0);

    public abstract bool IsFlat();

    public virtual void Reset()
    {
    }

    /// <summary>
    /// Finds the input whose curve value is nearest the target, starting from the full 0..1
    /// interval with both end values evaluated once.
    /// </summary>
    public float SolveFor(float target)
    {
        float result = SolveFor(target, 0f, Evaluate(0f), 1f, Evaluate(1f));
        return result;
    }

    private float SolveFor(float target, float low, float lowValue, float high, float highValue)
    {
        // Targets at or below the low value clamp to low, and at or above the high value clamp to
        // high, so results never leave 0..1.
        if (target <= lowValue)
        {
            return low;
        }

        if (target >= highValue)
        {
            return high;
        }

        // Stops at a width of 0.00001 or less; from width 1 this takes 17 halvings, since 2^-16 is
        // about 1.5e-5 and 2^-17 about 7.6e-6. The nearer end wins, and a tie returns high.
        if (high - low <= 0.00001f)
        {
            float lowDistance = Math.Abs(target - lowValue);
            float highDistance = Math.Abs(highValue - target);
            if (lowDistance < highDistance)
            {
                return low;
            }

            return high;
        }

        float middle = (low + high) / (float)2.0;
        float middleValue = Evaluate(middle);
        // Example with Evaluate(t) = t and target 0.3: the middle 0.5 gives 0.5, and 0.3 <= 0.5,
        // so the search continues on 0..0.5. Each step evaluates one new point and reuses the
        // known end values.
        if (target <= middleValue)
        {
            return SolveFor(target, low, lowValue, middle, middleValue);
        }

        return SolveFor(target, middle, middleValue, high, highValue);
    }

    public float[] GetSamples()
    {
        // Returns the stored array itself, so changes by the caller affect this instance.
        return samples;
    }

    public void SetSamples(float[] value)
    {
        samples = value;
    }
}

internal sealed class ActionTargetSet : IValidatable3, IGlyphTables
{
    private BorderStyle5 nameEntry;
    private BorderStyle5 valueEntry;
    private BorderStyle5 lengthEntry;
    private BorderStyle5 extraEntry;
    private bool isValid;

    internal BorderStyle5 GetNameEntry()
    {
        return nameEntry;
    }

    internal void SetNameEntry(BorderStyle5 value)
    {
        nameEntry = value;
    }

    internal BorderStyle5 GetValueEntry()
    {
        return valueEntry;
    }

    internal void SetValueEntry(BorderStyle5 value)
    {
        valueEntry = value;
    }

    internal BorderStyle5 GetLengthEntry()
    {
        return lengthEntry;
    }

    internal void SetLengthEntry(BorderStyle5 value)
    {
        lengthEntry = value;
    }

    internal BorderStyle5 GetExtraEntry()
    {
        return extraEntry;
    }

    internal void SetExtraEntry(BorderStyle5 value)
    {
        extraEntry = value;
    }

    public bool Validate()
    {
        return isValid;
    }

    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[0];
    }

    /// <summary>
    /// Always returns four entries in fixed order (name, value, length, extra); unset fields are
    /// passed on as null.
    /// </summary>
    public ConfigNode2[] GetTablesB()
    {
        List<ConfigNode2> entries = new List<ConfigNode2>();
        entries.Add(new ConfigNode2(StringDecoder2.GetString(1580697898), (IGlyphTables)nameEntry));
        entries.Add(new ConfigNode2(StringDecoder2.GetString(1580725851), (IGlyphTables)valueEntry));
        entries.Add(new ConfigNode2(StringDecoder2.GetString(1580719880), (IGlyphTables)lengthEntry));
        entries.Add(new ConfigNode2(StringDecoder2.GetString(1580719903), (IGlyphTables)extraEntry));
        ConfigNode2[] result = entries.ToArray();
        return result;
    }
}

internal sealed class ReferencePair2 : IGlyphTables
{
    private NumericValue startRef;
    private NumericValue endRef;

    internal NumericValue GetStartRef()
    {
        return startRef;
    }

    internal void SetStartRef(NumericValue value)
    {
        startRef = value;
    }

    internal NumericValue GetEndRef()
    {
        return endRef;
    }

    internal void SetEndRef(NumericValue value)
    {
        endRef = value;
    }

    /// <summary>
    /// Two entries, start then end, each with an empty first argument and the same decoded last
    /// argument. Both references must be set, since FormatValue is called on each.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        List<PropertyEntry2> entries = new List<PropertyEntry2>();
        entries.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580719855), startRef.FormatValue(), StringDecoder2.GetString(1580275290)));
        entries.Add(new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580719866), endRef.FormatValue(), StringDecoder2.GetString(1580275290)));
        PropertyEntry2[] result = entries.ToArray();
        return result;
    }

    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}
