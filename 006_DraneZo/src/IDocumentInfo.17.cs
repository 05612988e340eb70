/*
 * Reads and writes document metadata: title, author, subject, keywords, creator, creation and
 * modification dates, trapped flag and language. It also exposes the backing dictionary, and
 * producer is read-only.
 */
using System;

internal interface IDocumentInfo
{
    IPdfDictionary2 GetDictionary();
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
    string GetProducer();
    /// <summary>
    /// Each date is paired with a separate TimeSpan offset, so the DateTime and its offset are set
    /// independently.
    /// </summary>
    DateTime GetCreationDate();
    void SetCreationDate(DateTime p0);
    TimeSpan GetCreationOffset();
    void SetCreationOffset(TimeSpan p0);
    DateTime GetModDate();
    void SetModDate(DateTime p0);
    TimeSpan GetModOffset();
    void SetModOffset(TimeSpan p0);
    bool GetTrapped();
    void SetTrapped(bool p0);
    string GetLanguage();
    void SetLanguage(string p0);
}
