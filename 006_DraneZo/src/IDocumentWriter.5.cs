/*
 * A disposable output target holding a text writer, a stream, and title and subject strings, each
 * with a paired getter and setter.
 */
using System.IO;
internal interface IDocumentWriter : System.IDisposable {
    TextWriter GetWriter();
    void SetWriter(TextWriter writer);
    Stream GetStream();
    void SetStream(Stream stream);
    string GetTitle();
    void SetTitle(string title);
    string GetSubject();
    void SetSubject(string subject);
}
