/*
 * Disposable scope that is itself an IGraphicsState4: Enter opens a child scope for a tqn.tqp
 * part, optionally with inherit and isolated switches, and the scope yields its states, a palette
 * and fbg-filtered pairs of fbg and state.
 */
using System.Collections.Generic;

internal interface IDocumentScope : IGraphicsState4, System.IDisposable
{
    IDocumentScope Enter(tqn.tqp part);

    IDocumentScope Enter(tqn.tqp part, bool inherit);

    IDocumentScope Enter(tqn.tqp part, bool inherit, bool isolated);

    IEnumerable<IGraphicsState4> GetItems();

    IColorPalette GetPalette();

    void SetFlags(bool first, bool second);

    void Apply(ItemKey key);

    IEnumerable<System.Tuple<fbg, IGraphicsState4>> GetPairs(fbg filter);
}
