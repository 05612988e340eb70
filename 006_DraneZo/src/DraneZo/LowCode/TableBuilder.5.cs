using System.Collections.Generic;

namespace DraneZo.LowCode;

/// <summary>
/// Context for <see cref="TableOptions"/> allowing to create chains of table cells
/// </summary>
public class TableBuilder
{
    private readonly List<TableRowBuilder> _rows;

    internal readonly TableOptions options;

    private int? _insertPage;
    private bool _insertAfter;

    internal TableBuilder(TableOptions options)
    {
        this.options = options;
        _rows = new List<TableRowBuilder>();
    }

    /// <summary>
    /// Shares the options and the row list with the given builder, so row and cell contexts append
    /// to the same table. The page position is not copied; only the builder stored in TableOptions
    /// carries it.
    /// </summary>
    internal TableBuilder(TableBuilder builder)
    {
        options = builder.options;
        _rows = builder._rows;
    }

    internal IEnumerable<TableRowBuilder> GetRows()
    {
        return _rows;
    }

    internal int? GetPageIndex()
    {
        return _insertPage;
    }

    internal void SetPageIndex(int? value)
    {
        _insertPage = value;
    }

    internal bool IsInsertAfter()
    {
        return _insertAfter;
    }

    internal void SetInsertAfter(bool value)
    {
        _insertAfter = value;
    }

    /// <summary>
    /// Adds a new row to the table
    /// </summary>
    /// <returns><see cref="TableRowBuilder"/> context instance</returns>
    public virtual TableRowBuilder AddRow()
    {
        TableRowBuilder table = new TableRowBuilder(this);
        _rows.Add(table);
        return table;
    }

    /// <summary>
    /// Adds a new table
    /// </summary>
    /// <returns><see cref="TableBuilder"/> context instance</returns>
    public TableBuilder AddTable()
    {
        // Starts a separate table that takes the page position currently set on the options.
        return options.AddTable();
    }

    /// <summary>
    /// Adds a table after the specified page of the resulting document
    /// </summary>
    /// <param name="page">Page number to which the table should be added</param>
    /// <returns><see cref="TableOptions"/> options instance</returns>
    public TableOptions InsertPageAfter(int page)
    {
        // Changes the position on the shared options only, so it applies to tables added
        // afterwards. This table keeps the position it got when it was created.
        return options.InsertPageAfter(page);
    }

    /// <summary>
    /// Adds a table before the specified page of the resulting document
    /// </summary>
    /// <param name="page">Page number to place the table</param>
    /// <returns><see cref="TableOptions"/> options instance</returns>
    public TableOptions InsertPageBefore(int page)
    {
        return options.InsertPageBefore(page);
    }

    /// <summary>
    /// Converts <see cref="TableBuilder"/> instance to <see cref="TableOptions"/>
    /// </summary>
    /// <param name="builder">Table builder instance</param>
    public static implicit operator TableOptions(TableBuilder builder)
    {
        return builder.options;
    }
}
