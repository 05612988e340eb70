/*
 * Declares a disposable document holder. It has a readable stream and a settable stream, get and
 * set pairs for the title, author, subject, keywords and creator, and a compression switch.
 */
using System;
using System.IO;

internal interface IDocumentWriter : IDisposable
{
    TextReader GetTextReader();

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

    bool IsCompressed();

    void SetCompressed(bool compressed);
}
