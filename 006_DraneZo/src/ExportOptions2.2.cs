/*
 * A mutable holder for export settings: document metadata (title, author, subject and creation
 * date), page setup, style, compression and a target stream. Construction creates the drawing
 * document and turns compression on; every other value stays at its default until a setter is
 * called.
 */
using System;
using System.IO;

internal sealed class ExportOptions2
{
    private IDrawingFactory _document;
    private IResolver2 _pageSetup;
    private IFactory2 _style;
    private string _title;
    private string _author;
    private string _subject;
    /// <summary>
    /// Internal field with no accessor pair, so callers assign the output stream directly.
    /// </summary>
    internal Stream OutputStream;
    private bool _compressed;
    /// <summary>
    /// DateTime.MinValue marks a creation date that has not been set.
    /// </summary>
    private DateTime _createdDate = DateTime.MinValue;

    /// <summary>
    /// Every instance starts with a document from DocumentFactory.Create and with compression
    /// enabled.
    /// </summary>
    public ExportOptions2()
    {
        _document = DocumentFactory.Create();
        SetCompressed(true);
    }

    public string GetAuthor()
    {
        return _author;
    }

    public void SetAuthor(string value)
    {
        _author = value;
    }

    internal IDrawingFactory GetDocument()
    {
        return _document;
    }

    internal void SetDocument(IDrawingFactory value)
    {
        _document = value;
    }

    public string GetTitle()
    {
        return _title;
    }

    public void SetTitle(string value)
    {
        _title = value;
    }

    public IResolver2 GetPageSetup()
    {
        return _pageSetup;
    }

    public void SetPageSetup(IResolver2 value)
    {
        _pageSetup = value;
    }

    public IFactory2 GetStyle()
    {
        return _style;
    }

    public void SetStyle(IFactory2 value)
    {
        _style = value;
    }

    public string GetSubject()
    {
        return _subject;
    }

    public void SetSubject(string value)
    {
        _subject = value;
    }

    public bool IsCompressed()
    {
        return _compressed;
    }

    public void SetCompressed(bool value)
    {
        _compressed = value;
    }

    public DateTime GetCreatedDate()
    {
        return _createdDate;
    }

    public void SetCreatedDate(DateTime value)
    {
        _createdDate = value;
    }
}
