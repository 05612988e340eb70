/*
 * Combo box field that sets up its dictionary, draws its appearance as one line of text, and tags
 * exported data as a combo box. SetupDictionary writes fixed entries, adds the combo bit to the
 * current flags, writes the options, then refreshes appearances. BuildAppearanceOperators takes
 * the text from the selected option or the raw value and gets a font from ResolveFont. It places
 * the text by horizontal alignment and wraps the operators in a graphics save/restore pair. The
 * shapeDrawn flag decides whether SetupDictionary writes an alignment entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DraneZo.Annotations;
using DraneZo.Operators;

namespace DraneZo.Forms
{
    /// <summary>
    ///  Represents combo box form field
    /// </summary>
    public class ComboBoxField : ChoiceField
    {
        /// <summary>
        /// Bit masks tested against the widget flags of the engine object; EditFlag gates Editable
        /// and SpellCheck.
        /// </summary>
        private const int ComboFlag = 0x20000;

        private const int EditFlag = 0x40000;

        private const int DoNotSpellCheckFlag = 0x400000;

        /// <summary>
        /// Read through GetFlag in SetupDictionary, where it decides whether an alignment entry is
        /// written. Set only through the one-argument SetFlag, which differs from the inherited
        /// two-argument flag setter.
        /// </summary>
        private bool shapeDrawn;

        /// <summary>
        ///  Gets or sets whether combo box field value can be edited directly.
        /// </summary>
        public bool Editable
        {
            get { return (WidgetAnnotation.GetFlags(GetEngineObject()) & EditFlag) != 0; }
            set { SetFlag(EditFlag, value); }
        }

        /// <summary>
        ///  Gets or sets whether combo box field supports spell check.
        ///  Only values with <see cref="Editable"/> field set can be spell-checked.
        /// </summary>
        public bool SpellCheck
        {
            // The logic is inverted: the bit being set means spell check is off. The setter throws
            // ArgumentException whenever Editable is false, even when turning spell check off.
            get { return (WidgetAnnotation.GetFlags(GetEngineObject()) & DoNotSpellCheckFlag) == 0; }
            set
            {
                if (!Editable)
                    throw new System.ArgumentException(MessageLookup.DecodeString(1581038626));
                SetFlag(DoNotSpellCheckFlag, !value);
            }
        }

        internal bool GetFlag()
        {
            return shapeDrawn;
        }

        internal void SetFlag(bool value)
        {
            shapeDrawn = value;
        }

        /// <summary>
        /// SetupDictionary adds the combo bit (0x20000) to the field flags already present.
        /// </summary>
        internal override void SetupDictionary(DocumentContext context)
        {
            base.SetupDictionary(context);
            GetDictionary().SetChild(MessageLookup.DecodeString(1581196324), new PathReference(MessageLookup.DecodeString(1581216447)));
            GetDictionary().SetChild(MessageLookup.DecodeString(1580565794), new NumericValue4(4));
            // The combo bit is ORed into the flags currently on the engine object, so existing
            // bits survive. Example: a flags value of MultiSelectFlag 0x200000 becomes 0x220000.
            GetDictionary().SetChild(MessageLookup.DecodeString(1581219054), new NumericValue4(WidgetAnnotation.GetFlags(GetEngineObject()) | ComboFlag));
            // The options array is created only when missing, so options already in the dictionary
            // are kept and written out by Options.WriteTo below.
            if (!GetDictionary().ContainsKey(MessageLookup.DecodeString(1581036086)))
                GetDictionary().SetChild(MessageLookup.DecodeString(1581036086), new JsonArrayNode(context));

            // Builds a resource-style dictionary and a second dictionary whose array holds the
            // single number 1, and attaches both to the field.
            DictionaryNode fontRes = new DictionaryNode(context);
            fontRes.AddChild(MessageLookup.DecodeString(1580566002), new PathReference(MessageLookup.DecodeString(1580566002)));
            fontRes.AddChild(MessageLookup.DecodeString(1580565906), new NumericValue4(0));
            GetDictionary().AddChild(MessageLookup.DecodeString(1581216291), fontRes);
            DictionaryNode dr = new DictionaryNode(context);
            JsonArrayNode entries = new JsonArrayNode(context);
            dr.AddChild(MessageLookup.DecodeString(1581218762), entries);
            entries.Add(new NumericValue4(1));
            GetDictionary().SetChild(MessageLookup.DecodeString(1581218963), dr);
            // Left alignment writes nothing, Center writes 1 and Right writes 2.
            if (GetFlag())
                switch (HorizontalAlignment)
                {
                    case HorizontalAlignment.Left:
                        break;
                    case HorizontalAlignment.Center:
                        GetDictionary().SetChild(MessageLookup.DecodeString(1580566010), new NumericValue4(1));
                        break;
                    case HorizontalAlignment.Right:
                        GetDictionary().SetChild(MessageLookup.DecodeString(1580566010), new NumericValue4(2));
                        break;
                }

            // Options are written after the fixed entries so the appearance update that follows
            // sees the final option list.
            Options.WriteTo(GetDictionary());
            UpdateAppearances();
        }

        /// <summary>
        /// Always true for a combo box, whatever is stored.
        /// </summary>
        internal override bool IsSelected()
        {
            return true;
        }

        /// <summary>
        /// Reverses the string one char at a time, so "abc" becomes "cba". BuildAppearanceOperators
        /// uses it for text that ArabicShaper3 reports as right-to-left.
        /// </summary>
        private string ReverseText(string value)
        {
            var sb = new System.Text.StringBuilder();
            for (var i = value.Length - 1; i >= 0; i--)
            {
                var c = value[i];
                sb.Append(c);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Tries font sources in order: the widget's own font resources, then the form-level
        /// resources, then providers keyed by the default appearance font name, and finally
        /// ResolveFontForSource. Each later step runs only while no font was resolved for non-null
        /// text, or fontName is still null.
        /// </summary>
        private void ResolveFont(Annotation widget, string value, out ITextCursor font, out IFontHost tf, out string fontName)
        {
            fontName = null;

            DefaultAppearance da;
            if (widget.GetDictionary().ContainsKey(MessageLookup.DecodeString(1581218336)))
                da = new DefaultAppearance(widget.GetDictionary()[MessageLookup.DecodeString(1581218336)]);
            else
                da = DefaultAppearance;

            // When no default appearance or font name is available, a fallback name is used.
            string fontnameTemp = MessageLookup.DecodeString(1580498330);
            if (da != null)
            {
                fontnameTemp = da.FontName;
                if (string.IsNullOrEmpty(fontnameTemp))
                    fontnameTemp = MessageLookup.DecodeString(1580498330);
            }

            IChannelState gR = null;
            var states = widget.States;
            var font1 = states[MessageLookup.DecodeString(1580565994)].FormObject.AsDictionary()[MessageLookup.DecodeString(1580206073)]
                .AsDictionary();

            if (font1.ContainsKey(MessageLookup.DecodeString(1580727635)))
                if (font1[MessageLookup.DecodeString(1580727635)].AsDictionary().ContainsKey(fontnameTemp))
                {
                    gR = font1[MessageLookup.DecodeString(1580727635)].AsDictionary()[fontnameTemp].GetWav();
                    fontName = fontnameTemp;
                }

            // A match in the form-level resources takes precedence over the widget's own match. It
            // is copied into the widget's fonts under a free name: the existing entry is reused
            // only if it points at the same object number. Otherwise the decoded separator plus 1,
            // 2, and so on is appended until the name is unused.
            var formDictionary = DocumentSource2.Engine.GetCatalog().GetAcroForm();
            if (formDictionary != null && formDictionary.ContainsKey(MessageLookup.DecodeString(1581196425)))
            {
                var parentResources = formDictionary[MessageLookup.DecodeString(1581196425)].AsDictionary();
                if (parentResources.ContainsKey(MessageLookup.DecodeString(1580727635)))
                {
                    var parentStateFonts = parentResources[MessageLookup.DecodeString(1580727635)].AsDictionary();
                    if (parentStateFonts.ContainsKey(fontnameTemp))
                    {
                        gR = parentStateFonts[fontnameTemp].GetWav();
                        fontName = fontnameTemp;
                        if (gR != null)
                        {
                            if (!font1.ContainsKey(MessageLookup.DecodeString(1580727635)))
                                font1.AddChild(MessageLookup.DecodeString(1580727635), new DictionaryNode((DocumentContext)font1));

                            var fonts = font1[MessageLookup.DecodeString(1580727635)].AsDictionary();
                            string postfix = string.Empty;
                            int i = 0;

                            bool sameFont = fonts.ContainsKey(fontnameTemp) && fonts[fontnameTemp].GetWav() != null
                                && fonts[fontnameTemp].GetWav().ObjectNumber() == gR.ObjectNumber();
                            if (!sameFont)
                                while (fonts.ContainsKey(fontnameTemp + postfix))
                                {
                                    i++;
                                    postfix = MessageLookup.DecodeString(1580711826) + i;
                                }

                            fontnameTemp += postfix;
                            fontName = fontnameTemp;
                            if (!sameFont)
                                fonts.AddChild(fontnameTemp, (IStreamObject)gR);
                        }
                    }
                }
            }

            var appearance = PdfObjectFactory.CreateGraphicsState(states[MessageLookup.DecodeString(1580565994)].FormObject.AsDictionary()[MessageLookup.DecodeString(1580206073)].AsDictionary());
            font = null;
            tf = null;
            // A font object was found in resources, so it is resolved first with defaults applied
            // to the text after control characters are removed.
            if (value != null && gR != null && fontName != null)
            {
                tf = PdfObjectFactory.ResolveFontDescriptor(gR);
                FontResolver8.ResolveWithDefaults(CommonHelpers.RemoveControlChars(value), appearance, out font, ref tf, ref fontName);
            }

            // First fallback: the standard provider, then the cached loader, both looked up by the
            // default appearance font name.
            if ((value != null && font == null) || fontName == null)
                if (da != null && da.FontName != null)
                    FontResolver8.TryProviders(new IFontLookup[]
                        {
                            new StandardFontProvider2(da.FontName),
                            new CachedFontLoader(da.FontName)
                        },
                        CommonHelpers.RemoveControlChars(value), appearance, FontFlags3.NoWrap, true, Annotation.UseFontSubset, out font, out tf, out fontName);

            // Last fallback, reached when the earlier steps left no font for the text or no font
            // name.
            if ((value != null && font == null) || fontName == null)
                FontResolver8.ResolveFontForSource(value, appearance, out font, out tf, out fontName);
        }

        internal override List<Operator> BuildAppearanceOperators(Annotation.AppearanceStateKey state, Annotation widget)
        {
            // The entry is added only if missing, so an existing one is never overwritten here.
            if (!GetDictionary().ContainsKey(MessageLookup.DecodeString(1581218963)))
            {
                var one = new NumericValue4(1);
                var entry = new DictionaryNode((DocumentContext)GetDictionary());
                entry.AddChild(MessageLookup.DecodeString(1581218762), one);
                GetDictionary().AddChild(MessageLookup.DecodeString(1581218963), entry);
            }

            var da = DefaultAppearance;
            var list = new List<Operator>();
            list.Add(new GSave());
            list.AddRange(base.BuildAppearanceOperators(state, widget));
            double borderWidth = 0;
            if (Border != null)
                borderWidth = Border.Width;

            list.Add(new BT());
            System.Drawing.Color c = System.Drawing.Color.Black;
            // The default font size is two thirds of the widget height; for example, a height of
            // 18 gives 12. A non-zero size from the default appearance replaces it.
            double fontSize = widget.Rect.Height / 1.5;
            string text = string.Empty;
            // The text is the selected option's display Name when Selected is in range 1..Count,
            // otherwise the raw Value, for example typed text in an editable box.
            if (Selected >= 1 && Selected <= Options.Count)
                text = Options[Selected].Name;
            else if (Value != null)
                text = Value;

            if (ArabicShaper3.IsRightToLeft(text))
                text = ReverseText(text);

            if (da != null)
            {
                if (!da.FontSize.Equals(0.0))
                    fontSize = da.FontSize;

                c = da.TextColor;
            }

            double x = 0;
            ITextCursor font;
            IFontHost tf;
            string fontName;
            ResolveFont(widget, text, out font, out tf, out fontName);

            var textWidth = tf.MeasureText(text, fontSize);
            // Left alignment starts at twice the border width. Center alignment uses (Rect.Width -
            // textWidth) / 2; for example, a width of 100 and text width 40 give 30. Right
            // alignment ends the text one border width from the right edge.
            switch (HorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    x = borderWidth * 2;
                    break;
                case HorizontalAlignment.Center:
                    x = (widget.Rect.Width - textWidth) / 2;
                    break;
                case HorizontalAlignment.Right:
                    x = widget.Rect.Width - borderWidth - textWidth;
                    break;
            }

            var fontAscent = MeasureHelper.ComputeExtent(tf, fontSize);
            // Vertically centers the font extent in the widget height, then shifts by the font
            // descent, plus half a unit.
            var y = (widget.Rect.Height - fontAscent) / 2 - TextBoxField.ComputeDescent(tf, fontSize) + 0.5;

            list.Add(new SetRGBColor(c));
            list.Add(new SelectFont(fontName, fontSize));
            list.Add(new MoveTextPosition(x, y));
            // The text operator is built from the resolved font cursor's line, end state, state
            // and, when present, the object and generation numbers of its font object.
            list.Add(new ShowText(-1, new TextPainter2(new SignatureKey(
                font.ReadLine(),
                font.IsAtEnd(),
                font.GetState(),
                font.GetPdfValue() == null ? (int?)null : font.GetPdfValue().ObjectNumber(),
                font.GetPdfValue() == null ? (int?)null : font.GetPdfValue().Generation()))));
            list.Add(new ET());
            list.Add(new GRestore());

            return list;
        }

        internal override FieldExportData ExportState(out FieldSerializationResult result, ExportFieldsOptions options)
        {
            var fe = base.ExportState(out result, options);
            // A missing rectangle is reported as an error on the result, but the export data is
            // still returned.
            fe.FieldType = FieldType.ComboBox;
            if (fe.Rectangle == null)
                result.ReportStatus(FieldSerializationStatus.Error, MessageLookup.DecodeString(1581036227));

            return fe;
        }

        internal override FieldSerializationResult ImportState(FieldExportData fieldEditor, ImportFieldsOptions options)
        {
            var result = base.ImportState(fieldEditor, options);
            // The value is imported through the Value setter, so text matching an option also
            // updates the selection positions.
            if (fieldEditor.Value != null)
                Value = fieldEditor.Value;

            if (fieldEditor.DefaultValue != null)
                GetDictionary().AddChild(MessageLookup.DecodeString(1581196543), new EncodedText2((DocumentContext)GetDictionary(), fieldEditor.DefaultValue));

            ApplyCommonProperties(fieldEditor, options, result);
            return result;
        }
    }
}
