/*
 * Disposable source of a stream and text reader carrying document metadata, namely title, author,
 * subject, keywords and creator, plus an open flag.
 */
using System;
using System.IO;

internal interface IStreamSource2 : IDisposable {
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
    bool IsOpen();
    void SetOpen(bool open);
}
