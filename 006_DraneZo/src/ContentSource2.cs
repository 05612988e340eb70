/*
 * Declares a disposable, COM-visible source that opens read streams by two string keys, optionally
 * buffered, and writes streams.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
[ComVisible(true)]
[Scope(ElementKind.Interface)]
internal interface ContentSource2 : System.IDisposable {
    Stream OpenRead(string startTag, string elementName);
    Stream OpenReadBuffered(string startTag, string elementName, int bufferSize);
    void WriteStream(Stream stream);
}
