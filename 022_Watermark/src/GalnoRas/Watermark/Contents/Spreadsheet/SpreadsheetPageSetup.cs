using Aspose.Cells;

namespace GalnoRas.Watermark.Contents.Spreadsheet
{
   /// <summary>
   /// Provides information about the page setup of a worksheet
   /// </summary>
   public class SpreadsheetPageSetup
   {
      private readonly Size2D pageSizePoints;
      private PageSetup pageSetup;

      /// <summary>
      /// The page size is fixed here; later paper or orientation changes to the PageSetup do not
      /// affect Width or Height, while the margins are read live.
      /// </summary>
      internal SpreadsheetPageSetup(PageSetup pageSetup)
      {
         SetPageSetup(pageSetup);
         if (pageSetup.PaperSize != PaperSizeType.Custom)
         {
            pageSizePoints = PaperSizeConverter.FromTypeInPoints(pageSetup.PaperSize);
            // Landscape swaps the dimensions of a standard paper size, e.g. 612 x 792 points
            // becomes 792 x 612.
            if (pageSetup.Orientation == PageOrientationType.Landscape)
            {
               pageSizePoints = new Size2D(pageSizePoints.GetHeightInPoints(), pageSizePoints.GetWidthInPoints());
            }
         }
         else
         {
            // A custom size takes PaperWidth and PaperHeight from inches to points, with no
            // orientation swap.
            pageSizePoints = new Size2D(UnitConverter.InchesToPoints(pageSetup.PaperWidth), UnitConverter.InchesToPoints(pageSetup.PaperHeight));
         }
      }

      /// <summary>
      /// Gets the Width of the page in points
      /// </summary>
      /// <value>
      /// The width of the page in points
      /// </value>
      public double Width
      {
         get { return pageSizePoints.GetWidthInPoints(); }
      }

      /// <summary>
      /// Gets the Height of the page in points
      /// </summary>
      /// <value>
      /// The height of the page in points
      /// </value>
      public double Height
      {
         get { return pageSizePoints.GetHeightInPoints(); }
      }

      /// <summary>
      /// Gets the margin on the left side of the page in points
      /// </summary>
      /// <value>
      /// The margin on the left side of the page in points
      /// </value>
      public double LeftMargin
      {
         // Margins are kept in inches and reported in points, e.g. 0.75 inch gives 54 points.
         get { return UnitConverter.InchesToPoints(GetPageSetup().LeftMarginInch); }
      }

      /// <summary>
      /// Gets the margin on the right side of the page in points
      /// </summary>
      /// <value>
      /// The margin on the right side of the page in points
      /// </value>
      public double RightMargin
      {
         get { return UnitConverter.InchesToPoints(GetPageSetup().RightMarginInch); }
      }

      /// <summary>
      /// Gets the margin on the top side of the page in points
      /// </summary>
      /// <value>
      /// The margin on the top side of the page in points
      /// </value>
      public double TopMargin
      {
         get { return UnitConverter.InchesToPoints(GetPageSetup().TopMarginInch); }
      }

      /// <summary>
      /// Gets the margin on the bottom side of the page in points
      /// </summary>
      /// <value>
      /// The margin on the bottom side of the page in points
      /// </value>
      public double BottomMargin
      {
         get { return UnitConverter.InchesToPoints(GetPageSetup().BottomMarginInch); }
      }

      internal PageSetup GetPageSetup()
      {
         return pageSetup;
      }

      private void SetPageSetup(PageSetup value)
      {
         pageSetup = value;
      }
   }
}
