using System;

/// <summary>
/// Stores location data of a font table.
/// </summary>
internal sealed class FontInfo2
{
    #region Constructors

    /// <summary>
    /// Creates new instance of FontInfo2 class.
    /// </summary>
    public FontInfo2()
    {
        // The directory is created up front, so Table is non-null until a caller assigns null.
        this.table = new TableDirectory();
    }

    #endregion

    #region Fields

    /// <summary>
    /// Stores offset of the table in font.
    /// </summary>
    private Int64 offset;

    /// <summary>
    /// Stores name of the table.
    /// </summary>
    private String name;

    /// <summary>
    /// Stores table directory.
    /// </summary>
    private TableDirectory table;

    /// <summary>
    /// Stores length of the table.
    /// </summary>
    private Int64 length;

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets offset of the table in font.
    /// </summary>
    public Int64 Offset
    {
        get
        {
            return this.offset;
        }
        set
        {
            this.offset = value;
        }
    }

    /// <summary>
    /// Gets or sets name of the table.
    /// </summary>
    public String Name
    {
        get
        {
            return this.name;
        }
        set
        {
            this.name = value;
        }
    }

    /// <summary>
    /// Gets or sets table directory.
    /// </summary>
    public TableDirectory Table
    {
        get
        {
            return this.table;
        }
        set
        {
            this.table = value;
        }
    }

    /// <summary>
    /// Gets or sets length of the table.
    /// </summary>
    public Int64 Length
    {
        get
        {
            return this.length;
        }
        set
        {
            this.length = value;
        }
    }

    #endregion
}
