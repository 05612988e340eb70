using System.Collections.Generic;

namespace DraneZo.LowCode;

/// <summary>
/// Represents the table builder. Use to add rows and paragraphs to tabels.
/// </summary>
public class TableBuilder
{
    private readonly List<TableRowBuilder> _rows;
    internal readonly TableOptions tableOptions;

    private int? _page;
    private bool _isForwards;

    internal TableBuilder(TableOptions tableOptions)
    {
        this.tableOptions = tableOptions;
        _rows = new List<TableRowBuilder>();
    }

    //конструктор для добавления строки в таблицу
    internal TableBuilder(TableBuilder tableBuilder)
    {
        tableOptions = tableBuilder.tableOptions;
        _rows = tableBuilder._rows;
    }

    internal IEnumerable<TableRowBuilder> GetRows() => _rows;
    /// <summary>
    /// Null means no target page; the table is then appended after the last page.
    /// </summary>
    internal int? GetInsertPage() => _page;
    internal void SetInsertPage(int? page) => _page = page;

    /// <summary>
    /// True places the table after the target page, false before it.
    /// </summary>
    internal bool GetInsertAfter() => _isForwards;
    internal void SetInsertAfter(bool value) => _isForwards = value;

    /// <summary>
    /// Adds a new row into table.
    /// </summary>
    /// <returns>.</returns>
    public virtual TableRowBuilder AddRow()
    {
        // The row is appended to the shared list, so rows come out in call order.
        TableRowBuilder tableRowBuilder = new TableRowBuilder(this);
        _rows.Add(tableRowBuilder);
        return tableRowBuilder;
    }

    /// <summary>
    /// Adds a new registered table into document.
    /// </summary>
    /// <returns>.</returns>
    public TableBuilder AddTable() => tableOptions.AddTable();

    /// <summary>
    ///  Inserts the table as a new page after the indicated page number.
    /// </summary>
    /// <param name="page">.</param>
    public TableOptions InsertPageAfter(int page) => tableOptions.InsertPageAfter(page);

    /// <summary>
    /// Inserts the table as a new page before the indicated page number.
    /// </summary>
    /// <param name="page">.</param>
    public TableOptions InsertPageBefore(int page) => tableOptions.InsertPageBefore(page);

    /// <summary>
    /// Implicitly converts <see cref="TableBuilder"/> to <see cref="TableOptions"/>.
    /// </summary>
    /// <param name="builder">The managed table builder.</param>
    public static implicit operator TableOptions(TableBuilder builder) => builder.tableOptions;
}
