/*
 * Holds an image and an optional size for an image field. LoadImage checks the path, then fills
 * Image from the file.
 */
using System;
using System.Drawing;
using System.IO;
using Galnoras.Assembly;

internal sealed class ImageFieldOptions : FieldDescriptorBase
{
    private Image image;
    private Size? size;

    public ImageFieldOptions(FieldBase field)
        : base(field)
    {
    }

    public Image Image
    {
        get { return image; }
        set { image = value; }
    }

    public Size? Size
    {
        get { return size; }
        set { size = value; }
    }

    /// <summary>
    /// Loads the image from the given file.
    /// </summary>
    /// <param name="path">The image file path.</param>
    public void LoadImage(string path)
    {
        // Null and empty paths are rejected before the disk is touched, and a missing file raises
        // FileNotFoundException, which carries the path.
        if (string.IsNullOrEmpty(path))
        {
            throw new ArgumentNullException(StringResolver.DecodeString(-573985976), StringResolver.DecodeString(-573986127));
        }
        if (!File.Exists(path))
        {
            throw new FileNotFoundException(StringResolver.DecodeString(-573986160), path);
        }
        // Image.FromFile keeps the file locked for as long as the loaded image is alive.
        this.Image = System.Drawing.Image.FromFile(path);
    }
}
