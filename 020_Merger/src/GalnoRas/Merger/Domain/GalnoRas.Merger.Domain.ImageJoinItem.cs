using System.IO;
using GalnoRas.Merger.Domain.Format;

namespace GalnoRas.Merger.Domain
{
    /// <summary>
    /// Image object for join operation
    /// </summary>
    public class ImageJoinItem
    {
       
        /// <summary>
        /// Initializes an ImageJoinItem instance.
        /// </summary>
        /// <param name="imageStream">The Image Source Stream</param>
        public ImageJoinItem(Stream imageStream) : this(imageStream, FileFormat.Undefined, 0,0)
        {
        }
        /// <summary>
        /// Initializes an ImageJoinItem instance.
        /// </summary>
        /// <param name="imageStream">The Image Source Stream</param>
        /// <param name="fileFormat">Format of the image</param>
        /// <param name="rowNumber">Row number of image in the collage</param>
        /// <param name="columnNumber">Column number of image in the collage</param>
        public ImageJoinItem(Stream imageStream, FileFormat fileFormat, int rowNumber, int columnNumber) : this(imageStream, fileFormat, rowNumber, columnNumber, 0)
        {
        }
        /// <summary>
        /// Initializes an ImageJoinItem instance.
        /// </summary>
        /// <param name="imageStream">The Image Source Stream</param>
        /// <param name="fileFormat">Format of the image</param>
        /// <param name="rowNumber">Row number of image in the collage</param>
        /// <param name="columnNumber">Column number of image in the collage</param>
        /// <param name="imageNumber">Number of image in the collage</param>
        public ImageJoinItem(Stream imageStream, FileFormat fileFormat, int rowNumber, int columnNumber, int imageNumber)
        {
            // The stream is stored before format detection. DetectFormat takes a ref to the local
            // copy, so if it swaps in another stream, ImageStream still holds the original.
            ImageStream = imageStream;
            // Only Undefined triggers detection; any explicit format is trusted as given.
            if (fileFormat == FileFormat.Undefined)
            {
                // Detection reads from the stream, which can move its position before later use.
                fileFormat = FileFormatDetector.DetectFormat(ref imageStream);
            }
            // The single-argument constructor passes Undefined and row, column and image number 0,
            // so such items always go through detection.
            FileFormat = fileFormat;
            RowNumber = rowNumber;
            ColumnNumber = columnNumber;
            ImageNumber = imageNumber;
        }
        /// <summary>
        /// Image stream
        /// </summary>
        public Stream ImageStream{get; set;}
        /// <summary>
        /// Format of the image
        /// </summary>
        public FileFormat FileFormat { get; set; }
        /// <summary>
        /// Row number of image in the collage
        /// </summary>
        public int RowNumber { get; set; }
        /// <summary>
        /// Column number of image in the collage
        /// </summary>
        public int ColumnNumber { get; set; }
        /// <summary>
        /// Image number in the collage
        /// </summary>
        public int ImageNumber { get; set; }
        /// <summary>
        /// Holds SVG text for internal use; it stays null unless setSvgContent is called.
        /// </summary>
        private string SvgImageContent;
        internal string getSvgContent()
        {
            return SvgImageContent;
        }
        internal void setSvgContent(string value)
        {
            SvgImageContent = value;
        }
    }
}
