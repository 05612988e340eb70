/*
 * Reads a token stream describing one picture and its effects, then adds it to the worksheet as a
 * free-floating picture shape. ReadRecords loops over the tokens and stores the anchor record, the
 * main and crop image ids and the transparency reference in fields. When the end token arrives,
 * ReadRecords calls ImportPicture, which uses those fields, so every reference must come before
 * that token. Image ids start at -1, meaning no reference was read.
 */
using System.Linq;
using System.IO;
using System.Drawing;

namespace Aspose.Cells
{
    //tag: ImageArtisticEffectRecord
    internal sealed class PictureReader
    {
        private Sheet2 photo;   //img
        private int imageId;   //img rgb
        private int cropImageId;   //img crop
        [FieldFlag]
        private Aspose.Cells.Worksheet worksheet;
        private ParseContext context;   //for import pics by ids
        private PayloadMessage4 transparency;   //for transparency
        private Point2D effectList;   //picture effect list
        private Point2D shadow;   //shadow of img

        /// <summary>
        /// Both image ids start at -1, the value ImportPicture treats as no image, and the effect
        /// references stay null until their tokens are read.
        /// </summary>
        internal PictureReader(ParseContext c/* for pic list*/, Worksheet e)
        {
            photo = new Sheet2();
            imageId = -1;
            cropImageId = -1;
            context = c;
            worksheet = e;
            transparency = null;
            effectList = null;
            shadow = null;
        }

        private void ImportPicture()
        {
            // No main image token was read, so no shape is added.
            if (imageId == -1) return;

            MessageRecord2 tmpImage = (MessageRecord2)context.Records[imageId];
            if (tmpImage == null) return;
            string ext = Path.GetExtension(tmpImage.Caption);
            // An empty caption, or a caption whose extension is ".emf" (for example "a.emf"),
            // switches to the record named by the crop token.
            if (tmpImage.Caption == string.Empty || ext == ".emf")
            {
                tmpImage = (MessageRecord2)context.Records[cropImageId];
                if (tmpImage == null) return;
            }

            // The anchor's Offset.Top, Offset.Left, Size.Y and Size.X are each converted with
            // CellsHelper.DPI and passed in that order.
            var anchor = photo.Profile;
            context.RegisterImage(tmpImage);
            byte[] data = context.GetImageData(tmpImage);
            Aspose.Cells.Drawing.Shape shape = worksheet.GetShapes().AddFreeFloatingShape(Aspose.Cells.Drawing.MsoDrawingType.Picture, UnitConverter3.ToEmuFromScale(anchor.Offset.Top, CellsHelper.DPI), UnitConverter3.ToEmuFromScale(anchor.Offset.Left, CellsHelper.DPI), UnitConverter3.ToEmuFromScale(anchor.Size.Y, CellsHelper.DPI), UnitConverter3.ToEmuFromScale(anchor.Size.X, CellsHelper.DPI), data, false);

            //transparency
            if (transparency != null)
            {
                // Reads the fill record that the transparency token refers to. A null result
                // leaves the shape's transparency unset.
                RecordReader4 fillRecord = context.ReadRecord(transparency.Code, RecordId.BOOK_FILL, context.Source, true);
                if (fillRecord != null)
                {
                    var fillReader = new ModelReader();
                    fillReader.ReadRecords(fillRecord);
                    if (fillReader.parsedBlock != null)
                    {
                        // Alpha is inverted, so an alpha of 0.25 gives a transparency of 0.75.
                        shape.FormatPicture.Transparency = 1f - fillReader.parsedBlock.Alpha;
                    }
                }
            }
        }

        internal void ReadRecords(RecordReader4 c)
        {
            // The loop exits only on a kind 0 token. Every other token is either read by its
            // parser or has its header.Payload skipped, so the next ReadToken starts at the
            // following header.
            while (true)
            {
                ParseToken header = c.ReadToken();
                switch (header.Kind)
                {
                    case 0://end picture effect
                        // Runs only after all earlier tokens have set the fields, then stops
                        // reading.
                        ImportPicture();
                        return;
                    case 1://mso art photo
                        photo.Deserialize(c);
                        break;
                    case 3://transparent effect
                        transparency = PayloadMessage4.Read(c);
                        break;
                    case 4://picture effect list
                        effectList = Point2D.ReadPoint(c);
                        break;
                    case 11://rgb
                        PayloadMessage4 tmpRefRgb = PayloadMessage4.Read(c);
                        // Only the reference's Code is kept, and ImportPicture uses it as an index
                        // into context.Records.
                        imageId = tmpRefRgb.Code;
                        break;
                    case 12://crop rgb
                        PayloadMessage4 tmpRefCrop = PayloadMessage4.Read(c);
                        cropImageId = tmpRefCrop.Code;
                        break;
                    case 13://shadow
                        // This effect is not applied. Its payload is skipped to stay aligned with
                        // the stream.
                        c.Skip(header.Payload);
                        break;
                    case 9: //shadow of pic
                        shadow = Point2D.ReadPoint(c);
                        break;
                    case 14://rgb mask
                        c.Skip(header.Payload);
                        break;
                    case 15://recolor
                        c.Skip(header.Payload);
                        break;
                    case 16://camera bile
                        c.Skip(header.Payload);
                        break;
                    case 17://softedge
                        c.Skip(header.Payload);
                        break;
                    case 18://sepia
                        c.Skip(header.Payload);
                        break;
                    case 19://emboss
                        c.Skip(header.Payload);
                        break;
                    case 20://size
                        c.Skip(header.Payload);
                        break;
                    case 21://blur
                        c.Skip(header.Payload);
                        break;
                    // Unknown kinds are skipped the same way, so they don't stop the loop.
                    default: 
                        c.Skip(header.Payload);
                        break;
                }
            }
        }
    }
}
