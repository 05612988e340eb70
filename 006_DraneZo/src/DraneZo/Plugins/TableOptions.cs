using System.Collections.Generic;

namespace DraneZo.Plugins {
 /// <summary>
 /// Represents plugin options for creating PDF from <see cref="DraneZo.Table"/>.
 /// </summary>
 public sealed class TableOptions : PdfGeneratorOptions {
  /// <summary>
  /// Holds the position used by the next AddTable. With no page set, tables go to the end.
  /// insertAfter starts as true.
  /// </summary>
  private readonly List<TableBuilder> tables;

  private int? pageNumber;

  private bool insertAfter = true;

  /// <summary>
  /// Initializes a new instance of the <see cref="TableOptions"/> class.
  /// </summary>
  public TableOptions() {
   tables = new List<TableBuilder>();
  }

  internal IEnumerable<TableBuilder> GetTables() {
   return tables;
  }

  /// <summary>
  /// Instructs the plugin to insert the table on a page specified by the <paramref name="page"/> argument.
  /// The <see cref="Table"/> object is placed on the top of the page.
  /// </summary>
  /// <param name="page">Page number where the table needs to be inserted.</param>
  /// <returns>A <see cref="TableOptions"/> instance of the plugin settings.</returns>
  /// <seealso cref="InsertPageBefore"/>
  public TableOptions InsertPageAfter(int page) {
   // Affects only tables added after this call.
   insertAfter = true;
   pageNumber = page;
   return this;
  }

  /// <summary>
  /// Instructs the plugin to insert the table before a page specified by the <paramref name="page"/> argument. 
  /// The <see cref="Table"/> object is placed on the top of a new blank page. It is not possible 
  /// to insert a table into existing pages, because that pages can not be modified by existing TableAbsorber class.
  /// </summary>
  /// <param name="page">Page number which the table needs to be inserted before.</param>
  /// <returns>A <see cref="TableOptions"/> instance of the plugin settings.</returns>
  /// <seealso cref="InsertPageAfter"/>
  public TableOptions InsertPageBefore(int page) {
   insertAfter = false;
   pageNumber = page;
   return this;
  }

  /// <summary>
  /// Adds a new table to the output PDF file.
  /// </summary>
  /// <returns>A <see cref="TableBuilder"/> instance associated with the new table.
  /// Use the <see cref="TableBuilder.AddRow"/> method to add rows to the new table. For each row define cells using <see cref="TableRowBuilder.AddCell"/> method.</returns>
  public TableBuilder AddTable() {
   TableBuilder tableBuilder = new TableBuilder(this);

   // Copied at creation, so InsertPageBefore(1).AddTable() followed by
   // InsertPageAfter(3).AddTable() gives two tables with different positions.
   tableBuilder.SetPageNumber(pageNumber);
   tableBuilder.SetInsertAfter(insertAfter);

   // Kept in insertion order; TableGenerator sorts them by page.
   tables.Add(tableBuilder);

   return tableBuilder;
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="TableOptions"/> class.
  /// </summary>
  /// <returns>A <see cref="TableOptions"/> instance.</returns>
  public static TableOptions Create() {
   return new TableOptions();
  }
 }
}
