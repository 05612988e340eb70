/*
 * Disposable holder that returns style declarations, unnamed or by name, and supports clearing
 * wrappers and a reset.
 */
using System;

internal interface IStyleSheetHolder2 : IDisposable
{
    void ClearAllWrappers();
    ICssStyleDeclaration GetStyle();
    ICssStyleDeclaration GetStyle(string name);
    void Reset();
}
