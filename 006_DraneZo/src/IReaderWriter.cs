/*
 * Disposable document I/O contract exposing a TextReader, a settable Stream, settable title,
 * author, subject, keywords and creator strings, and an open flag.
 */
using System;
using System.IO;

internal interface IReaderWriter : IDisposable
{
    TextReader GetReader();
    Stream GetStream();
    void SetStream(Stream stream);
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
    bool GetIsOpen();
    void SetIsOpen(bool open);
}
