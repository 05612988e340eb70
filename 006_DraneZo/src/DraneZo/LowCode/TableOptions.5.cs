using System.Collections.Generic;

namespace DraneZo.LowCode;

/// <summary>
/// Provides options for adding a table
/// </summary>
public sealed class TableOptions : PdfGeneratorOptions
{
    private readonly List<TableBuilder> _rows;

    private int? _insertPage;
    /// <summary>
    /// Only takes effect once a page is set; until then tables are appended at the end.
    /// </summary>
    private bool _insertAfter = true;

    /// <summary>
    /// Initializes a new instance of the <see cref="TableOptions"/> class
    /// </summary>
    public TableOptions()
    {
        _rows = new List<TableBuilder>();
    }

    internal IEnumerable<TableBuilder> GetTableBuilders()
    {
        return _rows;
    }

    /// <summary>
    /// Adds the table after the specified page of the resulting PDF document
    /// </summary>
    /// <param name="page">Page number after which the table should be added</param>
    /// <returns><see cref="TableOptions"/> instance</returns>
    public TableOptions InsertPageAfter(int page)
    {
        // Affects only tables added after this call, and stays in force for them until changed.
        _insertAfter = true;
        _insertPage = page;

        return this;
    }

    /// <summary>
    /// Adds the table before the specified page of the resulting PDF document
    /// </summary>
    /// <param name="page">Page number before which the table should be added</param>
    /// <returns><see cref="TableOptions"/> instance</returns>
    public TableOptions InsertPageBefore(int page)
    {
        _insertAfter = false;
        _insertPage = page;

        return this;
    }

    /// <summary>
    /// Adds a table
    /// </summary>
    /// <returns><see cref="TableBuilder"/> context instance</returns>
    public TableBuilder AddTable()
    {
        TableBuilder builder = new TableBuilder(this);
        // The position is captured now, so later InsertPage calls do not move this table.
        builder.SetPageIndex(_insertPage);
        builder.SetInsertAfter(_insertAfter);

        _rows.Add(builder);
        return builder;
    }

    /// <summary>
    /// Creates a new <see cref="TableOptions"/> instance
    /// </summary>
    /// <returns><see cref="TableOptions"/> instance</returns>
    public static TableOptions Create()
    {
        return new TableOptions();
    }
}
