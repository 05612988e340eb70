/*
 * Disposable source that creates a predicate matcher from a text context and a composite font.
 */
using System;

internal interface IResourceSource2 : IDisposable
{
    IPredicateMatcher CreateMatcher(ITextContext context, CompositeFont font);
}
