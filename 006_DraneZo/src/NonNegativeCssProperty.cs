/*
 * Describes a CSS property that is not inherited and has the evjy value kind, with
 * Registry6.Defaults.emyp as its initial value. Its value computation rejects negative lengths and
 * percentages.
 */
#pragma warning disable 1591

internal sealed class NonNegativeCssProperty : CodecBase
{
     static Registry2<CssValue> initialValues;

    static NonNegativeCssProperty()
    {
        initialValues = new Registry2<CssValue>();
        initialValues.guzc(StringTable5.Lookup(-844740210),
            Registry6.Defaults.emyp);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetElementName()
    {
        return StringTable5.Lookup(-844736841);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 GetElementKind()
    {
        return ValueKind3.evjy;
    }


    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInheritedByDefault()
    {
        return false;
    }

    public override CssValue GetInitialValue()
    {
        return Registry6.Defaults.emyp;
    }

    public override Registry2<CssValue> GetInitialValues()
    {
        return initialValues;
    }


    public override CssValue ComputeValue(
        Token4 token, ParseContext context)
    {
        // gveb is tried first, and base.ComputeValue only runs when it returns null. If both
        // return null, null is returned.
        CssValue value = gveb(token, context);
        if (value == null)
        {
            value = base.ComputeValue(token, context);
        }

        ComputedValue computed = value as ComputedValue;
        if (computed != null)
        {
            // Computed values other than PercentageValue2 and LengthValue3 pass through unchecked.
            if (!(computed is PercentageValue2) && !(computed is LengthValue3))
            {
                return value;
            }

            // The number is read in the value's own PrimitiveType. Zero passes, and a length of -5
            // throws the ParseErrors.fapf exception built from its CSSText.
            if (computed.__n46fe45048aebd2d79526922d(
                    computed.PrimitiveType) < 0.0f)
            {
                throw ParseErrors.fapf(computed.CSSText);
            }
        }

        return value;
    }
}
#pragma warning restore 1591
