/*
 * Parser bookkeeping held in public fields: a fixed 100-slot rule stack indexed by top, and
 * position, token span and text. top, mark and lastIndex all start at -1.
 */
using System.Collections.Generic;

internal sealed class ParserState3
{
    public bool isDone;

    public bool isMatched;

    public int depth;

    public int position;

    public GrammarRule[] stack = new GrammarRule[100];

    public int top = -1;

    public int mark = -1;

    public int lastIndex = -1;

    public IDictionary<object, object>[] scopes;

    public Token2 token;

    public int start;

    public int line;

    public int end;

    public int column;

    public string text;
}
