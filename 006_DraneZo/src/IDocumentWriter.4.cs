/*
 * Disposable writer that exposes info and a root node. It saves with SaveOptions to a string
 * target, to a Stream, or from the options alone.
 */
using System;
using System.IO;
using DraneZo;

internal interface IDocumentWriter : IDisposable
{
    //
    // Instance methods
    //
    IStreamContainer GetInfo();

    IDocumentNode2 GetRoot();

    void Save(string p0, SaveOptions p1);

    void Save(Stream p0, SaveOptions p1);

    void Save(SaveOptions p0);
}
