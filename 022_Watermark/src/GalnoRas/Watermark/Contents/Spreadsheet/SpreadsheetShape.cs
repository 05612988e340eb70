using System;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using GalnoRas.Watermark.Common;
using GalnoRas.Watermark.Contents.Image;
using GalnoRas.Watermark.Search;

namespace GalnoRas.Watermark.Contents.Spreadsheet
{
   /// <summary>
   /// Represents a shape that is a part of a spreadsheet document
   /// </summary>
   public partial class SpreadsheetShape : ShapeSearchAdapter, IRotatableTwoDObject, ITwoDObject, IHyperlinkHolder
   {
      private FormattedTextFragmentCollection formattedTextFragments;
      private SpreadsheetWatermarkableImage image;
      private SpreadsheetWorksheet worksheet;
      private SpreadsheetImageFillFormat imageFillFormat;
      private Shape shape;

      /// <summary>
      /// Gets the parent worksheet for the shape
      /// </summary>
      /// <value>
      /// The parent worksheet for the shape
      /// </value>
      public SpreadsheetWorksheet Worksheet
      {
         get { return worksheet; }
         private set { worksheet = value; }
      }

      /// <summary>
      /// Gets the auto shape type of the shape
      /// </summary>
      /// <value>
      /// The auto shape type of the shape
      /// </value>
      public SpreadsheetAutoShapeType AutoShapeType
      {
         get { return (SpreadsheetAutoShapeType) GetShape().AutoShapeType; }
      }

      /// <summary>
      /// Gets a MSO drawing type for a shape.
      /// </summary>
      /// <value>MSO drawing type for a shape.</value>
      public SpreadsheetMsoDrawingType MsoDrawingType
      {
         get { return (SpreadsheetMsoDrawingType) GetShape().MsoDrawingType; }
      }

      /// <summary>
      /// Gets the text of a shape or sets the text lines of a shape
      /// </summary>
      /// <value>
      /// The text of a shape
      /// </value>
      public string Text
      {
         get { return FormattedTextFragments.Text; }
         set { FormattedTextFragments.Text = value; }
      }

      /// <summary>
      /// A formatted text fragments collection of the shape
      /// </summary>
      /// <value>
      /// A formatted text fragments collection of the shape
      /// </value>
      public FormattedTextFragmentCollection FormattedTextFragments
      {
         get
         {
            // The collection type is chosen once, on first access, so later text changes do not
            // switch it.
            if (formattedTextFragments == null)
            {
               if (GetShape() is Picture)
               {
                  // Pictures carry no text, so they get a collection that exposes no formatted
                  // text.
                  formattedTextFragments = new FormattedTextFragmentCollection(FormattedTextFragmentCollectionType.NoFormattedText);
               }
               else if (IsWordArt && String.IsNullOrEmpty(GetShape().Text))
               {
                  // WordArt with empty shape text takes its text from the text effect instead of
                  // the text body.
                  formattedTextFragments = new SpreadsheetTextEffectFormattedTextFragmentCollection(GetShape());
               }
               else
               {
                  formattedTextFragments = new SpreadsheetShapeFormattedTextFragmentCollection(GetShape());
               }     
            }
            return formattedTextFragments;
         }
      }

      /// <summary>
      /// Gets the Image that represents the picture.
      /// </summary>
      /// <value>
      /// The Image that represents the picture
      /// </value>
      public SpreadsheetWatermarkableImage Image
      {
         get
         {
            Picture picture = GetShape() as Picture;
            // The wrapper is built only for a picture that holds data; other shapes return
            // whatever image is cached.
            if (picture != null && picture.Data != null)
            {
               if (image == null)
               {
                  image = new SpreadsheetWatermarkableImage(picture, Worksheet.GetContent3());
               }
            }
            return image;
         }
         set
         {
            // The registry state is checked before the picture is touched.
            ContentWatermarkRegistry.CheckState();
            Picture picture = GetShape() as Picture;
            // Only pictures can take an image; other shapes are rejected.
            if (picture == null)
            {
               ArgumentChecker.ThrowInvalidOperation();
               return;
            }
            if (image != null)
            {
               // The old image is detached first so it stops being tied to this picture.
               image.DetachPicture(picture);
            }
            if (value == null)
            {
               // Clearing the data makes the getter return null afterwards.
               picture.Data = null;
            }
            else
            {
               // The new image is bound to this worksheet's content before it is attached to the
               // picture.
               value.BindContent(worksheet.GetContent3());
               value.AttachPicture(picture);
            }
            image = value;
         }
      }

      /// <summary>
      /// Image fill for background
      /// </summary>
      /// <value>
      /// Image fill for background
      /// </value>
      public SpreadsheetImageFillFormat ImageFillFormat
      {
         get { return imageFillFormat; }
         private set { imageFillFormat = value; }
      }

      /// <summary>
      /// Gets the unique, read-only, automatically generated identifier of the shape
      /// </summary>
      /// <value>
      /// The unique, read-only, automatically generated identifier of the shape.
      /// </value>
      public int Id
      {
         get { return GetShape().Id; }
      }

      /// <summary>
      /// Gets or sets alternative text.
      /// </summary>
      /// <value>
      /// Alternative text.
      /// </value>
      public string AlternativeText
      {
         get { return GetShape().AlternativeText; }
         set
         {
            // A null value is stored as an empty string.
            GetShape().AlternativeText = value ?? String.Empty;
         }
      }

      /// <summary>
      /// Gets a value indicating whether this shape is wordart.
      /// </summary>
      /// <value>
      /// <c>True</c> if wordart; otherwise, <c>false</c>.
      /// </value>
      public bool IsWordArt
      {
         get { return GetShape().IsWordArt; }
      }

      /// <summary>
      /// Gets the name of the Shape.
      /// </summary>
      /// <value>
      /// The name of the Shape.
      /// </value>
      public string Name
      {
         get { return GetShape().Name; }
      }

      internal Shape GetShape()
      {
         return shape;
      }

      private void SetShape(Shape value)
      {
         shape = value;
      }

      /// <summary>
      /// Gets or sets the hyperlink.
      /// </summary>
      /// <value>The hyperlink or null if shape doesn't have hyperlink.</value> 
      public string Hyperlink
      {
         get { return HyperlinkAccessor.GetHyperlink(GetShape()); }
         set { HyperlinkAccessor.SetHyperlink(GetShape(), value); }
      }

      /// <summary>
      /// Gets or sets the X coordinate.
      /// </summary>
      /// <value>
      /// The X coordinate.
      /// </value>
      public double X
      {
         get { return UnitConverter.PixelsToPoints(GetShape().X, Dimension.Width); }
         // Callers work in points, but the shape stores whole pixels, so the value is rounded and
         // a read after a write can differ slightly.
         set { GetShape().X = AngleConverter.RoundToInt(UnitConverter.PointsToPixels(AngleConverter.Normalize(value), Dimension.Width)); }
      }

      /// <summary>
      /// Gets or sets the Y coordinate.
      /// </summary>
      /// <value>
      /// The Y coordinate.
      /// </value>
      public double Y
      {
         get { return UnitConverter.PixelsToPoints(GetShape().Y, Dimension.Height); }
         set { GetShape().Y = AngleConverter.RoundToInt(UnitConverter.PointsToPixels(AngleConverter.Normalize(value), Dimension.Height)); }
      }

      /// <summary>
      /// Gets the width.
      /// </summary>
      /// <value>
      /// The width.
      /// </value>
      public double Width
      {
         // Width and height use the shape's point properties directly, with no pixel rounding.
         get { return GetShape().WidthPt; }
         set { GetShape().WidthPt = AngleConverter.Normalize(value); } 
      }

      /// <summary>
      /// Gets the height.
      /// </summary>
      /// <value>
      /// The height.
      /// </value>
      public double Height
      {
         get { return GetShape().HeightPt; }
         set { GetShape().HeightPt = AngleConverter.Normalize(value); } 
      }

      /// <summary>
      /// Gets the rotate angle.
      /// </summary>
      /// <value>
      /// The rotate angle.
      /// </value>
      public double RotateAngle
      {
         get { return GetShape().RotationAngle; }
         set { GetShape().RotationAngle = value; }
      }

      internal override Contents.Image.WatermarkableImage FetchImage()
      {
         // A picture's own image takes precedence over the background fill image.
         return Image ?? ImageFillFormat.BackgroundImage;
      }

      internal override void ApplyImage(byte[] imageData)
      {
         // Null image data means the image is removed.
         SpreadsheetWatermarkableImage img = imageData != null ? new SpreadsheetWatermarkableImage(imageData) : null;
         if (GetShape() is Picture)
         {
            // For pictures the background fill is cleared first, so the image ends up only in the
            // picture data.
            ImageFillFormat.BackgroundImage = null;
            Image = img;
            return;
         }
         // Non-picture shapes keep the image as a texture fill; null removes that texture fill.
         ImageFillFormat.BackgroundImage = img;
      }

      internal override FormattedTextFragmentCollection FetchFormattedTextFragments()
      {
         return FormattedTextFragments;
      }

      internal override string FetchText()
      {
         return Text;
      }

      internal override void ApplyText(string newText)
      {
         Text = newText;
      }
   }
}
