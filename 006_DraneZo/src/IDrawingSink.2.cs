/*
 * Disposable sink that draws by accepting a syntax visitor.
 */
using System;

internal interface IDrawingSink : IDisposable
{
    void Draw(ISyntaxVisitor visitor);
}
