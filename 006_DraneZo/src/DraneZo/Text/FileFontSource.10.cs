using System;

namespace DraneZo.Text;

/// <summary>
///     Represents file font source
/// </summary>
public sealed class FileFontSource : FontSource
{
    private string filePath;

    private ConvertedValue[] fonts;

    /// <summary>
    ///     Initializes a new instance of the <see cref="FileFontSource"/> class.
    /// </summary>
    /// <param name="filePath">Font file path.</param>
    public FileFontSource(string filePath)
    {
        this.filePath = filePath;
    }

    /// <summary>
    ///     Gets or sets a file path.
    /// </summary>
    public string FilePath
    {
        get
        {
            return filePath;
        }

        set
        {
            filePath = value;
            fonts = null;
        }
    }

    internal override ConvertedValue[] LoadFonts()
    {
        ConvertedValue[] result;
        try
        {
            // The file is read only on the first successful call, and later calls return the same
            // cached array.
            if (fonts == null)
            {
                fonts = new[] { ConvertedValue.FromFile(FilePath, IStyleRef.TTF) };
            }

            result = fonts;
        }
        catch (Exception)
        {
            // A failed load is not cached, so the next call tries the file again. The caller gets
            // an empty array instead of an exception.
            result = new ConvertedValue[0];
        }

        return result;
    }

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        if (obj is FileFontSource)
        {
            // Paths are compared as exact, case-sensitive strings.
            return ((FileFontSource)obj).FilePath == FilePath;
        }

        return base.Equals(obj);
    }
}
