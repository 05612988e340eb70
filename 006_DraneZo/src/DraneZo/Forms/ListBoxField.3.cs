/*
 * Builds and maintains a list box form field whose settings live in the dictionary returned by
 * frgq. Initialize fills that dictionary with fixed entries and attaches Options, and both
 * selection setters call __n23f4a32fea61deb1b01f0eb0 after the base class stores the new
 * selection. __n4608dfed6c1ce5e89cb0bb97 empties an annotation's appearance stream and refills it
 * with the output of BuildAppearanceOperators, between paired Document.fsls and Document.fslt
 * calls. BuildAppearanceOperators shades the selected rows, then writes each option name on its
 * own row, placed by row height, alignment and border width, with optionWidth giving the text
 * width.
 */
using System;
using System.Collections.Generic;
using DraneZo.Annotations;
using DraneZo.Operators;
using DraneZo.Text;

namespace DraneZo.Forms
{
    /// <summary>
    /// Class represents ListBox field 
    /// </summary>
    public sealed class ListBoxField : ChoiceField
    {
        /// <summary>
        /// Gets or sets index for FirstVisible option
        /// </summary>
        public int TopIndex
        {
            get
            {
                // Reads back the number stored under the same key the setter writes, passing 0 as
                // the last argument to DataEntryReader.emmd.
                return DataEntryReader.emmd(frgq(), StringTable.xlq(-320596187), 0);
            }
            set
            {
                var dictionary = frgq();
                dictionary.__neb61de4dcd04124125b0d052(StringTable.xlq(-320596187), new PdfNumberValue(value));
            }
        }

        /// <summary>
        /// Sets Selected index
        /// </summary>
        public override int Selected
        {
            set
            {
                // The base setter runs first, so __n23f4a32fea61deb1b01f0eb0 sees the selection
                // just stored.
                base.Selected = value;
                __n23f4a32fea61deb1b01f0eb0();
            }
        }

        /// <summary>
        /// Sets Selected indexes
        /// </summary>
        public override int[] SelectedItems
        {
            set
            {
                base.SelectedItems = value;
                __n23f4a32fea61deb1b01f0eb0();
            }
        }

        internal override void Initialize(FormContext context)
        {
            // Base initialization runs before any entries are added to the frgq dictionary, and
            // the selection-setter call runs last, once Options has been attached.
            base.Initialize(context);
            frgq().__nc1d6208d51180600bbebe22f(StringTable.xlq(-320233618), new NameObject(StringTable.xlq(-320257314)));
            frgq().__nc1d6208d51180600bbebe22f(StringTable.xlq(-319926097), new PdfNumberValue(4));
            frgq().__nc1d6208d51180600bbebe22f(StringTable.xlq(-320594017), new AnnotationAction(context));
            // Nested dictionary holding a name entry and the number 0, stored in the field
            // dictionary under its own key.
            var dictionary = new DictionaryValue(context);
            dictionary.__neb61de4dcd04124125b0d052(StringTable.xlq(-319925846), new NameObject(StringTable.xlq(-319925846)));
            dictionary.__neb61de4dcd04124125b0d052(StringTable.xlq(-319925979), new PdfNumberValue(0));
            frgq().__nc1d6208d51180600bbebe22f(StringTable.xlq(-320257721), dictionary);
            var dictionary2 = new DictionaryValue(context);
            var array = new AnnotationAction(context);
            dictionary2.__neb61de4dcd04124125b0d052(StringTable.xlq(-320251886), array);
            // The number 1 is added to the array after the array has been placed in dictionary2.
            array.__nc1d6208d51180600bbebe22f(new PdfNumberValue(1));
            frgq().__nc1d6208d51180600bbebe22f(StringTable.xlq(-320251893), dictionary2);
            Options.fuch(frgq());
            __n23f4a32fea61deb1b01f0eb0();
        }

        internal override void __n4608dfed6c1ce5e89cb0bb97(DraneZo.Annotations.Annotation annotation)
        {
            base.__n4608dfed6c1ce5e89cb0bb97(annotation);
            // Clearing the stream's contents makes the rebuilt operators replace the old drawing
            // instead of being appended to it.
            var xForm = annotation.Appearance[StringTable.xlq(-319926226)];
            xForm.Contents.Clear();
            Document.fsls();
            try
            {
                xForm.Contents.Add(BuildAppearanceOperators(new Annotation.xge(StringTable.xlq(-319926226)), annotation));
            }
            finally
            {
                // Sits in finally so fslt still pairs with fsls when building the operators
                // throws.
                Document.fslt();
            }
        }

        internal override bool __naf58c4eef36dc7eddd9ea611()
        {
            return true;
        }

        internal override List<Operator> BuildAppearanceOperators(Annotation.xge p_xFormParams, DraneZo.Annotations.Annotation annotation)
        {
            var contents = __n3f534119af151913cad58bdb(p_xFormParams, annotation);
            var rotatedRect = annotation.RotatedRect;
            // Row height defaults to 14 for the default size 12; with DefaultAppearance it is font
            // size plus 2, so size 10 gives rows 12 tall, and a zero or negative size still gives
            // 12 + 2 = 14.
            double num = 14;
            double r_fontSize = 12;
            string r_fontName = StringTable.xlq(-320008726);
            if (DefaultAppearance != null)
            {
                if (DefaultAppearance.FontSize > 0)
                {
                    r_fontSize = DefaultAppearance.FontSize;
                }
                if (DefaultAppearance.FontName != string.Empty && DefaultAppearance.FontName != null)
                {
                    r_fontName = DefaultAppearance.FontName;
                }
                num = r_fontSize + 2;
            }
            contents.AddRange(new Operator[]
            {
                new GSave(),
                new BMC(StringTable.xlq(-320257321)),
                new SelectFont(r_fontName, r_fontSize),
                new SetRGBColor(System.Drawing.Color.Black)
            });
            // Border width is used as padding for left and right alignment; without a Border it is
            // 0.
            double num2 = 0;
            if (Border != null)
            {
                num2 = Border.Width;
            }
            if (SelectedItems != null)
            {
                foreach (int num3 in SelectedItems)
                {
                    // Entries of -1 are skipped. For height 100, row 14 and index 2, y = 100 - 28
                    // - 2 = 70, giving a full-width band from 70 to 84.
                    if (num3 != -1)
                    {
                        var y = rotatedRect.Height - num * num3 - 2;
                        contents.AddRange(new Operator[]
                        {
                            new SetRGBColor(0.6, 0.75, 0.8),
                            new Re(0, y, rotatedRect.Width, num),
                            new Fill()
                        });
                    }
                }
            }
            // First baseline sits one row below the top, for example 100 - 14 = 86, then 72, 58
            // and so on as each option lowers it.
            double num4 = rotatedRect.Height - num;
            contents.Add(new SetRGBColor(System.Drawing.Color.Black));
            foreach (Option option in Options)
            {
                contents.Add(new BT());
                var color = System.Drawing.Color.Black;
                if (Color != null)
                {
                    // Text colour is worked out again for every option and falls back to black
                    // when Color is null.
                    color = Color.ToRgb();
                }
                Font font = null;
                // Font lookup first tries the resources of the annotation state under the fixed
                // key, then the form's default resources after calling DocumentContext.Form.ftze.
                if (States[StringTable.xlq(-319926226)] != null && States[StringTable.xlq(-319926226)].Resources.Fonts != null && States[StringTable.xlq(-319926226)].Resources.Fonts.fwid(r_fontName))
                {
                    font = States[StringTable.xlq(-319926226)].Resources.Fonts[r_fontName];
                }
                else
                {
                    DocumentContext.Form.ftze();
                    if (DocumentContext.Form.DefaultResources.Fonts.fwid(r_fontName))
                    {
                        font = DocumentContext.Form.DefaultResources.Fonts[r_fontName];
                    }
                }
                // With no font resource found the default font name is used, and width is
                // measured with the default font resource when one is available.
                if (font == null)
                {
                    r_fontName = StringTable.xlq(-320008726);
                    if (DocumentContext.Form.DefaultResources.Fonts.fwid(r_fontName))
                    {
                        font = DocumentContext.Form.DefaultResources.Fonts[r_fontName];
                    }
                }
                var width = optionWidth(option.Name, font, r_fontSize);
                double num5 = 0;

                // With width 100, text width 40 and border 1, Left gives 2 * 1 + 1 = 3, Center
                // gives 30 and Right gives 59; any other alignment value throws.
                switch (HorizontalAlignment)
                {
                    case HorizontalAlignment.Left:
                        num5 = (num2 * 2) + 1;
                        break;
                    case HorizontalAlignment.Center:
                        num5 = (rotatedRect.Width - width) / 2;
                        break;
                    case HorizontalAlignment.Right:
                        num5 = rotatedRect.Width - num2 - width;
                        break;
                    default:
                        throw new ArgumentException(StringTable.xlq(-320596180));
                }
                contents.Add(new SetRGBColor(color));
                // The font is selected again inside each text block, using the fallback name when
                // no font resource was found.
                contents.Add(new SelectFont(r_fontName, r_fontSize));
                contents.Add(new MoveTextPosition(num5, num4));
                contents.Add(new ShowText(option.Name));
                num4 -= num;
                contents.Add(new ET());
            }
            contents.Add(new EMC());
            contents.Add(new GRestore());
            return contents;
        }

        /// <summary>
        /// Returns the width measured by the font, or 0 when anything throws, including a null
        /// font. A zero width makes Center start at half the field width and Right start at the
        /// width minus the border.
        /// </summary>
        private double optionWidth(string optName, Font font, double fSize)
        {
            double result = 0;
            try
            {
                var num = font.fwha().__n5a8341c48c40dc1f2837d879(optName, fSize);
                result = num;
            }
            catch
            {
            }
            return result;
        }
    }
}
