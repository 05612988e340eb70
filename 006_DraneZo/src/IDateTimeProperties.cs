/*
 * Gets and sets document information entries such as title, author, subject, keywords, creator and
 * trapped, with producer read-only. GetStore returns the underlying object dictionary.
 */
using System;

internal interface IDateTimeProperties
{
    IObjectDictionary GetStore();

    string GetTitle();
    void SetTitle(string value);

    string GetAuthor();
    void SetAuthor(string value);

    string GetSubject();
    void SetSubject(string value);

    string GetKeywords();
    void SetKeywords(string value);

    string GetCreator();
    void SetCreator(string value);

    string GetProducer();

    /// <summary>
    /// The creation and modification dates each have their own TimeSpan offset, which is set
    /// separately from the DateTime value.
    /// </summary>
    DateTime GetCreationDate();
    void SetCreationDate(DateTime value);
    TimeSpan GetCreationOffset();
    void SetCreationOffset(TimeSpan value);

    DateTime GetModDate();
    void SetModDate(DateTime value);
    TimeSpan GetModOffset();
    void SetModOffset(TimeSpan value);

    bool GetDatesModified();
    void SetDatesModified(bool value);

    string GetTrapped();
    void SetTrapped(string value);
}
