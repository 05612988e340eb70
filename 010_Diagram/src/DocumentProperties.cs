/*
 * Holds a document's descriptive metadata, nine text fields and three timestamps, as plain mutable
 * state with no validation. Each value has a pair of overloaded methods: the one without
 * parameters returns the field, and the one taking a value overwrites it. Reads and writes can
 * therefore come in any order, and a read before any write returns the initial value. Nothing is
 * copied, trimmed or checked, so null or empty strings and any DateTime pass through unchanged.
 */
using System;

internal sealed class DocumentProperties
{
    /// <summary>
    /// Every text field stays null until its setter runs, so callers that format these values must
    /// handle null.
    /// </summary>
    private string title;

    private string subject;

    private string author;

    private string keywords;

    private string comments;

    private string category;

    private string manager;

    private string company;

    private string version;

    /// <summary>
    /// The three timestamps start at DateTime.MinValue rather than at a current time, so an unset
    /// date reads back as that minimum.
    /// </summary>
    private DateTime createdOn = DateTime.MinValue;

    private DateTime modifiedOn = DateTime.MinValue;

    private DateTime printedOn = DateTime.MinValue;

    public DocumentProperties()
    {
    }

    public string Title()
    {
        return this.title;
    }

    public void Title(string value)
    {
        this.title = value;
    }

    public string Subject()
    {
        return this.subject;
    }

    public void Subject(string value)
    {
        this.subject = value;
    }

    public string Author()
    {
        return this.author;
    }

    public void Author(string value)
    {
        this.author = value;
    }

    public string Keywords()
    {
        return this.keywords;
    }

    public void Keywords(string value)
    {
        this.keywords = value;
    }

    public string Comments()
    {
        return this.comments;
    }

    public void Comments(string value)
    {
        this.comments = value;
    }

    public string Category()
    {
        return this.category;
    }

    public void Category(string value)
    {
        this.category = value;
    }

    public string Manager()
    {
        return this.manager;
    }

    public void Manager(string value)
    {
        this.manager = value;
    }

    public string Company()
    {
        return this.company;
    }

    public void Company(string value)
    {
        this.company = value;
    }

    public string Version()
    {
        return this.version;
    }

    public void Version(string value)
    {
        this.version = value;
    }

    public DateTime CreatedOn()
    {
        return this.createdOn;
    }

    public void CreatedOn(DateTime value)
    {
        this.createdOn = value;
    }

    public DateTime ModifiedOn()
    {
        return this.modifiedOn;
    }

    public void ModifiedOn(DateTime value)
    {
        this.modifiedOn = value;
    }

    public DateTime PrintedOn()
    {
        return this.printedOn;
    }

    public void PrintedOn(DateTime value)
    {
        this.printedOn = value;
    }
}
