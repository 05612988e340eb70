/*
 * Measures a node against a byte writer, and rebinds a node reference through a reader; ref lets
 * the caller's variable be replaced.
 */
#pragma warning disable 1591

namespace DraneZo;

internal interface ISymbolResolver
{
    long Measure(IByteWriter writer, IPdfNode node);

    void Rebind(ITextReader reader, ref IPdfNode node);
}
