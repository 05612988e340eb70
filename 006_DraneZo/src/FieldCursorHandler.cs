/*
 * Adapts the ParserBase machinery to a token stream held as an IMatrix2<Checkpoint>. That stream
 * is both the parser's reader and the source of lookahead token 1 for created values, error
 * locations and reported messages. Recover skips tokens after an error, using the token types
 * reported by the cursor's format. BuildMessage fills in the exception's location before the base
 * class formats it. Mismatches are always raised as TypedTokenException.
 */
using System;

internal sealed class FieldCursorHandler : ParserBase {
    protected internal IMatrix2<Checkpoint> cursor;
    public FieldCursorHandler(IMatrix2<Checkpoint> source)
    {
        SetCursor(source);
    }
    public FieldCursorHandler(IMatrix2<Checkpoint> source, ParserState state) : base(state)
    {
        SetCursor(source);
    }
    private void SetCursor(IMatrix2<Checkpoint> source)
    {
        cursor = source;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetGrammarName()
    {
        return cursor.GetName();
    }
    protected override object CreateValue(IBufferCursor input)
    {
        return ((IMatrix2<Checkpoint>)input).__nc63089caef389b7f70d3717c(1);
    }
    protected override object __n03d5910887decbe05a0a603b(IBufferCursor input, ParseException error, int kind, TokenKind5 expected)
    {
        // The message wraps the name found at index kind of the __n8fc8f1f139777ddac768a45b array.
        string text = StringTable5.Lookup(-844754463) + __n8fc8f1f139777ddac768a45b()[kind] + StringTable5.Lookup(-844753855);
        return new FormatCodec(new SourceLocation(kind, text));
    }
    public override void ResetState()
    {
        base.ResetState();
        if (cursor != null)
        {
            cursor.Skip(0);
        }
    }
    public override void Recover(IBufferCursor input)
    {
        // Both NestingTracker flags are cleared on every recovery, including the early return.
        NestingTracker.anjd = false;
        NestingTracker.anjf = false;
        Checkpoint token = cursor.__nc63089caef389b7f70d3717c(1);
        // When the format gives 0 for the lookahead, Clear is called only once.
        if (cursor.GetFormat().__n88fd3d23b83062405e87a638(token) == 0)
        {
            cursor.Clear();
            return;
        }
        int depth = 0;
        int type = cursor.GetFormat().__nc11e3b9c5342593a47f178cf(token);
        // Loops until type CodecKinds.fnst, or until a type 3 is seen at depth 0; after each
        // Clear, type 2 raises the depth and type 3 lowers it. For lookahead types X, 2, 3 the
        // depth goes to 1 and then back to 0, so the loop stops on that 3 and the final Clear
        // passes it.
        while (type != CodecKinds.fnst && (type != 3 || depth != 0))
        {
            cursor.Clear();
            token = cursor.__nc63089caef389b7f70d3717c(1);
            type = cursor.GetFormat().__nc11e3b9c5342593a47f178cf(token);
            if (type == 2)
            {
                depth++;
            }
            else if (type == 3)
            {
                depth--;
            }
        }
        cursor.Clear();
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override IBufferCursor CreateReader()
    {
        return cursor;
    }
    protected internal override void ThrowMismatch(IBufferCursor input, int position, TokenKind5 kind)
    {
        throw new TypedTokenException(position, (IMatrix2<Checkpoint>)input);
    }
    public override string FormatHeader(ParseException error)
    {
        object[] parts = new object[7];
        parts[0] = GetHelpText();
        parts[1] = StringTable5.Lookup(-844751818);
        // The piece at index 2 is included only when error.byin is set.
        parts[2] = (error.byin) ? StringTable5.Lookup(-844751677) : String.Empty;
        parts[3] = StringTable5.Lookup(-844756071);
        parts[4] = error.byja();
        parts[5] = StringTable5.Lookup(-844756051);
        parts[6] = error.byiy();
        return String.Concat(parts);
    }
    public override string BuildMessage(ParseException error, string[] tokenNames)
    {
        ITreeNodeOps ops = ((IMatrix2<Checkpoint>)error.byio()).GetFormat();
        error.byit(ops.__n433393135a87eda7f497f411(error.byiu()));
        // If the first lookup gives no location, one is built from the lookahead's type and its
        // __n3884ed059c705bbdf3bd0e1c value.
        if (error.byis() == null)
        {
            error.byit(new SourceLocation(ops.__nc11e3b9c5342593a47f178cf(error.byiu()), ops.__n3884ed059c705bbdf3bd0e1c(error.byiu())));
        }
        string message = base.BuildMessage(error, tokenNames);
        return message;
    }
    public void __ne919594354291403afad698f(string message, int line)
    {
        base.__ne919594354291403afad698f(message, line, cursor.__nc63089caef389b7f70d3717c(1));
    }
    public void EmitWarning(string message, int line)
    {
        base.OnNodeClosed(message, line, cursor.__nc63089caef389b7f70d3717c(1));
    }
}
