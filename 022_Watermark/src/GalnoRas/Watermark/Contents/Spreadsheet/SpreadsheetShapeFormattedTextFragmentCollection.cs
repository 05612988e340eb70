/*
 * Exposes a shape's text as one fragment per non-empty run (FontSetting) of its text body, each
 * holding the substring that run covers. Text is read straight from the shape, and removing a
 * fragment deletes its run's character span. Insertion maps a fragment index to a character
 * offset, inserts the text, then writes the font and colors onto the run at that index.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using GalnoRas.Watermark.Search;

namespace GalnoRas.Watermark.Contents.Spreadsheet
{
   /// <summary>
   /// Represents a collection of <see cref="SpreadsheetShapeFormattedTextFragment">SpreadsheetFormattedTextFragment</see> objects
   /// </summary>
   public class SpreadsheetShapeFormattedTextFragmentCollection : FormattedTextFragmentCollection
   {
      private readonly Shape shape;

      internal SpreadsheetShapeFormattedTextFragmentCollection(Shape shape) : base(FormattedTextFragmentCollectionType.UnlimitedFragments)
      {
         this.shape = shape; 
         // Zero-length runs are skipped, so fragment indices can differ from TextBody indices;
         // InsertInternal adjusts for this.
         foreach (Aspose.Cells.FontSetting fs in shape.TextBody)
         {
            if (fs.Length <= 0)
            {
               continue;
            }
            System.Drawing.Color? color = null;
            // The background comes from the shape's fill, so every fragment gets the same one; a
            // fill that is not solid gives Color.Empty.
            if (shape.Fill.FillType == FillType.Solid && shape.Fill.SolidFill != null )
            {
               color = shape.Fill.SolidFill.Color;
            }
            // A run with StartIndex 5 and Length 3 on "Hello world" yields " wo".
            SpreadsheetShapeFormattedTextFragment textFragment = new SpreadsheetShapeFormattedTextFragment(shape.Text.Substring(fs.StartIndex, fs.Length), fs, color ?? System.Drawing.Color.Empty);
            GetItems().Add(textFragment);
         }
      }

      internal override string Text
      {
         get { return shape.Text; }
      }

      internal override void OnItemRemoving(FormattedTextFragment item)
      {
         Aspose.Cells.FontSetting fontSetting = ((SpreadsheetShapeFormattedTextFragment) item).GetFontSetting();
         shape.TextBody.DeleteText(fontSetting.StartIndex, fontSetting.Length);
      }

      internal override FormattedTextFragment InsertInternal(int index, string text, GalnoRas.Watermark.Watermarks.Font font, Watermarks.Color foreColor, Watermarks.Color backColor)
      {
         int index1 = index;
         int start = 0;
         int i;
         // Converts the fragment index to a run index and character offset: each empty run bumps
         // index1, and lengths of non-empty runs before the target add to start. Runs of lengths
         // [0,4,3] with index 1: i=0 is empty so index1=2; i=1 adds 4; i=2 is the target; start=4,
         // index1=2.
         for (i = 0; i <= index1 && i < shape.TextBody.Count; i++)
         {                    
            if (shape.TextBody[i].Length <= 0)
            {
               index1++;
            }
            else if (i != index1)
            {
               start += shape.TextBody[i].Length;
            }
         }
         shape.TextBody.InsertText(start, text);
         // An index past the last run falls back to the last run.
         if (index1 >= shape.TextBody.Count)
         {
            index1 = shape.TextBody.Count - 1;
         }
         Aspose.Cells.FontSetting fontSetting = shape.TextBody[index1];
         fontSetting.Font.Name = font.FamilyName;
         fontSetting.Font.Size = AngleConverter.RoundToInt(font.Size);
         fontSetting.Font.IsBold = font.Bold;
         fontSetting.Font.IsItalic = font.Italic;
         fontSetting.Font.Underline = font.Underline ? FontUnderlineType.Single : FontUnderlineType.None;
         fontSetting.Font.IsStrikeout = font.Strikeout;
         if (font.Strikeout)
         {
            fontSetting.Font.StrikeType = TextStrikeType.Single;
         }
         // An empty foreground leaves the run's font color unchanged.
         if (!foreColor.Equals(Watermarks.Color.Empty))
         {
            fontSetting.Font.ArgbColor = foreColor.ToArgb();
         }
         if (!backColor.Equals(Watermarks.Color.Empty))
         {
            // The background sets the whole shape's fill, so it changes the background of every
            // fragment; an empty one clears the fill.
            shape.Fill.FillType = FillType.Solid;
            shape.Fill.SolidFill.Color = ColorConverter.Convert(backColor);
         }
         else
         {
            shape.Fill.FillType = FillType.None;
         }
         return new SpreadsheetShapeFormattedTextFragment(text, fontSetting, ColorConverter.Convert(backColor));
      }
   }
}
