/*
 * Draws and writes a list-box form field. WriteAnnotationValues fills the field dictionary with
 * fixed entries, loads Options from that dictionary and regenerates the appearance.
 * GenerateAppearance replaces the contents of one appearance XForm with the operator list from
 * CreateAppearanceOperators. That list paints the inherited background, then a highlight bar for
 * each selected index, then one text line per option from top to bottom, each line hLine units
 * below the previous one. The Selected and SelectedItems setters redraw after delegating to the
 * base class, so the highlight follows the selection.
 */
using System;
using System.Collections.Generic;
using DraneZo.Operators;

namespace DraneZo.Forms
{
    public sealed class ListBoxField : ChoiceField
    {
        public ListBoxField()
        {
        }

        internal ListBoxField(FieldDictionary container, Document doc) : base(container, doc)
        {

        }

        public ListBoxField(Page page, Rectangle rect) : base(page, rect)
        {

        }

        public ListBoxField(Document doc, Rectangle rect) : base(doc, rect)
        {
        }

        /// <summary>
        /// Gets or sets index of top annotation in widget annotation array; 
        /// that is, the index of the element in the Opt array that shall be at the top of the ListBox.
        /// </summary>
        public int TopIndex
        {
            get
            {
                // Reads the entry under the key from Literals.Get(2022986018) as an integer,
                // giving 0 when the entry is missing.
                return DictionaryHelper.GetInt(GetDictionary(), Literals.Get(2022986018), 0);
            }
            set
            {
                // Stored as a NumberValue under the same key the getter reads.
                GetDictionary().Add(Literals.Get(2022986018), new NumberValue((double)value));
            }
        }

        /// <summary>
        /// Sets the index of the selected item.
        /// </summary>
        public override int Selected
        {
            set
            {
                // The redraw comes after the base class records the new index, so the highlight
                // bar drawn by CreateAppearanceOperators reflects it.
                base.Selected = value;
                RefreshAppearance();
            }
        }

        /// <summary>
        /// Gets or sets the selected items.
        /// </summary>
        /// <value>The selected items.</value>
        public override int[] SelectedItems
        {
            set
            {
                // Same order as Selected: store the items first, then regenerate so every selected
                // row gets its highlight bar.
                base.SelectedItems = value;
                RefreshAppearance();
            }
        }

        /// <summary>
        /// Writes fixed entries into the field dictionary: a name value, the number 4, an empty
        /// array, a nested dictionary holding a name value and 0, and a dictionary whose array
        /// holds the single number 1. Options.Init then reads the options from that same
        /// dictionary, and RefreshAppearance runs last so the drawn list matches what was just
        /// written.
        /// </summary>
        internal override void WriteAnnotationValues(PdfContext builder)
        {
            base.WriteAnnotationValues(builder);
            GetDictionary().Set(Literals.Get(2023286154), new NameValue(Literals.Get(2023264256)));
            GetDictionary().Set(Literals.Get(2023749317), new NumberValue(4.0));
            GetDictionary().Set(Literals.Get(2022983818), new PdfArray(builder));
            PdfDictionary dictionary = new PdfDictionary(builder);
            dictionary.Add(Literals.Get(2023749570), new NameValue(Literals.Get(2023749570)));
            dictionary.Add(Literals.Get(2023748703), new NumberValue(0.0));
            GetDictionary().Set(Literals.Get(2023265135), dictionary);
            PdfDictionary dictionary2 = new PdfDictionary(builder);
            PdfArray array = new PdfArray(builder);
            dictionary2.Add(Literals.Get(2023267040), array);
            array.Add(new NumberValue(1.0));
            GetDictionary().Set(Literals.Get(2023267071), dictionary2);
            Options.Init(GetDictionary());
            RefreshAppearance();
        }

        internal override void GenerateAppearance(DraneZo.Annotations.Annotation defAnnot)
        {
            base.GenerateAppearance(defAnnot);
            // Only the appearance stored under the key from Literals.Get(2023749446) is rebuilt,
            // and its old contents are cleared first so the new operators do not stack on an
            // earlier drawing.
            XForm xf = defAnnot.Appearance[Literals.Get(2023749446)];
            xf.Contents.Clear();
            // The finally block pairs every BeginWrappedContent with EndWrappedContent even when
            // building the operators throws.
            Document.BeginWrappedContent();
            try
            {
                xf.Contents.Add(CreateAppearanceOperators(new DraneZo.Annotations.Annotation.AppearanceMode(Literals.Get(2023749446)), defAnnot));
            }
            finally
            {
                Document.EndWrappedContent();
            }
        }

        internal override bool ShouldIncludeInOutput()
        {
            // List boxes are always included in output.
            return true;
        }

        /// <summary>
        /// Coordinates are relative to the rotated annotation rectangle, with the origin at its
        /// lower left. The defaults are font size 12 and line height 14. With a DefaultAppearance
        /// the line height becomes font size + 2, so size 10 gives 12, and its font name and size
        /// replace the defaults only when the name is non-empty and the size is positive.
        /// GSave/GRestore and BMC/EMC bracket the whole result.
        /// </summary>
        internal override List<Operator> CreateAppearanceOperators(DraneZo.Annotations.Annotation.AppearanceMode isWrapped, DraneZo.Annotations.Annotation defAnnot)
        {
            List<Operator> result = CreateBackgroundAppearance(isWrapped, defAnnot);
            string fontName;
            Rectangle arrbox = defAnnot.RotatedRect;
            double hLine = 14; //lineHeight
            double fontSize = 12;
            fontName = Literals.Get(2023529407);
            if (DefaultAppearance != null)
            {
                if (DefaultAppearance.FontSize > 0)
                    fontSize = DefaultAppearance.FontSize;
                if (DefaultAppearance.FontName != string.Empty && DefaultAppearance.FontName != null)
                    fontName = DefaultAppearance.FontName;
                hLine = fontSize + 2;
            }
            result.Add(new GSave());
            result.Add(new BMC(Literals.Get(2023264287)));
            result.Add(new SelectFont(fontName, fontSize));
            result.Add(new SetRGBColor(System.Drawing.Color.Black));
            //highlight selected items
            DraneZo.Text.Font fontRef;
            // bv is the border width, or 0 without a border; only the Left and Right alignment
            // cases use it.
            double bv;
            if (Border != null)
            {
                bv = Border.Width;
            }
            else
            {
                bv = 0.0;
            }
            double cy;
            if (SelectedItems != null)
            {
                for (int j = 0; j < SelectedItems.Length; j++)
                {
                    int idx = SelectedItems[j];

                    // An index of -1 marks no selection and draws no bar.
                    if (idx != -1)
                    {
                        // Bar bottom for a selected index: with height 100, hLine 14 and idx 1
                        // this is 100 - 14 - 2 = 84, so the bar spans 84 to 98, while the first
                        // text baseline sits at 86.
                        double yOffset = arrbox.Height - hLine * idx - 2;

                        // Set background rgb(153, 192, 204) for the selected content
                        result.Add(new SetRGBColor(0.6, 0.75, 0.8));
                        result.Add(new Re(0, yOffset, arrbox.Width, hLine));
                        result.Add(new Fill());
                    }
                }
            }

            // The first baseline is one line height below the top, and each option lowers it by
            // hLine, so options beyond the box height are placed below y = 0.
            cy = arrbox.Height - hLine;

            result.Add(new SetRGBColor(System.Drawing.Color.Black));

            foreach (Option e in Options)
            {
                // Each option gets its own BT/ET text object, so MoveTextPosition starts from the
                // text-space origin and (xOffset, cy) is an absolute position within the box.
                result.Add(new BT());
                System.Drawing.Color txtColor = System.Drawing.Color.Black;
                if (Color != null)
                {
                    txtColor = Color.ToRgb();
                }
                fontRef = null;
                // Font lookup order: the resources of the state under the key from
                // Literals.Get(2023749446) first, then the form's default resources, which
                // InitDefaultResources prepares before they are searched.
                if (States[Literals.Get(2023749446)] != null && States[Literals.Get(2023749446)].Resources.Fonts != null &&
                    States[Literals.Get(2023749446)].Resources.Fonts.Contains(fontName))
                {
                    fontRef = States[Literals.Get(2023749446)].Resources.Fonts[fontName];
                }
                else
                {
                    OwnerDocument.Form.InitDefaultResources();
                    if (OwnerDocument.Form.DefaultResources.Fonts.Contains(fontName))
                    {
                        fontRef = OwnerDocument.Form.DefaultResources.Fonts[fontName];
                    }
                }
                // When no font is found, later options also use the fallback name, and width is
                // measured with the default font resource of that name when one is available.
                if (fontRef == null)
                {
                    fontName = Literals.Get(2023529407);
                    if (OwnerDocument.Form.DefaultResources.Fonts.Contains(fontName))
                    {
                        fontRef = OwnerDocument.Form.DefaultResources.Fonts[fontName];
                    }
                }
                // fontRef may still be null here; GetStringWidth then yields 0, which places
                // Center text at half the box width and Right text at the width minus the border.
                double textWidth = GetStringWidth(e.Name, fontRef, fontSize);
                double xOffset = 0;
                // Worked with width 100, border 1 and text width 40: Left gives 1*2+1 = 3, Center
                // gives (100-40)/2 = 30, and Right gives 100-1-40 = 59. Any other alignment value
                // throws ArgumentException.
                switch (HorizontalAlignment)
                {
                    case DraneZo.HorizontalAlignment.Left:
                        xOffset = bv * 2 + 1;
                        break;

                    case DraneZo.HorizontalAlignment.Center:
                        xOffset = (arrbox.Width - textWidth) / 2;
                        break;

                    case DraneZo.HorizontalAlignment.Right:
                        xOffset = arrbox.Width - bv - textWidth;
                        break;

                    default:
                        throw new ArgumentException(Literals.Get(2022986027));
                }

                result.Add(new SetRGBColor(txtColor));

                // The font is selected again inside each text object because fontName may have
                // switched to the fallback during this iteration.
                result.Add(new SelectFont(fontName, fontSize));
                // move to (xOFFSET, cy), text showing starts from the left-bottom corner
                result.Add(new MoveTextPosition(xOffset, cy));
                result.Add(new ShowText(e.Name));
                cy = cy - hLine;

                result.Add(new ET());
            }

            // Closes the marked-content and graphics-state groups opened at the start, in reverse
            // order.
            result.Add(new EMC()); //'EMC' operator
            result.Add(new GRestore());
            return result;
        }

        /// <summary>
        /// Returns the width of text at fontSize from the font's metrics. Any exception, including
        /// the one raised for a null font, is swallowed and reported as width 0.
        /// </summary>
        private double GetStringWidth(string text, DraneZo.Text.Font font, double fontSize)
        {
            double textWidth = 0;
            try
            {
                textWidth = font.GetMetrics().GetStringWidth(text, fontSize);
            }
            catch
            {
            }
            return textWidth;
        }
    }
}
