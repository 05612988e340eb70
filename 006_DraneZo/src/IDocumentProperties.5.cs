/*
 * Reads and writes document information, including title, author, subject, keywords, creator,
 * creation and modification dates with their time offsets, trapping and format, and also exposes a
 * metadata map.
 */
using System;

internal interface IDocumentProperties
{
    IPropertyMap GetMetadata();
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
    /// <summary>
    /// Producer has no setter, so this contract only allows it to be read.
    /// </summary>
    string GetProducer();
    System.DateTime GetCreationDate();
    void SetCreationDate(System.DateTime value);
    System.TimeSpan GetTimeOffset();
    void SetTimeOffset(System.TimeSpan value);
    System.DateTime GetModificationDate();
    void SetModificationDate(System.DateTime value);
    System.TimeSpan GetLocalOffset();
    void SetLocalOffset(System.TimeSpan value);
    bool GetIsTrapped();
    void SetIsTrapped(bool value);
    string GetFormat();
    void SetFormat(string value);
}
