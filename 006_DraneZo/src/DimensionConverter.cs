internal sealed class DimensionConverter : Evaluator2
{
    public override bool Evaluate(TagKind kind)
    {
        if (TagKind.Option24 == kind || TagKind.Option25 == kind || TagKind.Option26 == kind)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Negative lengths are clamped to zero before conversion. Any target other than options 24 and
    /// 25 is converted to option 26.
    /// </summary>
    public override double Combine(double value, TagKind target, TagKind source)
    {
        if (value <= 0.0)
        {
            value = 0.0;
        }

        if (TagKind.Option24 == target)
        {
            return DimensionConverter.ConvertToOption24(value, source);
        }

        if (TagKind.Option25 == target)
        {
            return DimensionConverter.ConvertToOption25(value, source);
        }

        return DimensionConverter.ConvertToOption26(value, source);
    }

    private static double ConvertToOption24(double value, TagKind source)
    {
        if (source == TagKind.Option24)
        {
            return value;
        }

        if (source == TagKind.Option25)
        {
            // 2.54 option-25 units make one option-24 unit, and 96 option-26 units make one. For
            // example, 5.08 gives 2, and 192 gives 2.
            return value / 2.54;
        }

        return value / 96;
    }

    private static double ConvertToOption25(double value, TagKind source)
    {
        if (source == TagKind.Option25)
        {
            return value;
        }

        if (source == TagKind.Option24)
        {
            return value * 2.54;
        }

        // Goes through option 24 on the way. For example, 96 becomes 1 and then 2.54.
        return value / 96 * 2.54;
    }

    private static double ConvertToOption26(double value, TagKind source)
    {
        if (source == TagKind.Option26)
        {
            return value;
        }

        if (source == TagKind.Option24)
        {
            return value * 96;
        }

        return value / 2.54 * 96;
    }
}
