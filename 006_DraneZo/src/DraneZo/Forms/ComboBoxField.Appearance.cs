/*
 * Stores and renders a choice field in its combo-box form. Editable and SpellCheck each read and
 * write one flag bit through fryh and fryi, and spell checking is kept as an inverted bit that can
 * only be set on an editable field. BuildAppearance fills the dictionary from frgq() with fixed
 * entries, the flag word, nested dictionaries, alignment and the option list.
 * CreateAppearanceOperators then builds the drawing operators for the shown text. It picks that
 * text from the selection or the value, resolves font, size and color, measures the text and
 * places it inside Rect by alignment.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.Forms
{
    /// <summary>
    /// Represents a combobox field
    /// </summary>
    public partial class ComboBoxField : ChoiceField
    {
        /// <summary>
        /// Indicates whether the combobox will be editable. By default combo-box fields are not editable.
        /// </summary>
        public bool Editable
        {
            get
            {
                // Bit 18 (0x40000) set in the flag word means editable, and the other bits are
                // ignored.
                return (Annotations.WidgetAnnotation.fryh(frgp())& /* (1 << 18) */ 0x40000) != 0;
            }
            set
            {
                this.fryi(/* (1 << 18) */ 0x40000, value);
            }
        }

        /// <summary>
        /// Indicates whether the combobox field has Spell Checking enabled. Default is true and valid only for
        /// combobox fields that are Editable (see the Editable property).
        /// </summary>
        public bool SpellCheck
        {
            get
            {
                // Spell checking is stored inverted: a clear bit 22 reads as enabled, so a flag
                // word of 0 reports true.
                return (Annotations.WidgetAnnotation.fryh(frgp()) & /* (1 << 22) */ 0x400000) == 0;
            }
            set
            {
                // The check runs before any write, so changing spell checking on a non-editable
                // field throws ArgumentException and leaves the flags unchanged.
                if (!this.Editable)
                {
                    throw new ArgumentException(StringTable.xlq(-320597563));
                }
                // The negation is written: true clears bit 22 and false sets it.
                this.fryi(/* (1 << 22) */ 0x400000, !value);
            }
        }

        internal bool IsCombo()
        {
            // This flag decides in BuildAppearance whether an alignment entry is written.
            return this.ftwf;
        }

        internal void SetCombo(bool value)
        {
            this.ftwf = value;
        }

        internal override void BuildAppearance(FormContext PdfPageEditor)
        {
            // The base appearance runs first, and the entries below go into the same dictionary
            // afterwards.
            base.BuildAppearance(PdfPageEditor);
            frgq().__nc1d6208d51180600bbebe22f(StringTable.xlq(-320233618), new NameObject(StringTable.xlq(-320257314)));
            frgq().__nc1d6208d51180600bbebe22f(StringTable.xlq(-319926097), new PdfNumberValue(4.000000d));
            // The stored flag word is the current flags with bit 17 (131072) always added; an
            // editable field holding 0x40000 is written as 0x60000 (393216).
            frgq().__nc1d6208d51180600bbebe22f(StringTable.xlq(-320257220), new PdfNumberValue((double)(Annotations.WidgetAnnotation.fryh(frgp()) | 131072)));

            // An existing entry under this key is kept, and a new action is created only when it
            // is absent.
            if (!frgq().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320594017)))
            {
                frgq().__nc1d6208d51180600bbebe22f(StringTable.xlq(-320594017), new AnnotationAction(PdfPageEditor));
            }

            DictionaryValue dict = new DictionaryValue(PdfPageEditor);
            dict.__neb61de4dcd04124125b0d052(StringTable.xlq(-319925846), new NameObject(StringTable.xlq(-319925846)));
            dict.__neb61de4dcd04124125b0d052(StringTable.xlq(-319925979), new PdfNumberValue(0.000000d));
            frgq().__neb61de4dcd04124125b0d052(StringTable.xlq(-320257721), dict);

            // The nested dictionary mk holds bc, which gets the number 1, and mk is stored on the
            // field dictionary afterwards.
            var mk = new DictionaryValue(PdfPageEditor);
            var bc = new AnnotationAction(PdfPageEditor);

            mk.__neb61de4dcd04124125b0d052(StringTable.xlq(-320251886), bc);
            bc.__nc1d6208d51180600bbebe22f(new PdfNumberValue(1.000000d));
            frgq().__nc1d6208d51180600bbebe22f(StringTable.xlq(-320251893), mk);

            // Only combo-flagged fields get an alignment number: Center writes 1, Right writes 2,
            // and Left writes nothing.
            if (IsCombo())
            {

                switch (HorizontalAlignment)
                {
                     case HorizontalAlignment.Center:
                        frgq().__nc1d6208d51180600bbebe22f(StringTable.xlq(-319925854), new PdfNumberValue(1.000000d));
                        break;
                    case HorizontalAlignment.Right:
                        frgq().__nc1d6208d51180600bbebe22f(StringTable.xlq(-319925854), new PdfNumberValue(2.000000d));
                        break;
                }

            }

            
            // The option list is written after all fixed entries, and __n23f4a32fea61deb1b01f0eb0
            // is called last.
            Options.fuch(frgq());
            __n23f4a32fea61deb1b01f0eb0();
        }

        internal override bool __naf58c4eef36dc7eddd9ea611()
        {
            return true;
        }

        /// <summary>
        /// Characters are appended from the last index down to the first, so "abc" becomes "cba"
        /// and an empty input gives an empty string.
        /// </summary>
        private string ReverseText(string src)
        {
            string text = String.Empty;

            for (int i = src.Length - 1; i >= 0; i--)
            {
                text += src[i];
            }

            return text;
        }

        internal override List<Operator> CreateAppearanceOperators(Annotations.Annotation.xge state, Annotations.Annotation annot)
        {

            // When the field dictionary lacks the nested entry that BuildAppearance writes, it is
            // added here with 1 under the inner key.
            if (!frgq().__n7a209ea4a09b862a89c98d92(StringTable.xlq(-320251893)))
            {

                var bc = new PdfNumberValue(1.000000d);
                var mk = new DictionaryValue((FormContext)this.frgq());
                mk.__neb61de4dcd04124125b0d052(StringTable.xlq(-320251886), bc);

                frgq().__neb61de4dcd04124125b0d052(StringTable.xlq(-320251893), mk);
            }
            var appearance = this.DefaultAppearance;
            var operators = new List<Operator>();
            // GSave here and GRestore at the end bracket every operator, so color and font changes
            // stay inside this appearance.
            operators.Add(new Operators.GSave());
            operators.AddRange(base.CreateAppearanceOperators(state, annot));
            double borderWidth = 0.0;

            if (Border != null)
            {
                borderWidth = Border.Width;
            }

            //draw TextBox text
            operators.Add(new Operators.BT());

            System.Drawing.Color color = System.Drawing.Color.Black;
            // The default size scales with the box: a Rect height of 18 gives 12.
            double fontSize = this.Rect.Height / 1.5;

            //use default font
            string fontName = StringTable.xlq(-320008726);
            double fontHeight = 0.0;
            string tr = string.Empty;

            // An in-range Selected index uses that option's name. Otherwise Value is used, and
            // with neither the text stays empty.
            if (this.Selected > 0 && this.Selected <= this.Options.Count)
            {
                tr = this.Options[this.Selected].Name;
            }
            else if (this.Value != null)
            {
                tr = this.Value;
            }


            // When RtlDetector.diww accepts the text, it is reversed before measuring and drawing.
            if (RtlDetector.diww(tr))
            {
                tr = ReverseText(tr);
            }



            if (appearance != null)
            {
                // A nonzero size from DefaultAppearance replaces the default. Its font name and
                // text color always replace the defaults, and a null or empty name falls back to
                // the default font.
                if (appearance.FontSize != 0d)
                {
                    fontSize = appearance.FontSize;
                }

                fontName = appearance.FontName;
                color = appearance.TextColor;

                if (fontName == string.Empty || fontName == null)
                {
                    fontName = StringTable.xlq(-320008726);
                }
            }





            DraneZo.Text.Font FormFont = null;
            // The lookup tries the annotation state's font resources first, then the form's
            // default resources after ftze() runs. FormFont stays null when neither holds the
            // name.
            if (annot.States[StringTable.xlq(-319926226)] != null && annot.States[StringTable.xlq(-319926226)].Resources.Fonts != null
                && annot.States[StringTable.xlq(-319926226)].Resources.Fonts.fwid(fontName))
            {
                FormFont = annot.States[StringTable.xlq(-319926226)].Resources.Fonts[fontName];
            }
            else
            {
                DocumentContext.Form.ftze();
                if (DocumentContext.Form.DefaultResources.Fonts.fwid(fontName))
                {
                    FormFont = DocumentContext.Form.DefaultResources.Fonts[fontName];
                }
            }



            FontProgram TrueTypeFont = null;
            FontInfo HMTX = null;
            string FontName = null;
            {
                // Three encoders built from the font name go in with the converted text. The font
                // program, metrics and final font name come back through out parameters.
                var encodings = new FontEncoding[]
                {
                    new FontNameEncoder(fontName),
                    new FontResourceEncoder(fontName),
                    new ByteEncoder(),
                };

                var As = annot.States[StringTable.xlq(-319926226)] != null ? CurveFactory.dvye(annot.States[StringTable.xlq(-319926226)].fxnu.__n3528b50e1bc61be996ff9dc5()[StringTable.xlq(-319943944)].__n3528b50e1bc61be996ff9dc5()) : null;
                TextLayoutEngine.akuk(encodings, DataEntryReader.emnb(tr), As, EncodingMode.Unembed, true, Annotations.Annotation.UseFontSubset, out TrueTypeFont, out HMTX, out FontName);
            }


            //horizontal
            double x = 0.0;
       
            double strWidth = 0.0;

            if (Color != null)
            {
                color = Color.ToRgb(); ;
            }

            // Any failure while measuring is swallowed and leaves strWidth at 0, so the text is
            // placed as if it had no width.
            try
            {
                strWidth = HMTX.__n5a8341c48c40dc1f2837d879(tr, fontSize);
            }
            catch{}


            // Left insets by twice the border width. With width 100 and text width 40, Center
            // gives (100 - 40) / 2 = 30, and Right with border 1 gives 100 - 1 - 40 = 59.
            switch (this.HorizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    x = borderWidth * 2;
                    break;
                case HorizontalAlignment.Center:
                    x = (this.Rect.Width - strWidth) / 2;
                    break;
                case HorizontalAlignment.Right:
                    x = this.Rect.Width - borderWidth-strWidth;
                    break;
            }

            //vertical
            double ySelectedText = (Rect.Height - (fontHeight = TextBoxField.fugy(HMTX,fontSize))) / 2 - TextBoxField.fugx(HMTX, fontSize)+0.5;
   
           
          

            // Color, font and position are set inside BT before ShowText, so the text is drawn
            // with them.
            operators.Add(new Operators.SetRGBColor(color));
            operators.Add(new Operators.SelectFont(FontName, fontSize));
            operators.Add(new Operators.MoveTextPosition(x, ySelectedText));
            operators.Add(new Operators.ShowText(-1, new EncodedText(TrueTypeFont)));
            operators.Add(new Operators.ET());
            //end draw TextBox text

            operators.Add(new Operators.GRestore());

            return operators;
        }
    }
}
