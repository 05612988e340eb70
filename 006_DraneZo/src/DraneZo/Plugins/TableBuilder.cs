using System.Collections.Generic;

namespace DraneZo.Plugins
{
  /// <summary>
  /// Represents user-defined builder for the single <see cref="DraneZo.Table"/>.
  /// </summary>
  public class TableBuilder
  {
    /// <summary>
    /// Each table keeps the page number and insert flag that its options held when the table was
    /// added. Later InsertPage calls do not move it.
    /// </summary>
    private readonly List<TableRowBuilder> rows;

    internal readonly TableOptions options;

    private int? pageNumber;

    private bool insertAfter;

    internal TableBuilder(TableOptions options)
    {
      this.options = options;
      rows = new List<TableRowBuilder>();
    }

    /// <summary>
    /// Row builders derive from this class and come through here. Options and the row list are
    /// shared; pageNumber and insertAfter keep their defaults of null and false.
    /// </summary>
    internal TableBuilder(
    TableBuilder builder)
    {
      options = builder.options;
      // The same list instance is shared, so rows added through a derived builder end up in the
      // owning table.
      rows = builder.rows;
    }

    internal IEnumerable<TableRowBuilder>
    GetRows()
    {
      return rows;
    }

    internal int? GetPageNumber()
    {
      return pageNumber;
    }

    internal void SetPageNumber(int? page)
    {
      pageNumber = page;
    }

    internal bool IsInsertAfter()
    {
      return insertAfter;
    }

    internal void SetInsertAfter(bool isPageInserted)
    {
      insertAfter = isPageInserted;
    }

    /// <summary>
    /// Adds a new row to the table.
    /// </summary>
    /// <returns>A <see cref="TableRowBuilder"/> instance associated with the new row.</returns>
    public virtual TableRowBuilder AddRow()
    {
      TableRowBuilder addedRow =
      new TableRowBuilder(this);

      rows.Add(addedRow);

      return addedRow;
    }

    /// <summary>
    /// Adds a new table to the output PDF file.
    /// </summary>
    /// <returns>A <see cref="TableBuilder"/> instance associated with the new table.</returns>
    public TableBuilder AddTable()
    {
      // Goes to the shared options, so the new table takes the current page settings and is added
      // after this one.
      return options.AddTable();
    }

    /// <summary>
    /// Instructs the plugin to insert the table on a page specified by the <paramref name="page"/> argument.
    /// The <see cref="DraneZo.Table"/> object is placed on the top of the page.
    /// </summary>
    /// <param name="page">Page number where the table needs to be inserted.</param>
    /// <returns>A <see cref="TableOptions"/> instance of the plugin settings.</returns>
    /// <seealso cref="InsertPageBefore"/>
    public TableOptions InsertPageAfter(
    int page)
    {
      // Changes the position only for tables added after this call; this table keeps its own
      // position. The chain continues on the options.
      return options.InsertPageAfter(page);
    }

    /// <summary>
    /// Instructs the plugin to insert the table before a page specified by the <paramref name="page"/> argument. 
    /// The <see cref="DraneZo.Table"/> object is placed on the top of a new blank page. It is not possible 
    /// to insert a table into existing pages, because that pages can not be modified by existing TableAbsorber class.
    /// </summary>
    /// <param name="page">Page number which the table needs to be inserted before.</param>
    /// <returns>A <see cref="TableOptions"/> instance of the plugin settings.</returns>
    /// <seealso cref="InsertPageAfter"/>
    public TableOptions InsertPageBefore(
    int page)
    {
      return options.InsertPageBefore(page);
    }

    /// <summary>
    /// Provides the implicit type conversion from the <see cref="TableBuilder"/> to the <see cref="TableOptions"/> instance for PDF generation.
    /// </summary>
    /// <param name="builder">A <see cref="TableBuilder"/> instance.</param>
    /// <returns>A <see cref="TableOptions"/> instance associated with the <see cref="TableBuilder"/>.</returns>
    public static implicit operator TableOptions(TableBuilder builder)
    {
      // Lets a builder chain be passed where TableOptions is expected. A null builder throws
      // NullReferenceException.
      return builder.options;
    }
  }
}
