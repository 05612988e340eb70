/*
 * Disposable document-reading session exposing separate input and output SessionStream objects.
 */
using System;

internal interface ISession : IDocumentReader, INode2, IDisposable {
    SessionStream GetInput();
    SessionStream GetOutput();
}
