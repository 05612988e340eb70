/*
 * Enumerable of IChainedProvider items exposing wym coverage, acy cells and a settable family.
 */
using System.Collections.Generic;

internal interface IGlyphCollection : IChainedProvider, IXmlNodeCursor, aauc, IEnumerable<IChainedProvider>, System.Collections.IEnumerable
{
    wym GetCoverage();

    void SetCoverage(wym arg0);

    acy[] GetCells();

    void SetFamily(string arg0);
}
