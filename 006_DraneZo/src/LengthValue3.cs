/*
 * Wraps a CSS length primitive and exposes its text, type and value; resolution applies options
 * only for primitive type 2.
 */
using System.Collections.Generic;

internal sealed class LengthValue3 : CssValue2
{
    private NotSupportedWriter primitive;

    public LengthValue3(CssLength3 length)
        : base(length.PrimitiveType)
    {
        primitive = length;
    }

    public static readonly List<int> ValidUnitCodes = new List<int>() { 2, 3, 4, 19, 20, 34, 33, 31, 32 };

    internal float ComputeFontSize()
    {
        return primitive.GetFloatValue(GetPrimitiveType());
    }

    internal NotSupportedWriter GetPrimitive()
    {
        return primitive;
    }

    internal ushort GetPrimitiveType()
    {
        return primitive.PrimitiveType;
    }

    public override string CSSText
    {
        get
        {
            return primitive.CSSText;
        }

        set
        {
            // The text is read-only: assignment goes to ThrowHelper.ThrowError15.
            ThrowHelper.ThrowError15();
        }
    }

    public override CssValue2 Resolve(EvaluationContext context, EvaluationOptions options)
    {
        CssValue2 result = this;

        if (GetPrimitiveType() == 2)
        {
            if (options != null)
                result = options.Apply(result);
        }

        // Options run before the context, and each step is skipped when its argument is null.
        if (context != null)
            result = context.Apply(result);

        return result;
    }

    /// <summary>
    /// The requested unit is ignored; the value comes back in the primitive's own type.
    /// </summary>
    public override float GetFloatValue(ushort unitType)
    {
        return ComputeFontSize();
    }
}
