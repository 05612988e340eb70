/// <summary>
/// Turns a glyph of a document node into a placed shape and hands it to a subclass through the
/// abstract Apply or ApplyDirect. Each public overload builds the final transform from the caller's
/// matrix and the node's font set. It then looks the shape up in the node's PDF node unless the
/// caller passes one. A null shape ends the call with nothing applied. The context given at
/// construction goes to every subclass call.
/// </summary>
internal abstract class EmitterBase : IDrawingOperator
{
    private ApplyContext context;

    internal abstract void Apply(AffineMatrix6 matrix, ShapeContainer shape, ApplyContext applyContext);

    internal abstract void ApplyDirect(AffineMatrix6 matrix, ShapeContainer shape, ApplyContext applyContext);

    internal EmitterBase(ApplyContext context)
    {
        this.context = context;
    }

    public void Apply(IDocumentNode3 node, uint code)
    {
        Apply(node, code, new AffineMatrix6());
    }

    public void Apply(IDocumentNode3 node, uint code, AffineMatrix6 matrix)
    {
        // A bare code is wrapped as a SymbolKey and cast to GlyphInfo, so code-based calls follow
        // the same path as glyph-based ones.
        Apply(node, (GlyphInfo)new SymbolKey(code), matrix);
    }

    public void Apply(IDocumentNode3 node, GlyphInfo glyph)
    {
        Apply(node, glyph, new AffineMatrix6());
    }

    public void Apply(IDocumentNode3 node, GlyphInfo glyph, AffineMatrix6 matrix)
    {
        AffineMatrix6 transform = BuildMatrix(node, glyph, matrix);
        ShapeContainer shape = FindShape(node, glyph, transform);
        if (shape == null)
        {
            return;
        }
        Apply(transform, shape, context);
    }

    public void Apply(IDocumentNode3 node, GlyphInfo glyph, ShapeContainer shape, AffineMatrix6 matrix)
    {
        AffineMatrix6 transform = BuildMatrix(node, glyph, matrix);
        if (shape == null)
        {
            return;
        }
        Apply(transform, shape, context);
    }

    public void ApplyDirect(IDocumentNode3 node, GlyphInfo glyph, ShapeContainer shape, AffineMatrix6 matrix)
    {
        AffineMatrix6 transform = BuildMatrix(node, glyph, matrix);
        if (shape == null)
        {
            return;
        }
        ApplyDirect(transform, shape, context);
    }

    private AffineMatrix6 BuildMatrix(IDocumentNode3 node, GlyphInfo glyph, AffineMatrix6 matrix)
    {
        // The six coefficients are copied into a freshly constructed matrix, and that copy is what
        // the font matrix is combined with.
        AffineMatrix6 result = new AffineMatrix6();
        result.SetA(matrix.GetA());
        result.SetB(matrix.GetB());
        result.SetC(matrix.GetC());
        result.SetD(matrix.GetD());
        result.SetE(matrix.GetE());
        result.SetF(matrix.GetF());
        // Compact Font Format nodes resolve a matrix per glyph from their font set; any other node
        // uses the font set's single GetStroke matrix.
        if (node.Id() == FontFormat.CompactFontFormat)
        {
            result = ((MetricsProvider2)(object)node.FontSet()).ResolveOwner(glyph).Multiply(result);
        }
        else
        {
            result = node.FontSet().GetStroke().Multiply(result);
        }
        return result;
    }

    private static ShapeContainer FindShape(IDocumentNode3 node, GlyphInfo glyph, AffineMatrix6 matrix)
    {
        IPdfNode pdfNode = node.GetPdfNode();
        return pdfNode.LookupShape(glyph);
    }
}
