namespace DraneZo.Generator
{
    using System.Drawing;
    using IO = System.IO;

    /// <summary>
    /// Image information
    /// </summary>
    [System.Obsolete("DraneZo.Generator namespace is obsolete")]
    public class ImageInfo
    {
        /// <summary>
        /// Stays Unknown until set. Image.CompleteClone zeroes the clone's width and height only
        /// when this is not Unknown.
        /// </summary>
        private ImageFileType imageFileType = ImageFileType.Unknown;
        private AlignmentType alignment;
        private TextInfo textInfo = new TextInfo();
        private string title;
        private ImageOpenType openType;
        private BorderInfo imageBorder;
        private string file;
        private IO.Stream imageStream;
        private System.Drawing.Image systemImage;
        private string defaultFile;
        private bool isImageNotFoundErrorIgnored;
        private byte[] memoryData;
        private bool isBlack1;
        private int componentNumber;
        private int bitsPerComponent;
        private CcittSubFormat ccittSubFormat = CcittSubFormat.UnKnown;
        /// <summary>
        /// Starts at -1 rather than 0, and Clone carries the value over as is.
        /// </summary>
        private int tiffFrame = -1;
        private float fixWidth;
        private bool isFixImgWidthSettedInXML;
        private float fixHeight;
        private bool isFixImgHeightSettedInXML;
        private bool isBlackWhite;
        /// <summary>
        /// CcittImageWidth and CcittImageHeight start at -1 and are not carried over by Clone, so a
        /// clone reads -1 again.
        /// </summary>
        private float ccittImageWidth = -1f;
        private float ccittImageHeight = -1f;
        private bool isAllFramesInNewPage;
        private Color backgroundColor;
        private System.Drawing.Color patternColor;

        /// <summary>
        /// Initializes a new instance of the ImageInfo class.
        /// </summary>
        public ImageInfo()
        {
            // This sets the text alignment only. The image's own Alignment keeps the enum's
            // default value.
            this.textInfo.Alignment = AlignmentType.Center;
        }

        /// <summary>
        /// Gets or sets image alignment.
        /// </summary>
        public AlignmentType Alignment
        {
            get { return this.alignment; }
            set { this.alignment = value; }
        }

        /// <summary>
        /// Gets or sets image title.
        /// </summary>
        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }

        /// <summary>
        /// Gets or sets text information of the image.
        /// </summary>
        public TextInfo TextInfo
        {
            get { return this.textInfo; }
            set { this.textInfo = value; }
        }

        /// <summary>
        /// Gets or sets file open type.
        /// </summary>
        public ImageOpenType OpenType
        {
            get { return this.openType; }
            set { this.openType = value; }
        }

        /// <summary>
        /// Gets or sets image file type.
        /// </summary>
        public ImageFileType ImageFileType
        {
            get { return this.imageFileType; }
            set { this.imageFileType = value; }
        }

        /// <summary>
        /// Gets or sets image border information.
        /// </summary>
        public BorderInfo ImageBorder
        {
            get { return this.imageBorder; }
            set { this.imageBorder = value; }
        }

        /// <summary>
        /// Gets or sets image path information. 
        /// </summary>
        public string File
        {
            get { return this.file; }
            set { this.file = value; }
        }

        /// <summary>
        /// Gets or sets the image stream.
        /// </summary>
        public IO.Stream ImageStream
        {
            get { return this.imageStream; }
            set { this.imageStream = value; }
        }

        /// <summary>
        /// Gets or sets a System.Image Image object.
        /// </summary>
        public System.Drawing.Image SystemImage
        {
            get { return this.systemImage; }
            set { this.systemImage = value; }
        }

        public string DefaultFile
        {
            get { return this.defaultFile; }
            set { this.defaultFile = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [image not found error ignored].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [image not found error ignored]; otherwise, <c>false</c>.
        /// </value>
        public bool IsImageNotFoundErrorIgnored
        {
            get { return this.isImageNotFoundErrorIgnored; }
            set { this.isImageNotFoundErrorIgnored = value; }
        }

        /// <summary>
        /// Gets or sets image data in memory.
        /// </summary>
        public byte[] MemoryData
        {
            get { return this.memoryData; }
            set { this.memoryData = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether image is black1.
        /// </summary>
        public bool IsBlack1
        {
            get { return this.isBlack1; }
            set { this.isBlack1 = value; }
        }

        /// <summary>
        /// Gets or sets component number.
        /// </summary>
        public int ComponentNumber
        {
            get { return this.componentNumber; }
            set { this.componentNumber = value; }
        }

        /// <summary>
        /// Gets or sets component's bits number.
        /// </summary>
        public int BitsPerComponent
        {
            get { return this.bitsPerComponent; }
            set { this.bitsPerComponent = value; }
        }

        /// <summary>
        /// Gets or sets CCITT image subformat
        /// </summary>
        public CcittSubFormat CcittSubFormat
        {
            get { return this.ccittSubFormat; }
            set { this.ccittSubFormat = value; }
        }

        /// <summary>
        /// Gets or sets frame index number of the tiff file.
        /// </summary>
        public int TiffFrame
        {
            get { return this.tiffFrame; }
            set { this.tiffFrame = value; }
        }

        /// <summary>
        /// Gets or sets image fixed width.
        /// </summary>
        public float FixWidth
        {
            get { return this.fixWidth; }
            set { this.fixWidth = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [fix img width setted in XML].
        /// </summary>
        public bool IsFixImgWidthSettedInXML
        {
            get { return this.isFixImgWidthSettedInXML; }
            set { this.isFixImgWidthSettedInXML = value; }
        }

        /// <summary>
        /// Gets or sets image fixed height.
        /// </summary>
        public float FixHeight
        {
            get { return this.fixHeight; }
            set { this.fixHeight = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [fix img height setted in XML].
        /// </summary>
        public bool IsFixImgHeightSettedInXML
        {
            get { return this.isFixImgHeightSettedInXML; }
            set { this.isFixImgHeightSettedInXML = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is black white].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is black white]; otherwise, <c>false</c>.
        /// </value>
        public bool IsBlackWhite
        {
            get { return this.isBlackWhite; }
            set { this.isBlackWhite = value; }
        }

        /// <summary>
        /// Gets or sets ccitt image width.
        /// </summary>
        public float CcittImageWidth
        {
            get { return this.ccittImageWidth; }
            set { this.ccittImageWidth = value; }
        }

        /// <summary>
        /// Gets or sets ccitt image height.
        /// </summary>
        public float CcittImageHeight
        {
            get { return this.ccittImageHeight; }
            set { this.ccittImageHeight = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [all frames in new page].
        /// </summary>
        /// <value><c>true</c> if [all frames in new page]; otherwise, <c>false</c>.</value>
        public bool IsAllFramesInNewPage
        {
            get { return this.isAllFramesInNewPage; }
            set { this.isAllFramesInNewPage = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is stencil mask.
        /// </summary>
        /// <value><c>true</c> if this instance is stencil mask; otherwise, <c>false</c>.</value>
        public bool IsStencilMask { get; set; }

        /// <summary>
        /// Gets or sets ImageInfoBase background color.
        /// </summary>
        public Color BackgroundColor
        {
            get { return this.backgroundColor; }
            set { this.backgroundColor = value; }
        }

        /// <summary>
        /// Gets or sets the pattern color.
        /// </summary>
        public System.Drawing.Color PatternColor
        {
            get { return this.patternColor; }
            set { this.patternColor = value; }
        }

        /// <summary>
        /// Copies only the members assigned below. On the clone, SystemImage, DefaultFile,
        /// IsImageNotFoundErrorIgnored, both SettedInXML flags and the CCITT sizes stay at their
        /// constructor defaults. A clone made from FromSystemImage therefore has no SystemImage.
        /// </summary>
        internal object Clone()
        {
            ImageInfo imageInfo = new ImageInfo();
            imageInfo.Alignment = this.Alignment;
            imageInfo.BitsPerComponent = this.BitsPerComponent;
            imageInfo.CcittSubFormat = this.CcittSubFormat;
            imageInfo.ComponentNumber = this.ComponentNumber;
            imageInfo.File = this.File;
            imageInfo.ImageFileType = this.ImageFileType;
            imageInfo.IsBlack1 = this.IsBlack1;
            imageInfo.IsBlackWhite = this.IsBlackWhite;
            imageInfo.IsAllFramesInNewPage = this.IsAllFramesInNewPage;
            // The clone gets its own array, so changing either copy's bytes does not affect the
            // other. Null stays null, and an empty array gives an empty array.
            if (this.MemoryData != null)
            {
                imageInfo.MemoryData = new byte[this.MemoryData.Length];
                for (int i = 0; i < this.MemoryData.Length; i++)
                {
                    imageInfo.MemoryData[i] = this.MemoryData[i];
                }
            }

            // The stream must support Length and Position, or the framework throws
            // NotSupportedException. The source is rewound to 0 and left after the bytes read. The
            // clone gets a MemoryStream over a separate buffer.
            if (this.ImageStream != null)
            {
                byte[] data = new byte[this.ImageStream.Length];
                this.ImageStream.Position = 0;
                int offset = 0;
                int read;
                while (offset < data.Length && (read = this.ImageStream.Read(data, offset, data.Length - offset)) > 0)
                {
                    offset += read;
                }

                imageInfo.ImageStream = new IO.MemoryStream(data);
            }

            imageInfo.OpenType = this.OpenType;
            if (this.TextInfo != null)
            {
                // When the source's TextInfo is null, the clone keeps the one from its own
                // constructor, with centered alignment.
                imageInfo.TextInfo = this.TextInfo.Clone() as TextInfo;
            }

            imageInfo.TiffFrame = this.TiffFrame;
            imageInfo.FixHeight = this.FixHeight;
            imageInfo.FixWidth = this.FixWidth;
            imageInfo.Title = this.Title;
            // An empty pattern color is skipped, which leaves the clone at the same empty default.
            if (!this.patternColor.IsEmpty)
            {
                imageInfo.PatternColor = this.patternColor;
            }

            imageInfo.IsStencilMask = this.IsStencilMask;
            // Assigned directly rather than through a clone call.
            if (this.backgroundColor != null)
            {
                imageInfo.backgroundColor = this.backgroundColor;
            }

            // A null border stays null on the clone.
            if (this.ImageBorder != null)
            {
                imageInfo.ImageBorder = this.ImageBorder.Clone() as BorderInfo;
            }

            return imageInfo;
        }
    }
}
