/*
 * Document metadata contract: string get/set for author, title, subject, keywords, creator and
 * custom data, read-only producer and owner map, and a trapped flag.
 */
using System;

internal interface IMetadata
{
    INameValueMap GetOwner();
    string GetAuthor();
    void SetAuthor(string value);
    string GetTitle();
    void SetTitle(string value);
    string GetSubject();
    void SetSubject(string value);
    string GetKeywords();
    void SetKeywords(string value);
    string GetCreator();
    void SetCreator(string value);
    string GetProducer();
    /// <summary>
    /// The creation and modification dates each pair a DateTime with a TimeSpan offset that has its
    /// own getter and setter.
    /// </summary>
    DateTime GetCreationDate();
    void SetCreationDate(DateTime value);
    TimeSpan GetCreationOffset();
    void SetCreationOffset(TimeSpan value);
    DateTime GetModificationDate();
    void SetModificationDate(DateTime value);
    TimeSpan GetModificationOffset();
    void SetModificationOffset(TimeSpan value);
    bool IsTrapped();
    void SetTrapped(bool value);
    string GetCustomData();
    void SetCustomData(string value);
}
