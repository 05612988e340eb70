using System;
using System.Collections.Generic;
using GalnoRas.Editor.HtmlCss.Resources.Fonts;

/// <summary>
/// Loads web fonts of the document.
/// </summary>
internal static class FontResourceLoader
{
    #region Fields

    private static readonly List<FontType> FontFormats = new List<FontType>() { FontType.Otf, FontType.Ttf, FontType.Eot, FontType.Woff, FontType.Woff2 };

    #endregion

    #region Methods

    /// <summary>
    /// Creates an intance of <see cref="FontResourceBase"/> class from an external font at <paramref name="path"/>.
    /// </summary>
    /// <param name="path">File path of the font.</param>
    /// <returns><see cref="FontResourceBase"/> instance or <c>null</c> if <paramref name="path"/> does not exists.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="path"/> is <c>null</c>.</exception>
    /// <exception cref="ArgumentException"><paramref name="path"/> is not a correct file path.</exception>
    /// <exception cref="InvalidOperationException">Font at <paramref name="path"/> has wrong type or corrupted.</exception>
    internal static FontResourceBase LoadFontFile(string path)
    {
        if (path == null)
            throw new ArgumentNullException("path");
        if (!PathChecks.IsValidPath(path))
            throw new ArgumentException("Path is not a correct file path.", "path");
        System.IO.FileInfo file = new System.IO.FileInfo(path);
        if (file.Exists == false)
            return null;

        // name of the font file equals to font name default
        string fontName = file.Name;
        System.IO.FileStream fileStream = file.OpenRead();
        FontResourceBase result = null;
        try
        {
            result = FontResourceLoader.LoadFontFromStream(fileStream, fontName, FontType.Undefined);
        }
        finally
        {
            if (result == null)
                fileStream.Close();
        }
        return result;
    }

    /// <summary>
    /// Creates an instance of <see cref="FontResourceBase"/> from an external font at <paramref name="path"/> with specified <paramref name="name"/> of the font.
    /// </summary>
    /// <param name="path">File path of the font.</param>
    /// <param name="name">Name of the font.</param>
    /// <param name="fontType">Font format type.</param>
    /// <returns><see cref="FontResourceBase"/> instance or <c>null</c> if the font was not recognized.</returns>
    /// <exception cref="ArgumentException"><paramref name="path"/> is <c>null</c> or blank or <paramref name="name"/> is blank.</exception>
    /// <exception cref="ArgumentNullException"><paramref name="name"/> is <c>null</c>.</exception>
    /// <exception cref="InvalidOperationException">Font at <paramref name="path"/> has wrong type or corrupted.</exception>
    internal static FontResourceBase LoadFontFromPath(string path, string name, FontType fontType)
    {
        if (StringHelpers.IsBlank(path))
            throw new ArgumentException("Path cannot be null or empty.", "path");
        if (name == null)
            throw new ArgumentNullException("name");
        if (StringHelpers.IsBlank(name))
            throw new ArgumentException("Name cannot be null or empty.", "name");

        // load file into array
        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        Base64Images.WriteBase64(path, stream, true);

        FontResourceBase result = LoadFontFromStream(stream, name, fontType);
        if (result == null)
            stream.Close();
        return result;
    }

    /// <summary>
    /// Creates an intance of <see cref="FontResourceBase"/> class from the provided <paramref name="stream"/> of the specified <paramref name="name"/> name.
    /// </summary>
    /// <param name="stream">Valid font stream with positive length.</param>
    /// <param name="name">Name of the font that also keeps last known file format name.</param>
    /// <param name="fontType">Font format type.</param>
    /// <returns><see cref="FontResourceBase"/> instance that was initialized with the contents of the <c>stream</c>.</returns>
    /// <exception cref="ArgumentException"><paramref name="name"/> is blank.</exception>
    /// <exception cref="ArgumentNullException"><paramref name="name"/> is <c>null</c>.</exception>
    /// <exception cref="InvalidOperationException">Font at <paramref name="stream"/> has wrong type.</exception>
    internal static FontResourceBase LoadFontFromStream(System.IO.Stream stream, string name, FontType fontType)
    {
        StreamValidator.ValidateReadable(stream, false);

        if (name == null)
            throw new ArgumentNullException("name");
        if (StringHelpers.IsBlank(name))
            throw new ArgumentException(string.Format("Value of the argument \"{0}\" cannot be null or empty.", "name"), "name");

        FontType actualType = fontType;
        if (fontType == FontType.Undefined)
            actualType = FontType.ParseFromFilenameWithExtension(name);

        List<FontType> allTypes = CollectionHelpers.ToList(FontFormats);

        // move the custom format (if provided) to the top and 
        // put regular "ttf" at the bottom
        if (actualType != FontType.Undefined)
        {
            if (allTypes.Contains(actualType) == false)
                throw new InvalidOperationException(string.Format("Selected type \"{0}\" of the font named \"{1}\" is not available to this runtime, it can be one of the following values: {2}.", actualType.FormalName, name, fontType.FormalName));
            int index = allTypes.IndexOf(actualType);
            FontType custom = allTypes[index];
            allTypes.RemoveAt(index);
            allTypes.Insert(0, custom);

            int ttfIndex = allTypes.IndexOf(FontType.Ttf);
            allTypes.RemoveAt(ttfIndex);
            allTypes.Add(FontType.Ttf);
        }

        FontResourceBase result = null;
        foreach (FontType type in allTypes)
        {
            if (type == FontType.Woff)
            {
                if (WoffFont.IsValid(stream))
                {
                    result = new WoffFont(name, stream);
                    break;
                }
            }
            if (type == FontType.Woff2)
            {
                if (Woff2Font.IsValid(stream))
                {
                    result = new Woff2Font(name, stream);
                    break;
                }
            }
            if (type == FontType.Eot)
            {
                if (EotFont.IsValid(stream))
                {
                    result = new EotFont(name, stream);
                    break;
                }
            }
            if (type == FontType.Otf)
            {
                if (OtfFont.IsValid(stream))
                {
                    result = new OtfFont(name, stream);
                    break;
                }
            }
            if (type == FontType.Ttf)
            {
                if (TtfFont.IsValid(stream))
                {
                    result = new TtfFont(name, stream);
                    break;
                }
            }
        }
        return result;
    }
    #endregion
}
