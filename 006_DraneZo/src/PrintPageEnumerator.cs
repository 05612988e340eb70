/*
 * Walks a document's pages for printing, serving as both the enumerable and its own enumerator, so
 * every GetEnumerator call shares one position. PrintPages must run before iteration: it fixes the
 * start and end pages and sets the offset to -1, so the first MoveNext lands on the start page.
 * The document is disposed only when this object opened it from a file name or a stream.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using DraneZo;
using DraneZo.Printing;

#nullable enable

internal sealed class PrintPageEnumerator : IPageEnumerator, IEnumerable<Page>, IEnumerable, IEnumerator<Page>, IEnumerator, IDisposable
{
  internal readonly Document document;
  private readonly bool ownsDocument;
  private PrintRange printRange;
  private int startPage;
  private int endPage;
  private int offset;

  internal PrintPageEnumerator(Document document)
  {
    this.document = document;
    this.ownsDocument = false;
  }

  internal PrintPageEnumerator(string fileName, string password)
  {
    this.document = new Document(fileName, password);
    this.ownsDocument = true;
  }

  internal PrintPageEnumerator(Stream stream, string password)
  {
    this.document = new Document(stream, password);
    this.ownsDocument = true;
  }

  [SpecialName]
  public int GetPageCount() => this.startPage + this.offset;

  [SpecialName]
  public int GetCurrentIndex()
  {
    switch (this.printRange)
    {
      case PrintRange.AllPages:
        return this.document.Pages.Count;
      case PrintRange.SomePages:
        return this.endPage - this.startPage + 1;
      case PrintRange.CurrentPage:
        return 1;
      default:
        return this.document.Pages.Count;
    }
  }

  public void PrintPages(PrintRange range, int startPage, int endPage)
  {
    this.printRange = range;
    switch (range)
    {
      case PrintRange.AllPages:
        this.startPage = 1;
        this.endPage = this.document.Pages.Count;
        break;
      case PrintRange.Selection:
      case PrintRange.SomePages:
        this.startPage = startPage;
        this.endPage = endPage;
        break;
      case PrintRange.CurrentPage:
        this.startPage = startPage;
        this.endPage = this.startPage;
        break;
      default:
        throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580946622), range, null);
    }
    // The start is raised to at least 1, but the end is kept as given, even past the last page.
    if (this.startPage < 1)
      this.startPage = 1;
    this.offset = -1;
    // The document's before-printing action, if there is one, runs on each PrintPages call.
    if (this.document.Actions.BeforePrinting == null)
      return;
    this.document.Actions.BeforePrinting.ProcessPath(this.document);
  }

  public void Dispose()
  {
    if (this.document != null && this.ownsDocument)
      this.document.Dispose();
  }

  public IEnumerator<Page> GetEnumerator() => this;

  IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();

  public bool MoveNext()
  {
    ++this.offset;
    // With start 3, end 4, and offset starting at -1, the calls give offsets 0 and 1, which return
    // true, and then 2, which returns false.
    return this.startPage + this.offset <= this.endPage;
  }

  public void Reset() => this.offset = -1;

  object IEnumerator.Current => this.Current;

  /// <summary>
  /// Passes startPage plus offset to GetPageAt, so start 3 with offset 1 asks for page 4.
  /// </summary>
  public Page Current => this.document.Pages.GetPageAt(this.startPage + this.offset);
}
