/*
 * Tokenizes text under a format into a string and a token list, and tests tokens against a stroke
 * state.
 */
using System;

internal interface ITextTokenizer2
{
    Tuple<string, IStringList2> Tokenize(string text, FormatSpec format);

    bool TryAccept(IStringList2 tokens, IStrokeState state);
}
