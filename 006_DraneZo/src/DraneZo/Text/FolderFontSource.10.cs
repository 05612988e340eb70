using System;

namespace DraneZo.Text;

/// <summary>
///     Represents folder font source.
/// </summary>
public sealed class FolderFontSource : FontSource
{
    private string folderPath;

    /// <summary>
    ///     Initializes a new instance of the <see cref="FolderFontSource"/> class.
    /// </summary>
    /// <param name="folderPath">Folder path.</param>
    public FolderFontSource(string folderPath)
    {
        this.folderPath = folderPath;
    }

    /// <summary>
    ///     Gets or sets folder path.
    /// </summary>
    public string FolderPath
    {
        get
        {
            return folderPath;
        }

        set
        {
            folderPath = value;
        }
    }

    internal override ConvertedValue[] LoadFonts()
    {
        try
        {
            // Nothing is cached, so every call loads the folder again.
            return new FontFolder(FolderPath).LoadFonts();
        }
        catch (Exception)
        {
            // Any exception yields an empty array, so callers never see a load failure.
            return new ConvertedValue[0];
        }
    }

    /// <inheritdoc/>
    public override bool Equals(object obj)
    {
        if (obj is FolderFontSource)
        {
            // Paths are compared as exact, case-sensitive strings.
            return ((FolderFontSource)obj).FolderPath == FolderPath;
        }

        return base.Equals(obj);
    }
}
