/*
 * Disposable holder of an output TextWriter and Stream plus file name and MIME type, each
 * settable.
 */
using System.IO;
using System;
internal interface IOutputContext : IDisposable
{
TextWriter GetWriter();
void SetWriter(TextWriter writer);
Stream GetStream();
void SetStream(Stream stream);
string GetFileName();
void SetFileName(string fileName);
string GetMimeType();
void SetMimeType(string mimeType);
}
