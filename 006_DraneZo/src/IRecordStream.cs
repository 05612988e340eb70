/*
 * Disposable record stream with registrable progress callbacks, separate reader, writer and buffer
 * streams, a length, a dictionary and export to an output stream.
 */
using System;
using System.IO;

internal interface IRecordStream : IDisposable {
void AddRecord(ProgressCallback callback);
void RemoveRecord(ProgressCallback callback);
Stream GetReader();
Stream GetWriter();
IPdfDictionary2 GetDictionary();
long GetLength();
Stream GetBuffer();
void Export(fud source, IPdfDictionary2 dictionary, Stream output);
}
