/*
 * Represents disposable content that can be opened as a TextReader or a Stream, or have its stream
 * replaced. It also carries title, author, subject, keywords, producer and an encryption flag,
 * each as a get and set pair.
 */
using System.IO;

internal interface IContentStore : System.IDisposable
{
    TextReader OpenReader();
    Stream OpenStream();
    void SetStream(Stream stream);
    string GetTitle();
    void SetTitle(string title);
    string GetAuthor();
    void SetAuthor(string author);
    string GetSubject();
    void SetSubject(string subject);
    string GetKeywords();
    void SetKeywords(string keywords);
    string GetProducer();
    void SetProducer(string producer);
    bool IsEncrypted();
    void SetEncrypted(bool encrypted);
}
