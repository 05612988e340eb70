/*
 * Disposable reader of CSS declarations, taken from its own source or from given text.
 */
using System;

internal interface IResourceReader : IDisposable
{
    void Open();

    ICssStyleDeclaration ReadDeclaration();

    ICssStyleDeclaration ReadDeclaration(string text);

    void Close();
}
