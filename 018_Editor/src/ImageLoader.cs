/*
 * Turns a file path, a data URI string, a base64 string or a stream into an image resource. Each
 * overload validates its own arguments and passes the data on to the next, more basic one: a file
 * path becomes a stream, and a data URI becomes base64 text and then a stream. The stream overload
 * picks a likely type from the given type or the file name, probes that type first and the others
 * after it, and returns the first format whose validator accepts the stream. An overload that
 * opened or created the stream closes it when no image is returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Editor.Common.Helper;
using GalnoRas.Editor.HtmlCss.Resources.Images;
using GalnoRas.Editor.HtmlCss.Resources.Images.Raster;
using GalnoRas.Editor.HtmlCss.Resources.Images.Vector;

/// <summary>
/// Loads image resources from files, data URIs, base64 strings and streams.
/// </summary>
internal static class ImageLoader
{
    /// <summary>
    /// The order of this list is the order in which formats are probed when neither the given type
    /// nor the file name's extension resolves to a type.
    /// </summary>
    private static readonly List<ImageType> supportedTypes = new List<ImageType>()
    {
        ImageType.Gif,
        ImageType.Tiff,
        ImageType.Jpeg,
        ImageType.Png,
        ImageType.Bmp,
        ImageType.Icon,
        ImageType.Svg,
        ImageType.Wmf,
        ImageType.Emf
    };

    internal static IImageResource LoadImage(string filePath)
    {
        if (StringHelpers.IsBlank(filePath))
        {
            throw new ArgumentException(string.Format(StringResources.ArgCannotBeNullOrEmpty, "FilePath"), "FilePath");
        }

        if (!File.Exists(filePath))
        {
            throw new FileNotFoundException(StringResources.FileWasNotFound, filePath);
        }

        var fileInfo = new FileInfo(filePath);

        // The stream is disposed only if loading throws or yields null; when an instance is
        // returned, the stream is left open for it.
        var stream = fileInfo.OpenRead();
        IImageResource instance;
        try
        {
            // The type comes from the file name's extension, so for example "photo.jpg" makes Jpeg
            // the first format probed.
            instance = LoadImage(stream, fileInfo.Name, ImageType.ParseFromFilenameWithExtension(fileInfo.Name), false);
        }
        catch
        {
            stream.Dispose();
            throw;
        }

        if (instance == null)
        {
            stream.Dispose();
        }

        return instance;
    }

    internal static IImageResource LoadImage(string input, string fileName, bool isExternal)
    {
        if (StringHelpers.IsBlank(input))
        {
            throw new ArgumentException(string.Format(StringResources.ArgCannotBeNullOrEmpty, "input"), "input");
        }

        if (fileName == null)
        {
            throw new ArgumentNullException("fileName");
        }

        if (StringHelpers.IsBlank(fileName))
        {
            throw new ArgumentException(string.Format(StringResources.ArgCannotBeNullOrEmpty, "fileName"), "fileName");
        }

        var data = input.Trim();

        const string scheme = @"data";
        const string scColon = @":";
        // Only the first five characters are compared, without case, with "data:", so
        // "DATA:image/png;base64,..." passes and any other string returns null instead of
        // throwing.
        if (!TextSpan.Slice(data, 0, 5).Value.Equals(scheme + scColon, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        const string dataDelimeter = @",";

        // The range between the "data:" prefix and the comma is taken as the content type; without
        // such a range, the input is not treated as an image.
        var contentType = StringHelpers.FindEnclosedRange(data, scheme + scColon, dataDelimeter, 0, 0, false, StringHelpers.Direction.Left, StringComparison.OrdinalIgnoreCase);
        if (contentType == null)
        {
            return null;
        }

        // The encoded payload is the text on the right of the comma delimiter.
        var base64enc = StringHelpers.TruncateAtMarker(data, dataDelimeter, false, StringHelpers.Direction.Right, StringComparison.OrdinalIgnoreCase);

        var type = ImageType.Undefined;
        // A range of one character or less leaves the type Undefined, so the stream overload falls
        // back to the file name and then to probing.
        if (contentType.Count > 1)
        {
            type = ImageType.ParseFromMime(contentType.Value);
        }

        return LoadImage(base64enc, fileName, type, isExternal);
    }

    internal static IImageResource LoadImage(string base64Str, string fileName, ImageType type, bool isExternal)
    {
        if (StringHelpers.IsBlank(base64Str))
        {
            throw new ArgumentException(string.Format(StringResources.ArgCannotBeNullOrEmpty, "base64Str"), "base64Str");
        }

        if (fileName == null)
        {
            throw new ArgumentNullException("fileName");
        }

        if (StringHelpers.IsBlank(fileName))
        {
            throw new ArgumentException(string.Format(StringResources.ArgCannotBeNullOrEmpty, "fileName"), "fileName");
        }

        var stream = new MemoryStream();
        // The base64 text is decoded into a new memory stream that belongs to this call unless an
        // image instance is returned.
        Base64Images.WriteBase64(base64Str, stream, true);
        
        var instance = LoadImage(stream, fileName, type, isExternal);
        if (instance == null)
        {
            stream.Close();
        }

        return instance;
    }

    internal static IImageResource LoadImage(Stream stream, string fileName, ImageType type, bool isExternal)
    {
        // The stream must be readable. A stream of length zero returns null rather than throwing.
        StreamValidator.ValidateReadable(stream, false);

        if (fileName == null)
        {
            throw new ArgumentNullException("fileName");
        }

        if (StringHelpers.IsBlank(fileName))
        {
            throw new ArgumentException(string.Format(StringResources.ArgCannotBeNullOrEmpty, "fileName"), "fileName");
        }

        if (stream.Length < 1)
        {
            return null;
        }

        IImageResource instance;

        var resolvedType = type;
        if (type == ImageType.Undefined)
        {
            resolvedType = ImageType.ParseFromFilenameWithExtension(fileName);
        }

        // When a type is resolved, it is moved to the front of the probe order. The remaining
        // types keep their order, so "a.png" gives Png, Gif, Tiff, Jpeg, Bmp, Icon, Svg, Wmf, Emf.
        var checkList = CollectionHelpers.ToList<ImageType>(supportedTypes);
        if (resolvedType != ImageType.Undefined)
        {
            if (!checkList.Contains(resolvedType))
            {
                // The message names the resolved type first, then the file name, then the type the
                // caller passed, which may be Undefined.
                throw new InvalidOperationException(string.Format(@"Specified file name (""{1}"") is set to use ""{0}"" (""{2}"") content type that is not supported.", resolvedType.FormalName, fileName, type.FormalName));
            }

            var index = checkList.IndexOf(resolvedType);

            var tmp = checkList[index];
            checkList.RemoveAt(index);
            checkList.Insert(0, tmp);
        }

        instance = null;
        // The first format whose validator accepts the stream wins. A matching format later in the
        // list is never tried once an earlier one succeeds.
        foreach (var contentType in checkList)
        {
            if (contentType == ImageType.Gif && 
                GifImage.IsValid(stream))
            {
                instance = new GifImage(fileName, stream);
                break;
            }

            if (contentType == ImageType.Tiff &&
                TiffImage.IsValid(stream))
            {
                instance = new TiffImage(fileName, stream);
                break;
            }

            if (contentType == ImageType.Jpeg &&
                JpegImage.IsValid(stream))
            {
                instance = new JpegImage(fileName, stream);
                break;
            }

            if (contentType == ImageType.Png)
            {
                if (PngImage.IsValid(stream))
                {
                    instance = new PngImage(fileName, stream);
                    break;
                }
            }

            if (contentType == ImageType.Bmp &&
                BmpImage.IsValid(stream))
            {
                instance = new BmpImage(fileName, stream);
                break;
            }

            if (contentType == ImageType.Icon &&
                IconImage.IsValid(stream))
            {
                instance = new IconImage(fileName, stream);
                break;
            }

            if (contentType == ImageType.Svg)
            {
                // The SVG check reads the whole stream as text, so the position is put back before
                // the remaining probes or the constructor use it. The reader is not disposed,
                // because disposing a StreamReader also closes its underlying stream.
                var position = stream.Position;
                var text = new StreamReader(stream).ReadToEnd();
                stream.Position = position;

                if (SvgImage.IsValid(text))
                {
                    instance = new SvgImage(fileName, stream);
                    break;
                }
            }

            if (contentType == ImageType.Wmf &&
                WmfImage.IsValid(stream))
            {
                instance = new WmfImage(fileName, stream);
                break;
            }

            if (contentType == ImageType.Emf &&
                EmfImage.IsValid(stream))
            {
                instance = new EmfImage(fileName, stream);
                break;
            }
        }

        // External callers get no vector images: a vector match returns null just like no match at
        // all.
        if (instance == null || (instance.Type.IsVector && isExternal))
        {
            return null;
        }

        if (!instance.Type.IsVector && isExternal)
        {
            // The cast throws InvalidCastException if an external raster instance does not derive
            // from RasterImageResourceBase. The object returned is the same one.
            return (RasterImageResourceBase)instance;
        }

        return instance;
    }
}
