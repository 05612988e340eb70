/*
 * Exposes the text of a spreadsheet shape's text effect as a collection built around one fragment
 * bound to that shape. Reading, setting, inserting and removing all act on the single
 * TextEffect.Text string. Inserting and clearing also reapply the preset effect, font and solid
 * fill color to the shape.
 */
using System;

using Aspose.Cells.Drawing;

using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Watermarks;

namespace GalnoRas.Watermark.Contents.Spreadsheet
{
    public class SpreadsheetTextEffectFormattedTextFragmentCollection : FormattedTextFragmentCollection
    {
        private readonly Shape shape;

        internal SpreadsheetTextEffectFormattedTextFragmentCollection(Shape shape) : base(FormattedTextFragmentCollectionType.SingleFragment)
        {
            this.shape = shape;
            // The collection starts with one fragment wrapping the same shape, so the shape's
            // existing text is visible without an insert.
            GetItems().Add(new SpreadsheetTextEffectFormattedTextFragment(shape));
        }

        internal override String ValueInternal() => shape.TextEffect.Text;

        internal override void OnItemRemoving(FormattedTextFragment firstFragment)
        {
            // Removing the fragment empties the text and restores the default font and foreground
            // color, so the shape is left blank rather than keeping the removed fragment's
            // styling.
            shape.TextEffect.Text = String.Empty;
            TryToSetUpProperties(CreateDefaultFont(), CreateDefaultForegroundColor());
        }

        internal override FormattedTextFragment InsertInternal(int index, String value, Font font, Color foreColor, Color backColor)
        {
            // The whole text effect is replaced by value, since the shape holds one string; the
            // returned fragment wraps the same shape.
            shape.TextEffect.Text = value;
            TryToSetUpProperties(font, foreColor);
            return new SpreadsheetTextEffectFormattedTextFragment(shape);
        }

        internal override void SetValueInternal(String value)
        {
            shape.TextEffect.Text = value;
            // Puts the single fragment back when a removal has emptied the list, so the new text
            // is reachable as an item again.
            if (GetItems().Count == 0)
            {
                GetItems().Add(new SpreadsheetTextEffectFormattedTextFragment(shape));
            }
        }

        private void TryToSetUpProperties(Font font, Color foreColor)
        {
            // The preset is applied first, then its font and fill are overwritten with the given
            // values.
            shape.TextEffect.SetTextEffect(MsoPresetTextEffect.Effect1);
            shape.TextEffect.FontName = font.FamilyName;
            shape.TextEffect.FontSize = AngleConverter.RoundToInt(font.Size);
            shape.TextEffect.FontBold = font.Bold;
            shape.TextEffect.FontItalic = font.Italic;
            shape.Fill.FillType = FillType.Solid;
            shape.Fill.SolidFill.Color = foreColor.ToDrawingColor();
        }
    }
}
