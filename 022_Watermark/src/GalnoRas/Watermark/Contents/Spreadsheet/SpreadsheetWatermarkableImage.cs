/*
 * Holds one image's bytes and keeps them in step with every place in the workbook that shows that
 * image: pictures, worksheet backgrounds, header/footer sections and texture fills. Each
 * constructor records its first holder and takes the starting bytes from it. Attach methods add
 * more holders and push the current bytes to them, while Detach methods only stop tracking a
 * holder. WriteImageBytes writes new bytes to each tracked holder and then stores them, and both
 * reading and writing refuse to run once no holder is tracked.
 */
using System.Collections.Generic;

using Aspose.Cells.Drawing;

using Cells = Aspose.Cells;

namespace GalnoRas.Watermark.Contents.Spreadsheet
{
    /// <summary>
    /// Represents Spreadsheet images that can be watermarked.
    /// </summary>
    public class SpreadsheetWatermarkableImage : Image.WatermarkableImage
    {
        /// <summary>
        /// These lists are the holders that receive the bytes on each write. A holder appears at
        /// most once in its list, because the Attach methods check Contains first.
        /// </summary>
        private readonly IList<TextureFill> textureFills = new List<TextureFill>();
        private readonly IList<SpreadsheetHeaderFooterSection> sections = new List<SpreadsheetHeaderFooterSection>();
        private readonly IList<Picture> pictures = new List<Picture>();

        private readonly IList<Cells.Worksheet> worksheets = new List<Cells.Worksheet>();

        /// <summary>
        /// Image data.
        /// </summary>
        private byte[] rawImageData;

        internal SpreadsheetWatermarkableImage(Picture picture, Content content) : base(content)
        {
            pictures.Add(picture);
            this.rawImageData = picture.Data;
        }

        internal SpreadsheetWatermarkableImage(Cells.Worksheet worksheet, Content content) : base(content)
        {
            this.worksheets.Add(worksheet);
            rawImageData = worksheet.BackgroundImage;
        }

        internal SpreadsheetWatermarkableImage(SpreadsheetHeaderFooterSection section, Content content) : base(content)
        {
            this.sections.Add(section);
            rawImageData = section.GetBackgroundImage();
        }

        internal SpreadsheetWatermarkableImage(TextureFill textureFill, Content content) : base(content)
        {
            this.textureFills.Add(textureFill);
            this.rawImageData = textureFill.ImageData;
        }

        internal void AttachTextureFill(TextureFill textureFill)
        {
            // An already tracked fill is left untouched, so attaching it twice neither duplicates
            // it nor rewrites its data.
            if (!textureFills.Contains(textureFill))
            {
                textureFills.Add(textureFill);
                textureFill.ImageData = rawImageData;
            }
        }

        internal void DetachTextureFill(TextureFill textureFill)
        {
            // Detaching leaves the fill's ImageData as it is; later writes simply no longer reach
            // it.
            if (textureFills.Contains(textureFill))
            {
                textureFills.Remove(textureFill);
            }
        }

        internal void AttachWorksheet(Cells.Worksheet worksheet)
        {
            if (!worksheets.Contains(worksheet))
            {
                worksheets.Add(worksheet);
                worksheet.BackgroundImage = rawImageData;
            }
        }

        internal void DetachWorksheet(Cells.Worksheet worksheet)
        {
            if (worksheets.Contains(worksheet))
            {
                worksheets.Remove(worksheet);
            }
        }

        internal void AttachPicture(Picture picture)
        {
            if (!pictures.Contains(picture))
            {
                pictures.Add(picture);
                AttachPicture(picture, this.rawImageData);
            }
        }

        internal void DetachPicture(Picture picture)
        {
            if (pictures.Contains(picture))
            {
                pictures.Remove(picture);
            }
        }

        internal void AttachSection(SpreadsheetHeaderFooterSection section)
        {
            if (!sections.Contains(section))
            {
                sections.Add(section);
                section.SetBackgroundImage(this.rawImageData);
            }
        }

        internal void DetachSection(SpreadsheetHeaderFooterSection section)
        {
            if (sections.Contains(section))
            {
                sections.Remove(section);
            }
        }

        internal override void WriteImageBytes(byte[] value)
        {
            // Throws before any holder is touched when nothing is attached.
            this.AttachedToAnywhereGuard();

            this.UpdatePicturesWatermarkableImage(value);
            this.UpdateWorksheetsWatermarkableImage(value);
            this.UpdateHeaderFooterSectionsWatermarkableImage(value);
            this.UpdateTextureFillsWatermarkableImage(value);
            // The stored bytes are updated last. If a holder's setter throws, holders updated
            // earlier carry the new bytes while ReadImageBytes still returns the old ones.
            this.rawImageData = value;
        }

        internal override byte[] ReadImageBytes()
        {
            this.AttachedToAnywhereGuard();

            // Returns the stored array itself: the one last written, or the one taken from the
            // first holder.
            return this.rawImageData;
        }

        private void UpdatePicturesWatermarkableImage(byte[] value)
        {
            foreach (Picture picture in pictures)
            {
                AttachPicture(picture, value);
            }
        }

        private void UpdateWorksheetsWatermarkableImage(byte[] value)
        {
            foreach (Cells.Worksheet worksheet in worksheets)
            {
                worksheet.BackgroundImage = value;
            }
        }

        private void UpdateHeaderFooterSectionsWatermarkableImage(byte[] value)
        {
            foreach (SpreadsheetHeaderFooterSection section in sections)
            {
                section.SetBackgroundImage(value);
            }
        }

        private void UpdateTextureFillsWatermarkableImage(byte[] value)
        {
            foreach (TextureFill textureFill in textureFills)
            {
                textureFill.ImageData = value;
            }
        }

        private void AttachedToAnywhereGuard()
        {
            // Raised only when all four lists are empty, for example after the single worksheet
            // holder was detached by ReleaseBackgroundImage.
            if (pictures.Count == 0 && worksheets.Count == 0 &&
                sections.Count == 0 && textureFills.Count == 0)
            {
                var exception = new Exceptions.DetachedImageException();
                // Logging is skipped when no settings are available; the exception is thrown
                // either way.
                this.GetSettings()?.LogError(exception, Resources.ExceptionDetachedImage);
                throw exception;
            }
        }

        /// <summary>
        /// Writes the bytes into the picture's Data. Both AttachPicture and the bulk update use it,
        /// so pictures are set the same way in each case.
        /// </summary>
        private static void AttachPicture(Picture picture, byte[] value)
        {
            var _ = picture;
            {
                _.Data = value;
            }
        }
    }
}
