/*
 * Collects styles, yields a computed style, clears all or by uch scope, and flushes.
 */
using System;

internal interface IResourceStore : tyy, IDisposable
{
    void AddStyle(CssStyleDeclaration style);

    CssStyleDeclaration2 GetComputedStyle();

    void Clear();

    void Clear(uch scope);

    void Flush();
}
