/*
 * Holds descriptive text tags and three timestamps for one record as plain mutable fields with
 * getters and setters; no value is checked, trimmed or normalized on the way in or out.
 */
using System;

internal sealed class RecordMetadata2
{
    /// <summary>
    /// Text tags start null and stay null until a setter is called.
    /// </summary>
    private string title;
    private string artist;
    private string album;
    private string genre;
    private string composer;
    private string publisher;
    private string copyright;
    private string comment;
    private string language;
    /// <summary>
    /// Stored as the caller's text, with no format check.
    /// </summary>
    private string isrc;
    /// <summary>
    /// Timestamps start at DateTime.MinValue, so a caller can compare against it to tell that no
    /// date was ever set.
    /// </summary>
    private DateTime createdAt = DateTime.MinValue;
    private DateTime updatedAt = DateTime.MinValue;
    private DateTime publishedAt = DateTime.MinValue;

    internal string GetTitle()
    {
        return title;
    }

    internal void SetTitle(string value)
    {
        title = value;
    }

    internal string GetArtist()
    {
        return artist;
    }

    internal void SetArtist(string value)
    {
        artist = value;
    }

    internal string GetGenre()
    {
        return genre;
    }

    internal void SetGenre(string value)
    {
        genre = value;
    }

    internal string GetAlbum()
    {
        return album;
    }

    internal void SetAlbum(string value)
    {
        album = value;
    }

    internal string GetComposer()
    {
        return composer;
    }

    internal void SetComposer(string value)
    {
        composer = value;
    }

    internal string GetPublisher()
    {
        return publisher;
    }

    internal void SetPublisher(string value)
    {
        publisher = value;
    }

    internal string GetCopyright()
    {
        return copyright;
    }

    internal void SetCopyright(string value)
    {
        copyright = value;
    }

    internal string GetComment()
    {
        return comment;
    }

    internal void SetComment(string value)
    {
        comment = value;
    }

    internal string GetLanguage()
    {
        return language;
    }

    internal void SetLanguage(string value)
    {
        language = value;
    }

    internal string GetIsrc()
    {
        return isrc;
    }

    internal void SetIsrc(string value)
    {
        isrc = value;
    }

    internal DateTime GetCreatedAt()
    {
        return createdAt;
    }

    /// <summary>
    /// Stored as given; neither the Kind nor the time zone is adjusted.
    /// </summary>
    internal void SetCreatedAt(DateTime value)
    {
        createdAt = value;
    }

    internal DateTime GetUpdatedAt()
    {
        return updatedAt;
    }

    internal void SetUpdatedAt(DateTime value)
    {
        updatedAt = value;
    }

    internal DateTime GetPublishedAt()
    {
        return publishedAt;
    }

    internal void SetPublishedAt(DateTime value)
    {
        publishedAt = value;
    }
}
