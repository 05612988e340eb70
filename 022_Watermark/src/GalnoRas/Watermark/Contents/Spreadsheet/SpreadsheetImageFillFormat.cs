using System;
using Aspose.Cells.Drawing;
using GalnoRas.Watermark.Contents.Image;

namespace GalnoRas.Watermark.Contents.Spreadsheet
{
   /// <summary>
   /// Provides properties and methods for manipulating the fill of object in a spreadsheet document
   /// </summary>
   public class SpreadsheetImageFillFormat : OfficeImageFillFormat<SpreadsheetWatermarkableImage>
   {
      private readonly SpreadsheetContent content;
      private readonly FillFormat fillFormat;
      private SpreadsheetWatermarkableImage image;

      internal SpreadsheetImageFillFormat(FillFormat fillFormat, SpreadsheetContent owner)
      {
         this.fillFormat = fillFormat;
         this.content = owner;  
      }

      /// <summary>
      /// Gets or sets a value indicating whether to tile background image as a texture
      /// </summary>
      /// <value>
      /// <b>True</b> to tile background image as a texture; otherwise, <b>false</b>
      /// </value>
      public override bool TileAsTexture
      {
         // Reports false whenever there is no background image, even if the fill still carries a
         // tile option.
         get { return BackgroundImage != null && fillFormat.TextureFill.TilePicOption != null; }
         set
         {
            ValidateBackgroundImage();
            if (value)
            {
               fillFormat.TextureFill.TilePicOption = new TilePicOption();
            }
            else
            {
               // Turning tiling off does not clear TilePicOption; it installs a fresh Stack
               // picture format instead.
               fillFormat.TextureFill.PicFormatOption = new PicFormatOption();
               fillFormat.TextureFill.PicFormatOption.Type = FillPictureType.Stack;
            }
         }
      }

      /// <summary>
      /// Gets or sets the value indicating the Transparency ratio for the color of the fill (Image fill type only)
      /// </summary>
      /// <value>
      /// The value indicating the Transparency ratio for the color of the fill
      /// </value>
      public override double Transparency
      {
         get
         {
            // With no background image the transparency reads as 0 rather than the texture fill's
            // stored value.
            if (BackgroundImage == null)
            {
               return 0;
            }
            return fillFormat.TextureFill.Transparency;
         }
         set
         {
            ValidateBackgroundImage();
            // Only ratios from 0 to 1 are accepted, e.g. 0.5 for half transparent.
            ArgumentChecker.CheckInRange("Transparency", value, 0d, 1d);
            fillFormat.TextureFill.Transparency = value;
         }
      }

      /// <summary>
      /// Gets or sets the texture image.
      /// </summary>
      /// <value>
      /// The texture image.
      /// </value>
      public override SpreadsheetWatermarkableImage BackgroundImage
      {
         get
         {
            // The wrapper is created lazily, only for a texture fill that actually holds image
            // data, and then cached.
            if (image == null && fillFormat.FillType == FillType.Texture && fillFormat.TextureFill != null && fillFormat.TextureFill.ImageData != null)
            {
               image = new SpreadsheetWatermarkableImage(fillFormat.TextureFill, content);
            }
            return image;
         }
         set
         {
            ContentWatermarkRegistry.CheckState();
            if (image != null)
            {
               // The previous image is detached before anything else changes, so the fill never
               // has two images attached.
               image.DetachTextureFill(fillFormat.TextureFill);
            }
            if (value == null)
            {
               // Clearing resets the fill only when it is a texture; any other fill type is left
               // as it is.
               if (fillFormat.FillType == FillType.Texture)
               {
                  fillFormat.FillType = FillType.None;
               }
            }
            else
            {
               // The fill type is switched to Texture before the image is attached to the texture
               // fill.
               fillFormat.FillType = FillType.Texture;
               value.BindContent(content);
               value.AttachTextureFill(fillFormat.TextureFill);
            }
            image = value;
         }      
      }
   }
}
