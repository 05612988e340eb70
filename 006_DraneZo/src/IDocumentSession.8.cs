/*
 * Disposable resource-reading session that holds a CSS style and offers Reset overloads and
 * Commit.
 */
using System;

internal interface IDocumentSession : IResourceReader, IDisposable
{
    void SetStyle(CssStyleDeclaration style);
    ICssStyleDeclaration GetStyle();
    void Reset();
    void Reset(LabelKind kind);
    void Commit();
}
