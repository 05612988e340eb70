/*
 * Holds per-page values. A list of rectangles and a page index are public fields. Title, author,
 * area, caption, scale, row and column counts, timestamped items, creation time, notes and an
 * optional threshold sit behind get/set pairs. Setters store values as given, without validation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class PageSummary
{
    /// <summary>
    /// Public and never initialized here, so it stays null until a caller assigns a list.
    /// </summary>
    public List<RectangleF> Rectangles;
    public int PageIndex;
    private string title;
    private string author;
    private RectangleF area;
    private string caption;
    private double scale;
    private int rows;
    private int columns;
    /// <summary>
    /// Null until SetItems is called. GetItems returns the stored list itself, so changes made
    /// through it show up here.
    /// </summary>
    private List<LabeledTimestamp> items;
    /// <summary>
    /// Defaults to DateTime.MinValue until set.
    /// </summary>
    private DateTime created;
    private string notes;
    /// <summary>
    /// Nullable. Null, the default, means no threshold has been set, which differs from 0.
    /// </summary>
    private double? threshold;

    public PageSummary()
    {
    }

    public string GetTitle()
    {
        return this.title;
    }

    public void SetTitle(string value)
    {
        this.title = value;
    }

    public string GetAuthor()
    {
        return this.author;
    }

    public void SetAuthor(string value)
    {
        this.author = value;
    }

    public RectangleF GetArea()
    {
        return this.area;
    }

    public void SetArea(RectangleF value)
    {
        this.area = value;
    }

    public string GetCaption()
    {
        return this.caption;
    }

    public void SetCaption(string value)
    {
        this.caption = value;
    }

    public double GetScale()
    {
        return this.scale;
    }

    public void SetScale(double value)
    {
        this.scale = value;
    }

    public int GetRows()
    {
        return this.rows;
    }

    public void SetRows(int value)
    {
        this.rows = value;
    }

    public int GetColumns()
    {
        return this.columns;
    }

    public void SetColumns(int value)
    {
        this.columns = value;
    }

    internal List<LabeledTimestamp> GetItems()
    {
        return this.items;
    }

    internal void SetItems(List<LabeledTimestamp> value)
    {
        this.items = value;
    }

    public DateTime GetCreated()
    {
        return this.created;
    }

    public void SetCreated(DateTime value)
    {
        this.created = value;
    }

    public string GetNotes()
    {
        return this.notes;
    }

    public void SetNotes(string value)
    {
        this.notes = value;
    }

    public double? GetThreshold()
    {
        return this.threshold;
    }

    public void SetThreshold(double? value)
    {
        this.threshold = value;
    }
}
