using System;

/// <summary>
/// Holds a track's text fields and three dates. No setter checks or changes its value, so null and
/// empty strings are stored as given.
/// </summary>
internal sealed class TrackMetadata
{
    private string title;
    private string artist;
    private string album;
    private string genre;
    private string composer;
    private string publisher;
    private string isrc;
    private string comment;
    private string copyright;
    /// <summary>
    /// DateTime.MinValue is the default for all three dates, so callers can compare against it to
    /// tell a date that was never set.
    /// </summary>
    private System.DateTime createdAt = System.DateTime.MinValue;
    private System.DateTime modifiedAt = System.DateTime.MinValue;
    private System.DateTime releasedAt = System.DateTime.MinValue;

    /// <summary>
    /// Gets the title.
    /// </summary>
    public string GetTitle()
    {
        return title;
    }
    public void SetTitle(string value)
    {
        title = value;
    }

    /// <summary>
    /// Gets the artist.
    /// </summary>
    public string GetArtist()
    {
        return artist;
    }
    public void SetArtist(string value)
    {
        artist = value;
    }

    /// <summary>
    /// Gets the album.
    /// </summary>
    public string GetAlbum()
    {
        return album;
    }
    public void SetAlbum(string value)
    {
        album = value;
    }

    /// <summary>
    /// Gets the genre.
    /// </summary>
    public string GetGenre()
    {
        return genre;
    }
    public void SetGenre(string value)
    {
        genre = value;
    }

    /// <summary>
    /// Gets the composer.
    /// </summary>
    public string GetComposer()
    {
        return composer;
    }
    public void SetComposer(string value)
    {
        composer = value;
    }

    /// <summary>
    /// Gets the publisher.
    /// </summary>
    public string GetPublisher()
    {
        return publisher;
    }
    public void SetPublisher(string value)
    {
        publisher = value;
    }

    /// <summary>
    /// Gets the ISRC code.
    /// </summary>
    public string GetIsrc()
    {
        return isrc;
    }
    public void SetIsrc(string value)
    {
        isrc = value;
    }

    /// <summary>
    /// Gets the comment.
    /// </summary>
    public string GetComment()
    {
        return comment;
    }
    public void SetComment(string value)
    {
        comment = value;
    }

    /// <summary>
    /// Gets the copyright.
    /// </summary>
    public string GetCopyright()
    {
        return copyright;
    }
    public void SetCopyright(string value)
    {
        copyright = value;
    }
    
    /// <summary>
    /// Gets the create date.
    /// </summary>
    public DateTime GetCreatedAt()
    {
        return createdAt;
    }
    /// <summary>
    /// The value is stored with its Kind unchanged. No conversion to local or UTC time happens
    /// here.
    /// </summary>
    public void SetCreatedAt(DateTime value)
    {
        createdAt = value;
    }

    /// <summary>
    /// Gets the last modify date.
    /// </summary>
    public DateTime GetModifiedAt()
    {
        return modifiedAt;
    }
    public void SetModifiedAt(DateTime value)
    {
        modifiedAt = value;
    }

    /// <summary>
    /// Gets the release date.
    /// </summary>
    public DateTime GetReleasedAt()
    {
        return releasedAt;
    }
    public void SetReleasedAt(DateTime value)
    {
        releasedAt = value;
    }
}
