using System;
using System.Text;
using GalnoRas.Metadata.Xmp.Resources;

namespace GalnoRas.Metadata.Xmp.Types.Complex.Thumbnail
{
    /// <summary>
    /// Represents format element structure of XMP thumbnail resource data type.
    /// </summary>
    public sealed partial class Thumbnail : XmpComplexType
    {
        private int width;
        private int height;
        private string imageBase64;

        /// <summary>
        /// Initializes new instance of <see cref="Thumbnail"/> class.
        /// </summary>
        /// <param name="width">Thumbnail image's width</param>
        /// <param name="height">Thumbnail image's height</param>
        public Thumbnail(int width, int height) : this()
        {
            // Width and height must not be negative; zero is accepted. The setters below apply the
            // same rule.
            if (width < 0)
            {
                throw new ArgumentOutOfRangeException(Messages.ParamWidth, Messages.WidthOutOfRange);
            }

            if (height < 0)
            {
                throw new ArgumentOutOfRangeException(Messages.ParamHeight, Messages.HeightOutOfRange);
            }

            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Gets or sets image's width.
        /// </summary>
        public int Width
        {
            get { return width; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(Messages.ParamWidth, Messages.WidthOutOfRange);
                }

                width = value;
            }
        }

        /// <summary>
        /// Gets or sets image's height.
        /// </summary>
        public int Height
        {
            get { return height; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(Messages.ParamHeight, Messages.HeightOutOfRange);
                }

                height = value;
            }
        }

        /// <summary>
        /// Gets or sets image data in base64 string.
        /// </summary>
        public string ImageBase64
        {
            get { return imageBase64; }
            set { imageBase64 = value; }
        }
        
        /// <summary>
        /// Writes one line per field in the fixed order format, width, height, image. Each line is
        /// a label from Values, then the value, then a newline, with no separator between label and
        /// value.
        /// </summary>
        public override string GetXmpRepresentation()
        {
            var builder = new StringBuilder();
            // The format line always uses Values.ImageFormat; no property of this instance feeds
            // it.
            builder.AppendFormat("{0}{1}{2}", Values.Format, Values.ImageFormat, "\n");
            builder.AppendFormat("{0}{1}{2}", Values.Width, Width.ToString(), "\n");
            builder.AppendFormat("{0}{1}{2}", Values.Height, Height.ToString(), "\n");
            // A null ImageBase64 is formatted as empty, so the image label is still written with
            // nothing after it.
            builder.AppendFormat("{0}{1}{2}", Values.Image, ImageBase64, "\n");
            
            return builder.ToString();
        }
    }
}
