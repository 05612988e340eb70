/*
 * Disposable style scope that attaches declarations and opens scopes, optionally per
 * pseudo-element kind, until End.
 */
using System;

namespace DraneZo
{
    internal interface ISessionHandle : IStyleScope, System.IDisposable
    {
        void Attach(CssStyleDeclaration declaration);
        ICssStyleDeclaration GetStyle();
        void BeginScope();
        void BeginScope(PseudoElementKind kind);
        void End();
    }
}
