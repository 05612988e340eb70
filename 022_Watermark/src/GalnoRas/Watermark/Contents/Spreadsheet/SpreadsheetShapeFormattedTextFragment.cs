using Aspose.Cells;
using GalnoRas.Watermark.Search;
using Color = System.Drawing.Color;

namespace GalnoRas.Watermark.Contents.Spreadsheet
{
   /// <summary>
   /// Represents an formatted text fragment of a shape
   /// </summary>
   public class SpreadsheetShapeFormattedTextFragment : FormattedTextFragment
   {
      private readonly string text;
      private readonly Watermarks.Font font;
      private readonly Watermarks.Color foreColor;
      private readonly Watermarks.Color backColor;
      private FontSetting fontSetting;

      internal SpreadsheetShapeFormattedTextFragment(string text, FontSetting fontSetting, Color backColor)
      {
         this.text = text;
         // The font setting is kept so a removal can locate this run by start index and length.
         SetFontSetting(fontSetting);
         this.backColor = ColorConverter.Convert(backColor);
         // Font, colors and text are captured once, so later edits to the font setting are not
         // reflected here. Any underline or strike type other than None counts as set.
         this.font = FontFactory.Create(fontSetting.Font.Name, (float) fontSetting.Font.DoubleSize, fontSetting.Font.IsBold, fontSetting.Font.IsItalic, fontSetting.Font.Underline != FontUnderlineType.None, fontSetting.Font.StrikeType != TextStrikeType.None);
         // A foreground color is reported only for a solid text fill; other fills give Empty.
         if (fontSetting.TextOptions.Fill.FillType == Aspose.Cells.Drawing.FillType.Solid)
         {
            foreColor = ColorConverter.Convert(fontSetting.Font.Color);
         }
         else
         {
            foreColor = Watermarks.Color.Empty;
         }
      }

      /// <summary>
      /// Gets the text
      /// </summary>
      /// <value>
      /// The text
      /// </value>
      public override string Text
      {
         get { return text; }
      }

      /// <summary>
      /// Gets the font settings
      /// </summary>
      /// <value>
      /// The font settings
      /// </value>
      public override GalnoRas.Watermark.Watermarks.Font Font
      {
         get { return font; }
      }

      /// <summary>
      /// Gets the foreground color
      /// </summary>
      /// <value>
      /// The foreground color
      /// </value>
      public override Watermarks.Color ForegroundColor
      {
         get { return foreColor; }
      }

      /// <summary>
      /// Gets the background color
      /// </summary>
      /// <value>
      /// The background color
      /// </value>
      public override Watermarks.Color BackgroundColor
      {
         get { return backColor; }
      }

      internal FontSetting GetFontSetting()
      {
         return fontSetting;
      }

      private void SetFontSetting(FontSetting value)
      {
         fontSetting = value;
      }
   }
}
