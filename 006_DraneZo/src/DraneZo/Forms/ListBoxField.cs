/*
 * Turns a choice field into a list box: it stores a top-index integer in the field dictionary and
 * redraws its normal appearance whenever the selection changes. Populate fills in the field's
 * dictionary entries, writes the options and then refreshes appearances, and UpdateAppearance
 * rebuilds the appearance stream through BuildAppearanceOperators. That builder highlights each
 * selected row, then writes one text line per option from the top of the box downward, resolving
 * the font from the state resources or the form defaults. Export and import carry TopIndex, Value
 * and DefaultValue between the dictionary and FieldExportData.
 */
using DraneZo.Annotations;
using DraneZo.Operators;
using DraneZo.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DraneZo.Forms
{
    /// <summary>
    /// Represents List Box Field
    /// </summary>
    public sealed class ListBoxField : ChoiceField
    {
        /// <summary>
        /// Gets or sets value which return the index of the top-most visible option in the scrollable list for list box fields.
        /// </summary>
        public int TopIndex
        {
            get
            {
                // Reads the stored entry as an int, passing 0 as the fallback value.
                return CommonHelpers.GetIntEntry(GetDictionary(), MessageLookup.GetString(1581028578), 0);
            }

            set
            {
                // The index is stored as a numeric node holding a double.
                GetDictionary().AddChild(MessageLookup.GetString(1581028578), new NumericValue4((double)value));
            }
        }

        /// <summary>
        /// Gets or set value which represents the index of selected option in options list
        ///</summary>
        public override int Selected
        {
            set
            {
                // The base setter runs first so that RefreshAppearances draws the new selection
                // rather than the old one.
                base.Selected = value;
                RefreshAppearances();
            }
        }

        /// <summary>
        /// Indexes of selected options
        /// </summary>
        public override int[] SelectedItems
        {
            set
            {
                // As with Selected, the stored indexes change before the highlight rows are
                // redrawn.
                base.SelectedItems = value;
                RefreshAppearances();
            }
        }

        internal override void Populate(DocumentContext a)
        {
            // Base entries are written first; the entries below then overwrite or add
            // list-box-specific keys.
            base.Populate(a);

            GetDictionary().SetChild(MessageLookup.GetString(1581196324), new PathReference(MessageLookup.GetString(1581216447)));

            GetDictionary().SetChild(MessageLookup.GetString(1580565794), new NumericValue4(4.0));
            // Starts as an empty array node.
            GetDictionary().SetChild(MessageLookup.GetString(1581036086), new JsonArrayNode(a));
            {
                // Builds a nested dictionary with two entries and attaches it under its own key.
                DictionaryNode array = new DictionaryNode(a);
                array.AddChild(MessageLookup.GetString(1580566002), new PathReference(MessageLookup.GetString(1580566002)));
                array.AddChild(MessageLookup.GetString(1580565906), new NumericValue4(0.0));
                GetDictionary().SetChild(MessageLookup.GetString(1581216291), array);
            }
            {
                // Builds a nested dictionary whose only entry is a one-element array holding 1.
                DictionaryNode array = new DictionaryNode(a);
                    JsonArrayNode array1 = new JsonArrayNode(a);
                    array.AddChild(MessageLookup.GetString(1581218762), array1);
                    array1.Add(new NumericValue4(1.0));
                GetDictionary().SetChild(MessageLookup.GetString(1581218963), array);
            }
            
            // Options are written and appearances refreshed last, so the drawn list reflects the
            // dictionary just built.
            Options.SaveToDictionary(GetDictionary());
            RefreshAppearances();
        }

        internal override void UpdateAppearance(DraneZo.Annotations.Annotation a)
        {
            base.UpdateAppearance(a);
            
            // Old contents are cleared first so repeated refreshes replace the stream instead of
            // appending to it.
            a.Appearance[MessageLookup.GetString(1580565994)].Contents.Clear();
            Document.BeginLockResources();
            try
            {
                a.Appearance[MessageLookup.GetString(1580565994)].Contents.Add(BuildAppearanceOperators(new Annotation.Resources(MessageLookup.GetString(1580565994)), a));
            }
            finally
            {
                // Runs even if building the operators throws, so the resource lock begun above is
                // always released.
                Document.EndLockResources();
            }
        }

        internal override bool SupportsAppearance()
        {
            return true;
        }

        /// <summary>
        /// Row height is font size plus 2. Without a DefaultAppearance it is 14 with size 12, and
        /// with one it is FontSize + 2. For example, size 10 gives rows of height 12.
        /// </summary>
        internal override List<Operator> BuildAppearanceOperators(Annotation.Resources a, Annotation b)
        {
            // Base operators come first; everything this method adds is wrapped in a save/restore
            // pair and a marked-content block.
            List<Operator> list = BuildBaseOperators(a, b);
            Rectangle rectangle = b.RotatedRect;
            string fontName;
            double num = 14.0;
            double num2 = 12.0;
            fontName = MessageLookup.GetString(1580498330);
            if (DefaultAppearance != null)
            {
                if (DefaultAppearance.FontSize > 0)
                {
                    num2 = DefaultAppearance.FontSize;
                }

                if (DefaultAppearance.FontName != string.Empty && DefaultAppearance.FontName != null)
                {
                    fontName = DefaultAppearance.FontName;
                }

                num = num2 + 2.0;
            }

            list.Add(new GSave());
            list.Add(new BMC(MessageLookup.GetString(1581216420)));
            list.Add(new SelectFont(fontName, num2));
            list.Add(new SetRGBColor(System.Drawing.Color.Black));
            double num3 = 0, num5, num6, num7;
            if (Border != null)
            {
                num3 = Border.Width;
            }

            if (SelectedItems != null)
            {
                foreach (int value in SelectedItems)
                {
                    // An index of -1 means no selection and draws no highlight.
                    if (value != -1)
                    {
                        // Worked example: box height 100, row height 12, selected index 2 gives a
                        // rectangle from y = 74 to 86 across the full width.
                        double num4 = rectangle.Height - num * value - 2;
                        list.Add(new SetRGBColor(0.6, 0.75, 0.8));
                        list.Add(new Re(0, num4, rectangle.Width, num));
                        list.Add(new Fill());
                    }
                }
            }

            // The first text baseline sits one row below the top, e.g. 100 − 12 = 88, and each
            // option moves it down by one row.
            num5 = rectangle.Height - num;
            list.Add(new SetRGBColor(System.Drawing.Color.Black));

            System.Drawing.Color black;
            DraneZo.Text.Font exists;
            foreach (Option option in Options)
            {
                list.Add(new BT());
                black = System.Drawing.Color.Black;
                if (Color != null)
                {
                    black = Color.ToRgb();
                }
                // Getting font
                exists = null;
                // The font is taken from the normal state's resources if present, otherwise from
                // the form's default resources, which are created on demand.
                if (States[MessageLookup.GetString(1580565994)] != null && States[MessageLookup.GetString(1580565994)].GetResources().Fonts != null &&
                    States[MessageLookup.GetString(1580565994)].GetResources().Fonts.Contains(fontName))
                {
                    exists = (DraneZo.Text.Font)States[MessageLookup.GetString(1580565994)].GetResources().Fonts[fontName];
                }
                else
                {
                    DocumentSource2.Form.EnsureDefaultResources();
                    if(DocumentSource2.Form.DefaultResources.Fonts.Contains(fontName))
                        exists= (DraneZo.Text.Font)DocumentSource2.Form.DefaultResources.Fonts[fontName];
                }
                if (exists == null)
                {
                    // The fallback also changes fontName, so later options look up the fallback
                    // name rather than the original.
                    fontName = MessageLookup.GetString(1580498330);
                    exists = DraneZo.Text.FontRepository.FindFont(MessageLookup.GetString(1580463081));
                }

                // Width is 0 when no font was resolved, which shifts Center and Right alignment.
                num6 = MeasureTextWidth(option.Name, exists, num2);

                num7 = 0;

                // With width 100, text width 40 and border 1: Left gives 3, Center gives 30 and
                // Right gives 59. Any other alignment value throws.
                switch (HorizontalAlignment)
                {
                    case HorizontalAlignment.Left:
                        num7 = num3 * 2 + 1;
                        break;
                    case HorizontalAlignment.Center:
                        num7 = (rectangle.Width - num6) / 2;
                        break;
                    case HorizontalAlignment.Right:
                        num7 = rectangle.Width - num3 - num6;
                        break;
                    default:
                        throw new ArgumentException(MessageLookup.GetString(1581028597));
                }

                list.Add(new SetRGBColor(black));
                list.Add(new SelectFont(fontName, num2));
                // Each option gets its own BT/ET pair, and BT resets the text matrix, so this
                // offset is absolute from the origin rather than relative to the previous line.
                list.Add(new MoveTextPosition(num7, num5));
                list.Add(new ShowText(option.Name));
                {
                    num5 -= num;
                }
                list.Add(new ET());
            }

            list.Add(new EMC());
            list.Add(new GRestore());
            return list;
        }

        /// <summary>
        /// Calculate the text width based on a specified font and text.
        /// </summary>
        /// <param name="text">Text to calculate its width</param>
        /// <param name="measureFont">Font to measure the width.</param>
        /// <param name="fontSize">Font size to adjust the metrics.</param>
        private double MeasureTextWidth(string text, DraneZo.Text.Font measureFont, double fontSize)
        {
            double textWidth = 0;
            if (measureFont != null)
            {
                // The font returned by GetFont is preferred for measuring; otherwise the wrapper
                // measures with a float size.
                if (measureFont.GetFont() != null)
                {
                    textWidth = measureFont.GetFont().MeasureString(text, fontSize);
                }
                else
                {
                    textWidth = measureFont.MeasureString(text, (float)fontSize);
                }
            }
            return textWidth;
        }

        internal override FieldExportData ExportToSerializable(out FieldSerializationResult a, ExportFieldsOptions b)
        {
            FieldExportData json = base.ExportToSerializable(out a, b);
            json.FieldType = FieldType.ListBox;
            // A missing rectangle is reported as an error, but the data is still returned.
            if (json.Rectangle == null)
            {
                a.ReportStatus(FieldSerializationStatus.Error, MessageLookup.GetString(1581036227));
            }

            // TopIndex is exported only when the dictionary actually holds the key, so the 0
            // fallback is never written out.
            if (GetDictionary().ContainsKey(MessageLookup.GetString(1581028578)))
            {
                json.TopIndex = TopIndex;
            }

            return json;
        }

        internal override FieldSerializationResult ImportFromSerializable(FieldExportData a, ImportFieldsOptions b)
        {
            FieldSerializationResult result = base.ImportFromSerializable(a, b);

            if (a.TopIndex != null)
            {
                // Zero and negative values are ignored, leaving any existing entry unchanged.
                if (a.TopIndex > 0)
                {
                    this.TopIndex = a.TopIndex.Value;
                }
            }

            if (a.Value != null)
            {
                // Assigned through the property so any behaviour of the Value setter applies.
                this.Value = a.Value;
            }

            if (a.DefaultValue != null)
            {
                GetDictionary().AddChild(MessageLookup.GetString(1581196543), new EncodedText2((DocumentContext)GetDictionary(), a.DefaultValue));
            }

            // Runs after the list-specific entries are set.
            ApplyImportedData(a, b, result);

            return result;
        }
    }
}
