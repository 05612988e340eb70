/*
 * Turns a font, a glyph selector and a matrix into a call on one of two abstract hooks, always
 * aimed at the sink fixed at construction. Every public path first composes the caller's matrix
 * with a transform taken from the font's cursor. It then either resolves a glyph from the font or
 * uses the one given, and returns silently when the glyph is null.
 */
#nullable enable
internal abstract class ResolvingDispatcher : gcg
{
    private ytz sink;

    internal abstract void ApplyResult(cyy matrix, fkh glyph, ytz target);

    internal abstract void ApplyFallback(cyy matrix, fkh glyph, ytz target);

    internal ResolvingDispatcher(ytz sink)
    {
        this.sink = sink;
    }

    /// <summary>
    /// The uint overloads wrap the code in a wbk, and the shorter overloads default the matrix to a
    /// new cyy.
    /// </summary>
    public void WriteOperator(IExtendedObject font, uint code)
    {
        WriteOperator(font, code, new cyy());
    }

    public void WriteOperator(IExtendedObject font, uint code, cyy matrix)
    {
        WriteOperator(font, new wbk(code), matrix);
    }

    public void WriteOperator(IExtendedObject font, Measurement measurement)
    {
        WriteOperator(font, measurement, new cyy());
    }

    public void WriteOperator(IExtendedObject font, Measurement measurement, cyy matrix)
    {
        cyy composed = ComposeMatrix(font, measurement, matrix);
        fkh glyph = ResolveGlyph(font, measurement, composed);
        if (glyph == null)
        {
            return;
        }
        ApplyResult(composed, glyph, sink);
    }

    public void WriteOperator(IExtendedObject font, Measurement measurement, fkh glyph, cyy matrix)
    {
        cyy composed = ComposeMatrix(font, measurement, matrix);
        if (glyph == null)
        {
            return;
        }
        ApplyResult(composed, glyph, sink);
    }

    /// <summary>
    /// Same as the overload above, except the result goes to ApplyFallback; it runs synchronously.
    /// </summary>
    public void WriteOperatorAsync(IExtendedObject font, Measurement measurement, fkh glyph, cyy matrix)
    {
        cyy composed = ComposeMatrix(font, measurement, matrix);
        if (glyph == null)
        {
            return;
        }
        ApplyFallback(composed, glyph, sink);
    }

    /// <summary>
    /// Copies six components of the caller's matrix into a new cyy, then combines it through axwr
    /// with a matrix from the cursor. A CFF font supplies one per measurement from its tmy cursor;
    /// any other font supplies a single one.
    /// </summary>
    private cyy ComposeMatrix(IExtendedObject font, Measurement measurement, cyy matrix)
    {
        cyy result = new cyy();
        result.axwc(matrix.axwb());
        result.axwe(matrix.axwd());
        result.axwg(matrix.axwf());
        result.axwi(matrix.axwh());
        result.axwk(matrix.axwj());
        result.axwm(matrix.axwl());
        if (font.GetSize() == FontFileType.CFF)
        {
            result = ((tmy)(object)font.GetCursor()).eyir(measurement).axwr(result);
        }
        else
        {
            result = font.GetCursor().__n47c363bffb4c841760fd335b().axwr(result);
        }
        return result;
    }

    private static fkh ResolveGlyph(IExtendedObject font, Measurement measurement, cyy matrix)
    {
        // Looks up the glyph in the font's source by measurement; a null result makes the caller
        // skip output.
        zqt source = font.__nb386b9667f9d7fabb2008763();
        return source.__nfbbc91ba0ff375d47d0b25e0(measurement);
    }
}
