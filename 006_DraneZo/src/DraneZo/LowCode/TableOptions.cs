using System.Collections.Generic;

namespace DraneZo.LowCode;

/// <summary>
/// Represents the options of the table generator.
/// </summary>
public sealed class TableOptions : PdfGeneratorOptions
{
    private readonly List<TableBuilder> _queue;
    private int? _page;
    /// <summary>
    /// Defaults to true, but it matters only once a page is set; with no page, tables are appended.
    /// </summary>
    private bool _isForwards = true;

    /// <summary>
    /// Initializes a new instance of the <see cref="TableOptions"/> class.
    /// </summary>
    public TableOptions()
    {
        _queue = new List<TableBuilder>();
    }

    /// <summary>
    /// Gives the live list in registration order; sorting is done by the generator.
    /// </summary>
    internal IEnumerable<TableBuilder> GetTableBuilders() => _queue;

    /// <summary>
    ///  Inserts the table as a new page after the indicated page number.
    /// </summary>
    /// <param name="page">.</param>
    public TableOptions InsertPageAfter(int page)
    {
        _isForwards = true;
        _page = page;
        return this;
    }


    /// <summary>
    /// Inserts the table as a new page before the indicated page number.
    /// </summary>
    /// <param name="page">.</param>
    public TableOptions InsertPageBefore(int page)
    {
        _isForwards = false;
        _page = page;
        return this;
    }

    /// <summary>
    /// Adds a new registered table into document.
    /// </summary>
    /// <returns>.</returns>
    public TableBuilder AddTable()
    {
        TableBuilder tableBuilder = new TableBuilder(this);
        // Page and direction are copied at AddTable time; calling InsertPage* later changes only
        // tables added afterwards.
        tableBuilder.SetInsertPage(_page);
        tableBuilder.SetInsertAfter(_isForwards);
        _queue.Add(tableBuilder);
        return tableBuilder;
    }

    /// <summary>
    /// Creates new instance of <see cref="TableOptions" />.
    /// </summary>
    /// <returns>an instance of <see cref="TableOptions" />.</returns>
    public static TableOptions Create() => new();
}
