/*
 * Disposable session that exposes input, output and buffer streams, a length and a symbol map;
 * aagf targets are attached and detached.
 */
using System;
using System.IO;

internal interface IStreamSession2 : IDisposable
{
    void Attach(aagf target);
    void Detach(aagf target);
    Stream GetInputStream();
    Stream GetOutputStream();
    ISymbolMap GetSymbols();
    long GetLength();
    Stream GetBuffer();
    void Write(StreamKey key, ISymbolMap symbols, Stream stream);
}
