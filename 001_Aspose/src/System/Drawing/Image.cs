/*
 * Abstract base for images backed by SkiaSharp, holding the resolution, encoded bytes, cached
 * native bitmap and format that subclasses fill in. Loading goes through FromFile or FromStream,
 * which sniff the data with ImageHelper and construct a Metafile for EMF or WMF and a Bitmap for
 * anything else. Both path-based Save overloads end in the abstract stream Save, and ImageUtililty
 * maps a detected ImageType to the matching ImageFormat.
 */
using System;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;
using SkiaSharp;

namespace System.Drawing
{
    internal abstract class Image : ICloneable, IDisposable
    {
        /// <summary>
        /// Resolution defaults to 96 dots per inch on both axes until a subclass sets it.
        /// </summary>
        protected float _dpiX = 96f;
        protected float _dpiY = 96f;

        protected SKBitmap _skBitmap = null;
        protected byte[] _imageData = null;

        protected ImageFormat _imageFormat;

        protected Image()
        {
        }

        public float HorizontalResolution
        {
            get
            {
                return _dpiX;
            }
        }

        public float VerticalResolution
        {
            get
            {
                return _dpiY;
            }
        }

        public abstract int Flags { get; }

        public abstract int Width { get; }

        public abstract int Height { get; }

        public abstract PixelFormat PixelFormat { get; }

        public abstract Size Size { get; }

        public byte[] ImageData
        {
            get
            {
                return _imageData;
            }
        }

        public abstract SKBitmap GetSKNative();

        public ImageFormat RawFormat
        {
            get
            {
                return _imageFormat;
            }
        }

        /// <summary>
        /// Reads bits 8 to 15 of the enum value as the bits per pixel, so a value whose second byte
        /// is 0x20 yields 32.
        /// </summary>
        public static int GetPixelFormatSize(PixelFormat pixfmt)
        {
            return ((int)pixfmt >> 8) & 0xff;
        }

        public static bool IsAlphaPixelFormat(PixelFormat pixfmt)
        {
            return ((pixfmt & PixelFormat.Alpha) != 0);
        }

        /// <summary>
        /// Saves in the format the image was loaded or created with.
        /// </summary>
        public void Save(string filename)
        {
            Save(filename, _imageFormat);
        }

        public void Save(string filename, ImageFormat format)
        {
            // FileMode.Create overwrites an existing file, and the stream is closed once the
            // subclass has written to it.
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                Save(stream, format);
            }
        }

        public abstract void Save(Stream stream, ImageFormat format);

        public abstract Object Clone();

        public static Image FromFile(string fileName)
        {
            // The stream is closed as soon as FromStream returns, so the returned image cannot
            // read from it afterwards.
            using (Stream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                return FromStream(fs);
            }
        }

        public static Image FromStream(Stream stream)
        {
            ImageType imageType = ImageHelper.GetImageType(stream);
            switch (imageType)
            {
                case ImageType.Emf:
                case ImageType.Wmf:
                    return new Metafile(stream);
                default:
                    return new Bitmap(stream);
            }
        }

        protected abstract void Dispose(bool disposing);

        /// <summary>
        /// Passes true so subclasses release managed resources too, then suppresses finalization
        /// because cleanup is already done.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal class ImageUtililty
    {
        /// <summary>
        /// Both Emf and OfficeCompatibleEmf become Emf; any type not listed here throws
        /// InvalidOperationException.
        /// </summary>
        public static ImageFormat ImageTypeToImageFormat(ImageType imageType)
        {
            switch (imageType)
            {
                case ImageType.Wmf:
                    return ImageFormat.Wmf;
                case ImageType.OfficeCompatibleEmf:
                case ImageType.Emf:
                    return ImageFormat.Emf;
                case ImageType.Bmp:
                    return ImageFormat.Bmp;
                case ImageType.Png:
                    return ImageFormat.Png;
                case ImageType.Jpeg:
                    return ImageFormat.Jpeg;
                case ImageType.Gif:
                    return ImageFormat.Gif;
                case ImageType.Tiff:
                    return ImageFormat.Tiff;
                case ImageType.Svg:
                    return ImageFormat.Icon;
                case ImageType.WebP:
                    return ImageFormat.Icon;
                default:
                    throw new InvalidOperationException("Unexpected image type.");
            }
        }
    }
}
