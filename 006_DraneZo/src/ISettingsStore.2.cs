/*
 * Reads and writes document information: title, author, subject, keywords, creator and notes,
 * creation and modification dates, two TimeSpan values and a trapped flag, beside an
 * IPdfDictionary accessor. Producer is the only string with a getter but no setter.
 */
using System;

internal interface ISettingsStore
{
    IPdfDictionary GetDictionary();
    string GetTitle();
    void SetTitle(string title);
    string GetAuthor();
    void SetAuthor(string author);
    string GetSubject();
    void SetSubject(string subject);
    string GetKeywords();
    void SetKeywords(string keywords);
    string GetCreator();
    void SetCreator(string creator);
    string GetProducer();
    DateTime GetCreationDate();
    void SetCreationDate(DateTime date);
    TimeSpan GetDuration();
    void SetDuration(TimeSpan duration);
    DateTime GetModificationDate();
    void SetModificationDate(DateTime date);
    TimeSpan GetOffset();
    void SetOffset(TimeSpan offset);
    bool IsTrapped();
    void SetTrapped(bool trapped);
    string GetNotes();
    void SetNotes(string notes);
}
