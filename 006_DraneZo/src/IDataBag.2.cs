/*
 * Declares document metadata: a style map, text fields such as title, author and keywords,
 * creation and modification dates, duration and offset spans, an enabled flag and a language, most
 * with a matching setter.
 */
using System;

internal interface IDataBag
{
    IStyleMap GetStyleMap();

    string GetTitle();

    void SetTitle(string p0);

    string GetAuthor();

    void SetAuthor(string p0);

    string GetSubject();

    void SetSubject(string p0);

    string GetKeywords();

    void SetKeywords(string p0);

    string GetCreator();

    void SetCreator(string p0);

    /// <summary>
    /// Producer is read-only here; unlike its neighbours it has no setter.
    /// </summary>
    string GetProducer();

    DateTime GetCreationDate();

    void SetCreationDate(DateTime p0);

    TimeSpan GetDuration();

    void SetDuration(TimeSpan p0);

    DateTime GetModificationDate();

    void SetModificationDate(DateTime p0);

    TimeSpan GetOffset();

    void SetOffset(TimeSpan p0);

    bool IsEnabled();

    void SetEnabled(bool p0);

    string GetLanguage();

    void SetLanguage(string p0);
}
