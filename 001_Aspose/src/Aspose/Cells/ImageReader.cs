/*
 * Loads an image file into a workbook by adding it as a shape on the first worksheet, at the row
 * and column taken from the load options. SVG input is read fully into a byte array and added with
 * AddSvg; any other type is added as a picture straight from the stream. GetSvgSize reads the
 * width and height attributes of the SVG's root element and converts them to pixels.
 */
using Aspose.Cells.Drawing;

namespace Aspose.Cells
{
    internal class ImageReader
    {
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        Workbook _book;
        internal ImageReader(Workbook workbook)
        {
            this._book = workbook;
        }

        /// <summary>
        /// Requires the workbook to already have a worksheet at index 0. fileType alone decides the
        /// branch, and the load options are first converted to ImageLoadOptions.
        /// </summary>
        internal void Read(string fileName, System.IO.Stream originalStream, LoadOptions loadOptions, FileFormatType fileType)
        {
            ImageLoadOptions options = ImageLoadOptions.ToImageLoadOptions(loadOptions);
            switch (fileType)
            {
                case FileFormatType.Svg:
                    {
                        // AddSvg takes a byte array, so the whole stream is copied first.
                        byte[] data = Aspose.Cells.Internal.Porting.PalStreamUtil.CopyStreamToByteArray(originalStream);
                        this._book.Worksheets[0].InitShapes().AddSvg(options._row, 0, options._column, 0, -1, -1, data, null);
                    }
                    break;
                default:
                    {
                        this._book.Worksheets[0].InitShapes().AddPicture(options._row, options._column, originalStream, 100, 100);
                    }
                    break;
            }
        }

        /// <summary>
        /// Converts the root element's width and height to points and then to pixels at
        /// UnitHelper.DPI. If either attribute is missing or empty, it returns 500 by 500.
        /// Otherwise the array holds the height first and the width second.
        /// </summary>
        private int[] GetSvgSize(byte[] data)
        {
            double svgWidth = -1;
            double svgHeight = -1;
            using (System.IO.MemoryStream stream= new System.IO.MemoryStream(data))
            {
                Aspose.Cells.Xml.XmlTextReader rdr = new Aspose.Cells.Xml.XmlTextReader(stream);
                rdr.MoveToContent();

                string widthStr = rdr.GetAttribute("width");
                if (!string.IsNullOrEmpty(widthStr))
                {
                    svgWidth = Aspose.Cells.Ods.ODSHelper.ToWidthPt(UnitHelper.DPI, widthStr);
                }
                string heightStr = rdr.GetAttribute("height");
                if (!string.IsNullOrEmpty(heightStr))
                {
                    svgHeight = Aspose.Cells.Ods.ODSHelper.ToWidthPt(UnitHelper.DPI, heightStr);
                }
            }
            if (svgHeight == -1 || svgWidth == -1)
            {
                return new int[] { 500, 500 };
            }
            else
            {
                return new int[] { UnitHelper.PtToPx(svgHeight, UnitHelper.DPI), UnitHelper.PtToPx(svgWidth, UnitHelper.DPI) };
            }
        }

    }
}
