using Aspose.Cells.Drawing;
using GalnoRas.Watermark.Search;
using Font = GalnoRas.Watermark.Watermarks.Font;
using Color = GalnoRas.Watermark.Watermarks.Color;

namespace GalnoRas.Watermark.Contents.Spreadsheet
{
   /// <summary>
   /// Represents an Text Effect formatted text fragment
   /// </summary>
   public class SpreadsheetTextEffectFormattedTextFragment : FormattedTextFragment
   {
      private readonly Shape shape;
      private readonly Watermarks.Font font;
      private readonly Watermarks.Color foreColor;

      /// <summary>
      /// Text is read live from the text effect, but font and color are captured once here.
      /// </summary>
      internal SpreadsheetTextEffectFormattedTextFragment(Shape shape)
      {
         this.shape = shape;
         // Underline and strikeout are always reported as off for text effects.
         font = FontFactory.Create(shape.TextEffect.FontName, (float) shape.TextEffect.FontSize, shape.TextEffect.FontBold, shape.TextEffect.FontItalic, false, false);
         // The foreground color comes from the shape's solid fill; any other fill gives Empty.
         if (shape.Fill.FillType == FillType.Solid)
         {
            if (shape.Fill.SolidFill != null)
            {
               foreColor = ColorConverter.Convert(shape.Fill.SolidFill.Color);
               return;
            }
         }
         foreColor = Color.Empty;
      }

      /// <summary>
      /// Gets the Text of the TextEffect
      /// </summary>
      /// <value>
      /// The Text of the TextEffect
      /// </value>
      public override string Text
      {
         get { return shape.TextEffect.Text; }
      }

      /// <summary>
      /// Gets the font settings
      /// </summary>
      /// <value>
      /// The font settings
      /// </value>
      public override Font Font
      {
         get { return font; }
      }

      /// <summary>
      /// Gets the foreground color
      /// </summary>
      /// <value>
      /// The foreground color
      /// </value>
      public override Color ForegroundColor
      {
         get { return foreColor; }
      }

      /// <summary>
      /// Gets the background color
      /// </summary>
      /// <value>
      /// The background color
      /// </value>
      public override Color BackgroundColor
      {
         // Text effect fragments never report a background color.
         get { return Color.Empty; }
      }
   }
}
