/*
 * Source that reports its state flags and exposes its context, name and stream.
 */
using System.IO;

interface IStreamSource {
    bool IsReady();
    bool IsValid();
    bool IsLoaded();
    bool IsClosed();
    object GetContext();
    string GetName();
    System.IO.Stream GetStream();
}
