/*
 * Keeps an image file name, a settable storage name and a stream that starts as an empty
 * MemoryStream, plus an index built from the file name. SaveTo copies the whole stream to a new
 * file; GetContent looks an image name up in the index and returns its text, a direct value or a
 * path resolved against the stored file name.
 */
using System;
using System.IO;

/// <summary>
/// Class which represents ImageLink object.
/// </summary>
internal sealed class PartEntry
{
    private readonly string imageFilename;
    private string storagePath;
    private Stream storageStream;
    private readonly fou imageLinkIndex;
    public PartEntry(string imageFilename, string storagePath)
    {
        NumberConverter.ctxr(imageFilename, StringTable5.Lookup(-845000194));
        this.imageFilename = imageFilename;
        this.storagePath = storagePath;
        storageStream = new MemoryStream();
        imageLinkIndex = new fou(imageFilename);
    }

    /// <summary>
    /// Method to keep image into target file.
    /// </summary>
    /// <param name="filenameWithPath">Set output filename at Target File location.</param>
    public void SaveTo(string filenameWithPath)
    {
        Stream fileStream = File.Create(filenameWithPath);
        try
        {
            // Rewinds first so the copy starts at byte zero even after earlier writes left the
            // position at the end.
            storageStream.Position = 0;
            Stream sourceStream = storageStream;
            Stream targetStream = fileStream;
            NumberConverter.ctxh(sourceStream, targetStream);
            storageStream.Position = 0;
        }
        finally
        {
            // Both streams are closed even if the copy throws, so the stored stream cannot be read
            // again after SaveTo unless SetStream replaces it.
            fileStream.Close();
            storageStream.Close();
        }
    }

    /// <summary>
    /// The parameter shadows the field: the lookup uses the name passed in, while ResolvePath
    /// resolves against the stored file name. A name rejected by ctxn or missing from the index
    /// yields an empty string.
    /// </summary>
    public string GetContent(string imageFilename)
    {
        if (!NumberConverter.ctxn(imageFilename))
        {
            return string.Empty;
        }
        tem imageInfo = imageLinkIndex.bohd(imageFilename);

        if (imageInfo == null)
        {
            return string.Empty;
        }

        if (imageInfo.faso())
        {
            string text = imageInfo.fasn();
            if (text.StartsWith(StringTable5.Lookup(-845000305)))
            {
                text = text.Replace(StringTable5.Lookup(-845000305), string.Empty);
                text = jhd.chny(text);
            }
            return text;
        }
        if (jhd.chnv(imageInfo.fasn()))
        {
            return imageInfo.fasn();
        }
        // Reached only when faso is false, so the exception in ResolvePath is not raised from
        // here.
        return ResolvePath(imageInfo);
    }

    /// <summary>
    /// Method to get AbsolutePath from RelativePath.
    /// </summary>
    /// <param name="imageInfo">Current ImageFileInfo</param>
    /// <returns>Absolute Path of ImageFile</returns>
    public string ResolvePath(tem imageInfo)
    {
        if (imageInfo.faso())
        {
            throw new InvalidOperationException(StringTable5.Lookup(-845000304));
        }
        return lfl.csgq(this.imageFilename, imageInfo.fasn());
    }

    internal string GetPath()
    {
        return imageFilename;
    }

    internal string GetExtension()
    {
        // "photo.png" gives "png"; a name without an extension gives an empty string.
        return Path.GetExtension(imageFilename).TrimStart(new char[] { '.' });
    }

    internal string GetName()
    {
        return storagePath;
    }

    internal void SetName(string value)
    {
        storagePath = value;
    }

    internal Stream GetStream()
    {
        return storageStream;
    }

    internal void SetStream(Stream value)
    {
        storageStream = value;
    }

    public MemoryStream ToMemoryStream()
    {
        return NumberConverter.ctxi(storageStream);
    }

    internal fou GetResolver()
    {
        return imageLinkIndex;
    }
}
