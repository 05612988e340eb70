/*
 * Disposable style sheet session with Initialize and Close steps. It returns a style declaration,
 * either overall or for a given selector.
 */
using System;
internal interface IStyleSheetSession : IDisposable
{
    void Initialize();
    ICSSStyleDeclaration GetStyle();
    ICSSStyleDeclaration GetStyle(string selector);
    void Close();
}
