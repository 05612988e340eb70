/*
 * Evaluates a function of three operands. The constructor keeps entries 1 to 3 of a token array,
 * skipping entry 0, together with an interpolator. MeasureValue resolves each kept string through
 * tgp.fdni with the caller's parser and hands the three numbers to the interpolator.
 */
using System;

internal sealed class ArgumentFunction : IMeasureSource
{
    private IInterpolator interpolator;
    private string firstArgument;
    private string secondArgument;
    private string thirdArgument;

    public ArgumentFunction(string[] operands, IInterpolator interpolator)
    {
        // Four entries are needed because index 0 is not stored; a shorter array throws before any
        // field is set.
        if (operands.Length < 4)
        {
            throw new ArgumentOutOfRangeException(StringDecoder.cnxq(-1297552183), StringDecoder.cnxq(-1297552156));
        }

        firstArgument = operands[1];
        secondArgument = operands[2];
        thirdArgument = operands[3];
        this.interpolator = (interpolator);
    }

    public double MeasureValue(IMeasureParser parser)
    {
        double first = tgp.fdni(GetFirstArgument(), parser);
        double second = tgp.fdni(GetSecondArgument(), parser);
        double third = tgp.fdni(GetThirdArgument(), parser);
        return interpolator.Interpolate(first, second, third);
    }

    public string GetFirstArgument()
    {
        return firstArgument;
    }

    public string GetSecondArgument()
    {
        return secondArgument;
    }

    public string GetThirdArgument()
    {
        return thirdArgument;
    }
}
