using System;
using GalnoRas.Merger.Legacy.Domain.Format;

namespace GalnoRas.Merger.Legacy.Domain
{
    /// <summary>
    /// Contains an image stream, image format and image page's row and column numbers.
    /// </summary>
    [Obsolete("This class is obsolete and will be available till January 2020 (v20.1)")]
    public class ImageJoinItem
    {
        private System.IO.Stream imageStream;
        private FileFormat fileFormat;
        private int rowNumber;
        private int columnNumber;
        private int imageNumber;
        private string tag;

        /// <summary>
        /// ImageJoinItem default constructor.
        /// </summary>
        /// <param name="imageStream">The image stream.</param>
        public ImageJoinItem(System.IO.Stream imageStream) : this(imageStream, FileFormat.Undefined, 0, 0)
        {

        }

        /// <summary>
        /// ImageJoinItem constructor.
        /// </summary>
        /// <param name="imageStream">The image stream.</param>
        /// <param name="fileFormat">The image format.</param>
        /// <param name="rowNumber">The image page's row number.</param>
        /// <param name="columnNumber">The image page's column number.</param>
        public ImageJoinItem(System.IO.Stream imageStream, FileFormat fileFormat, int rowNumber, int columnNumber) : this(imageStream, fileFormat, rowNumber, columnNumber, 0)
        {
            
        }

        /// <summary>
        /// ImageJoinItem constructor.
        /// </summary>
        /// <param name="imageStream">The image stream.</param>
        /// <param name="fileFormat">The image format.</param>
        /// <param name="rowNumber">The image page's row number.</param>
        /// <param name="columnNumber">The image page's column number.</param>
        /// <param name="imageNumber">The image page's image number</param>
        public ImageJoinItem(System.IO.Stream imageStream, FileFormat fileFormat, int rowNumber, int columnNumber, int imageNumber)
        {
            ImageStream = imageStream;
            if (fileFormat == FileFormat.Undefined)
            {
                fileFormat = FormatDetector.GetFileFormat(StreamHelper.DetectFormat(ref imageStream));
            }
            FileFormat = fileFormat;
            RowNumber = rowNumber;
            ColumnNumber = columnNumber;
            ImageNumber = imageNumber;
        }

        /// <summary>
        /// Gets or sets the image stream.
        /// </summary>
        public System.IO.Stream ImageStream
        {
            get { return imageStream; }
            set { imageStream = value; }
        }

        /// <summary>
        /// Gets or sets the image format.
        /// </summary>
        public FileFormat FileFormat
        {
            get { return fileFormat; }
            set { fileFormat = value; }
        }

        /// <summary>
        /// Gets or sets the image page's row number.
        /// </summary>
        public int RowNumber
        {
            get { return rowNumber; }
            set { rowNumber = value; }
        }

        /// <summary>
        /// Gets or sets the image page's column number.
        /// </summary>
        public int ColumnNumber
        {
            get { return columnNumber; }
            set { columnNumber = value; }
        }

        /// <summary>
        /// Gets or sets the image page's image number.
        /// </summary>
        public int ImageNumber
        {
            get { return imageNumber; }
            set { imageNumber = value; }
        }

        internal string GetTag()
        {
            return this.tag;
        }

        internal void SetTag(string value)
        {
            this.tag = value;
        }
    }
}
