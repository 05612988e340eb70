/*
 * Represents a closed set of image kinds as a struct holding a single byte id, with one shared
 * static value per kind. Each instance property maps that id through its own switch to a display
 * name, a file extension, a MIME code or a System.Drawing ImageFormat. The two parse methods go
 * the other way, comparing normalized input strings against those same extension and MIME
 * properties and falling back to Undefined. Equality, the operators and hashing all use only the
 * id. Ids with the high bit set mark vector formats.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Imaging;
using System.IO;

namespace GalnoRas.Editor.HtmlCss.Resources.Images
{
    /// <summary>
    /// The debugger shows FormalName, so every value the static fields create shows its display
    /// name there.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", MessageId = "GalnoRas.Editor.HtmlCss.Resources.Images.ImageType")]
    [DebuggerDisplay("{FormalName}")]
    public struct ImageType : IEquatable<ImageType>, IResourceType
    {
        #region Static enumeration declarations

        /// <summary>
        /// Represents undefined images.
        /// </summary>
        public static ImageType Undefined { get { return _undefined; } }

        /// <summary>
        /// Represents JPEG images.
        /// </summary>
        public static ImageType Jpeg { get { return _jpeg; } }

        /// <summary>
        /// Represents PNG images.
        /// </summary>
        public static ImageType Png { get { return _png; } }

        /// <summary>
        /// Represents BMP images.
        /// </summary>
        public static ImageType Bmp { get { return _bmp; } }

        /// <summary>
        /// Represents GIF images.
        /// </summary>
        public static ImageType Gif { get { return _gif; } }

        /// <summary>
        /// Represents ICO images.
        /// </summary>
        public static ImageType Icon { get { return _icon; } }

        /// <summary>
        /// Represents SVG images.
        /// </summary>
        public static ImageType Svg { get { return _svg; } }

        /// <summary>
        /// Represents WMF images.
        /// </summary>
        public static ImageType Wmf { get { return _wmf; } }

        /// <summary>
        /// Represents EMF images.
        /// </summary>
        public static ImageType Emf { get { return _emf; } }

        /// <summary>
        /// Represents TIFF images.
        /// </summary>
        public static ImageType Tiff { get { return _tiff; } }

        #endregion

        #region Static enumeration constructors

        /// <summary>
        /// Ids must stay unique, because equality and every switch key on them. IsVector tests the
        /// high bit: 0x8A &gt;&gt; 7 is 1, so SVG, WMF and EMF are vector; 0x5 &gt;&gt; 7 is 0, so
        /// TIFF is raster.
        /// </summary>
        private static readonly ImageType _undefined = new ImageType(0x0);
        private static readonly ImageType _jpeg = new ImageType(0x1);
        private static readonly ImageType _png = new ImageType(0x2);
        private static readonly ImageType _bmp = new ImageType(0x3);
        private static readonly ImageType _gif = new ImageType(0x4);
        private static readonly ImageType _icon = new ImageType(0x6);
        private static readonly ImageType _svg = new ImageType(0x8A);
        private static readonly ImageType _wmf = new ImageType(0x8B);
        private static readonly ImageType _emf = new ImageType(0x8C);
        private static readonly ImageType _tiff = new ImageType(0x5);

        #endregion

        #region Instance enumeration declarations

        /// <summary>
        /// Formal image title used by the content type system
        /// (not complete as of yet)
        /// <see cref="http://www.iana.org/assignments/media-types/index.html"/>.
        /// </summary>
        public string FormalName
        {
            // Lists the same ids as the other switches. When adding a kind, add a case to every
            // switch, or its properties throw.
            get
            {
                // The default case throws InvalidEnumArgumentException. It is reached only by ids
                // outside this list, and the private constructor is called only with listed ids.
                switch (_typeId)
                {
                    case 0x0:
                        return "Undefined Image";
                    case 0x1:
                        return "JPEG";
                    case 0x2:
                        return "PNG";
                    case 0x3:
                        return "BMP Image";
                    case 0x4:
                        return "GIF Image";
                    case 0x6:
                        return "Icon";
                    case 0x8A:
                        return "SVG";
                    case 0x8B:
                        return "Windows Metafile";
                    case 0x05:
                        return "Tiff Image";
                    case 0x8C:
                        return "Enhanced Metafile";
                    default:
                        throw new InvalidEnumArgumentException();
                }
            }
        }

        /// <summary>
        /// Returns whether this image is vector image or raster image,
        /// true if it's vector.
        /// </summary>
        public bool IsVector { get { return (_typeId >> 7) == 1; } }

        /// <summary>
        /// File extension for images.
        /// </summary>
        public string FileExtension
        {
            // ParseFromFilenameWithExtension compares against these strings. Changing one changes
            // which file names parse to that kind.
            get
            {
                // JPEG gives "jpg" and TIFF gives "tiff"; the parser accepts "jpeg" and "tif"
                // separately.
                switch (_typeId)
                {
                    case 0x0:
                        return "unknown";
                    case 0x1:
                        return "jpg";
                    case 0x2:
                        return "png";
                    case 0x3:
                        return "bmp";
                    case 0x4:
                        return "gif";
                    case 0x6:
                        return "ico";
                    case 0x8A:
                        return "svg";
                    case 0x8B:
                        return "wmf";
                    case 0x05:
                        return "tiff";
                    case 0x8C:
                        return "emf";
                    default:
                        throw new InvalidEnumArgumentException();
                }
            }
        }

        /// <summary>
        /// String formatting of a value gives its display name, for example "PNG" for Png.
        /// </summary>
        public override string ToString()
        {
            return FormalName;
        }

        /// <summary>
        /// MIME content type code
        /// (not complete as of yet)
        /// <see cref="http://www.iana.org/assignments/media-types/index.html"/>.
        /// </summary>
        public string MimeCode
        {
            // ParseFromMime matches input against these strings, so they must stay lowercase and
            // trimmed to be found.
            get
            {
                // Undefined gives "unknown", which has no case in ParseFromMime and so parses back
                // to Undefined only through its fallback.
                switch (_typeId)
                {
                    case 0x0:
                        return "unknown";
                    case 0x1:
                        return "image/jpeg";
                    case 0x2:
                        return "image/png";
                    case 0x3:
                        return "image/bmp";
                    case 0x4:
                        return "image/gif";
                    case 0x6:
                        return "image/x-icon";
                    case 0x8A:
                        return "image/svg+xml";
                    case 0x8B:
                        return "image/wmf";
                    case 0x05:
                        return "image/tiff";
                    case 0x8C:
                        return "image/emf";
                    default:
                        throw new InvalidEnumArgumentException();
                }
            }
        }

        /// <summary>
        /// Resolves the image format of the type
        /// primarily for the use with the System.Drawing.Image's library
        /// eg. Image.Save method.
        /// </summary>
        /// <returns>
        /// System.Drawing.Imaging.ImageFormat
        /// </returns>
        public ImageFormat Format
        {
            // Callers passing this to Image.Save must handle two non-format outcomes: null for
            // Undefined and an exception for SVG.
            get
            {
                switch (_typeId)
                {
                    case 0x0:
                        // Undefined has no drawing format, so null is returned rather than an
                        // exception.
                        return null;
                    case 0x1:
                        return ImageFormat.Jpeg;
                    case 0x2:
                        return ImageFormat.Png;
                    case 0x3:
                        return ImageFormat.Bmp;
                    case 0x4:
                        return ImageFormat.Gif;
                    case 0x6:
                        return ImageFormat.Icon;
                    case 0x8A:
                        // SVG gets no ImageFormat value, unlike WMF and EMF, which do.
                        throw new System.InvalidOperationException("SVG is not supported as a target format.");
                    case 0x8B:
                        return ImageFormat.Wmf;
                    case 0x05:
                        return ImageFormat.Tiff;
                    case 0x8C:
                        return ImageFormat.Emf;
                    default:
                        throw new InvalidEnumArgumentException();
                }
            }
        }

        #endregion

        #region IEquatable<ImageType> Members

        /// <summary>
        /// Two values are equal exactly when their ids match; no other state exists.
        /// </summary>
        public bool Equals(ImageType other)
        {
            return _typeId == other._typeId;
        }

        #endregion

        #region Object members

        /// <summary>
        /// Null and objects of any other type give false. A boxed ImageType is unboxed and compared
        /// by id.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            // this is no hack, this is really how this method is supposed to behave!
            return obj is ImageType ? Equals((ImageType)obj) : false;
        }

        /// <summary>
        /// Matches Equals, so == and Equals always agree.
        /// </summary>
        public static bool operator ==(ImageType first, ImageType second)
        {
            return first._typeId == second._typeId;
        }

        /// <summary>
        /// The exact negation of ==, comparing the same id.
        /// </summary>
        public static bool operator !=(ImageType first, ImageType second)
        {
            return first._typeId != second._typeId;
        }

        /// <summary>
        /// Hashing the id keeps equal values on equal hashes, so values work as dictionary keys.
        /// </summary>
        public override int GetHashCode()
        {
            return _typeId.GetHashCode();
        }

        #endregion

        #region Class methods

        /// <summary>
        /// Resolve image format based on filename with the extension.
        /// </summary>
        public static ImageType ParseFromFilenameWithExtension(string filename)
        {
            // Null throws. An empty string yields an empty extension, matches nothing and returns
            // Undefined.
            if (filename == null) throw new ArgumentNullException("filename");
            // Path.GetExtension returns the part from the last dot, or an empty string when there
            // is none. In that case the whole input is treated as the extension, so a bare "png"
            // still parses.
            string extension = Path.GetExtension(filename);
            if (extension == String.Empty) extension = filename;
            // Example: "Photo.JPEG" gives ".JPEG", then "jpeg", which matches the JPEG alias
            // below.
            extension = extension.TrimStart(new[] {'.'}).ToLowerInvariant().Trim();

            // Checks run in order and the first match wins. Aliases accepted besides the
            // FileExtension values are "jpeg", "cur", "icr", "tif" and "emz".
            if (extension.Equals(Jpeg.FileExtension) || extension.Equals("jpeg")) return Jpeg;
            if (extension.Equals(Png.FileExtension)) return Png;
            if (extension.Equals(Bmp.FileExtension)) return Bmp;
            if (extension.Equals(Gif.FileExtension)) return Gif;
            if (extension.Equals(Icon.FileExtension) || 
                extension.Equals("cur") ||
                extension.Equals("icr")) return Icon;
            if (extension.Equals(Svg.FileExtension)) return Svg;
            if (extension.Equals(Wmf.FileExtension) || extension.Equals("wmf")) return Wmf;
            if (extension.Equals(Tiff.FileExtension) || extension.Equals("tif")) return Tiff;
            if (extension.Equals(Emf.FileExtension) || extension.Equals("emz")) return Emf;

            // An unrecognized extension returns Undefined rather than throwing.
            return Undefined;
        }

        /// <summary>
        /// Resolve an image format based on its mime code.
        /// </summary>
        public static ImageType ParseFromMime(string mimeCode)
        {
            // Null throws. Other input is trimmed and lowercased, so " IMAGE/PNG " matches Png.
            if (mimeCode == null) throw new ArgumentNullException("mimeCode");
            mimeCode = mimeCode.Trim().ToLowerInvariant();
            // Each comparison is exact, so a code carrying parameters, such as "image/png; q=1",
            // matches nothing.
            if (mimeCode.Equals(Jpeg.MimeCode)) return Jpeg;
            if (mimeCode.Equals(Png.MimeCode)) return Png;
            if (mimeCode.Equals(Bmp.MimeCode)) return Bmp;
            if (mimeCode.Equals(Gif.MimeCode)) return Gif;
            if (mimeCode.Equals(Icon.MimeCode)) return Icon;
            if (mimeCode.Equals(Svg.MimeCode)) return Svg;
            if (mimeCode.Equals(Wmf.MimeCode)) return Wmf;
            if (mimeCode.Equals(Emf.MimeCode)) return Emf;
            if (mimeCode.Equals(Tiff.MimeCode)) return Tiff;

            // Unknown codes fall back to Undefined without an exception.
            return Undefined;
        }

        #endregion

        #region Implementation details

        /// <summary>
        /// The only field. A default-constructed struct has id 0, which equals Undefined.
        /// </summary>
        private readonly byte _typeId;
        /// <summary>
        /// Private, so the set of ids is closed to the static fields above.
        /// </summary>
        private ImageType(byte typeId)
        {
            _typeId = typeId;
        }

        #endregion
    }
}
