internal partial class FontNode2 : ComputedValue
{
    /// <summary>
    /// Four components; first is assigned last in the constructor, but ToQuad still passes them in
    /// first, second, third, fourth order.
    /// </summary>
    private PrimitiveValue second;
    private PrimitiveValue third;
    private PrimitiveValue fourth;
    private PrimitiveValue first;

    internal FontNode2(PrimitiveValue first, PrimitiveValue second, PrimitiveValue third, PrimitiveValue fourth)
        : base(27)
    {
        this.second = second;
        this.third = third;
        this.fourth = fourth;
        this.first = first;
    }

    /// <summary>
    /// Overloads that take text build a LiteralTextNode and the others a plain FontNode2. Every
    /// float becomes a length through LengthValue3.Create with the same unit argument 1.
    /// </summary>
    public static FontNode2 Create(float a, float b, float c, string text)
    {
        return new LiteralTextNode(LengthValue3.Create(a, 1), LengthValue3.Create(b, 1), LengthValue3.Create(c, 1), text);
    }

    public static FontNode2 Create(float a, float b, float c)
    {
        return new FontNode2(LengthValue3.Create(a, 1), LengthValue3.Create(b, 1), LengthValue3.Create(c, 1));
    }

    public static FontNode2 Create(float a, float b, float c, float d, string text)
    {
        return new LiteralTextNode(LengthValue3.Create(a, 1), LengthValue3.Create(b, 1), LengthValue3.Create(c, 1), LengthValue3.Create(d, 1), text);
    }

    public static FontNode2 Create(float a, float b, float c, float d)
    {
        return new FontNode2(LengthValue3.Create(a, 1), LengthValue3.Create(b, 1), LengthValue3.Create(c, 1), LengthValue3.Create(d, 1));
    }

    public override string CSSText
    {
        get
        {
            return CssSerializer.Serialize(this);
        }
        set
        {
            ErrorHelper.ThrowErrorCode15();
        }
    }

    public override CssRect ToQuad()
    {
        return new CssRect(first, second, third, fourth);
    }

    /// <summary>
    /// Null at this level; overrides may return a suffix.
    /// </summary>
    public virtual string GetUnitSuffix()
    {
        return null;
    }

    /// <summary>
    /// Equality is by value type and serialized CSS text, not field by field, so two nodes whose
    /// CssSerializer output matches compare equal. Any argument that is not a FontNode2, including
    /// null, gives false.
    /// </summary>
    protected override bool IsEqualTo(CssValue other)
    {
        FontNode2 node = other as FontNode2;
        if (node == null)
        {
            return false;
        }
        if (ReferenceEquals(this, node))
        {
            return true;
        }
        return CSSValueType.Equals(node.CSSValueType) && CSSText.Equals(node.CSSText);
    }
}
