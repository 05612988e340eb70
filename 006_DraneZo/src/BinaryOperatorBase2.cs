/// <summary>
/// Pairs two operands of the same element type and builds combined fonts through a binder that is
/// created lazily.
/// </summary>
internal abstract class BinaryOperatorBase2<T0> : AFontCollection where T0 : PdfElement
{
    /// <summary>
    /// Derived classes must assign this before ValidateOperands or the glyph accessors are used;
    /// element 0 is the only accepted format.
    /// </summary>
    protected FontFormat[] bindingList;

    private IBuilderFactory2<T0> binder;

    protected T0 left;

    protected T0 right;

    protected abstract IBuilderFactory2<T0> CreateBinder();

    public BinaryOperatorBase2(T0 leftOperand, T0 rightOperand)
    {
        left = leftOperand;
        right = rightOperand;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override PdfElement GetDefaultFont()
    {
        return left;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override PdfElement GetFallbackFont()
    {
        return right;
    }

    private IBuilderFactory2<T0> GetBinder()
    {
        // The binder is created on first use and then reused; this is not synchronised, so
        // concurrent first calls may each create one.
        return binder ?? (binder = CreateBinder());
    }

    public override PdfElement CreateFont(GlyphInfo[] first, GlyphInfo[] second, string name)
    {
        return GetBinder().Combine(first, second, name);
    }

    public override PdfElement CreateFont(uint[] first, uint[] second, string name)
    {
        return GetBinder().Combine(first, second, name);
    }

    public override PdfElement CreateFont(System.Collections.Generic.IDictionary<uint, GlyphInfo> first, System.Collections.Generic.IDictionary<uint, GlyphInfo> second, string name)
    {
        return GetBinder().Combine(first, second, name);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override FontFormat[] GetGlyphRuns()
    {
        return bindingList;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override FontFormat[] GetGlyphTables()
    {
        return bindingList;
    }

    protected void ValidateOperands(PdfElement first, PdfElement second, FontFormat format)
    {
        // Both operands must have the concrete element type; a wrong type is reported by naming
        // that operand's author.
        if (!(first is T0))
        {
            throw ExceptionHelper2.Create(typeof(MissingGlyphException), ErrorInfo5.Create(ErrorCatalog3.TypeMismatch.GetCode(), ErrorCatalog3.TypeMismatch.GetMessage(), first.Author()));
        }

        if (!(second is T0))
        {
            throw ExceptionHelper2.Create(typeof(MissingGlyphException), ErrorInfo5.Create(ErrorCatalog3.TypeMismatch.GetCode(), ErrorCatalog3.TypeMismatch.GetMessage(), second.Author()));
        }

        // Only the first binding format is compared, so any other entries in bindingList are not
        // valid input formats here.
        if (format != bindingList[0])
        {
            throw ExceptionHelper2.Create(typeof(MissingGlyphException), ErrorInfo5.Create(ErrorCatalog3.SizeError.GetCode(), ErrorCatalog3.SizeError.GetMessage(), format.ToString()));
        }
    }
}
