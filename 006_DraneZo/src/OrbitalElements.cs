/// <summary>
/// Holds six numbers parsed from space-separated text and derives signed lengths and an angle from
/// pairs of them. The accessors index a fixed array, so it needs at least six entries; Parse always
/// supplies exactly six.
/// </summary>
internal sealed class OrbitalElements
{
    private readonly double[] elements;

    internal OrbitalElements(double[] values)
    {
        elements = values;
    }

    internal double FirstElement()
    {
        return elements[0];
    }

    internal double SecondElement()
    {
        return elements[1];
    }

    internal double ThirdElement()
    {
        return elements[2];
    }

    internal double FourthElement()
    {
        return elements[3];
    }

    internal double FifthElement()
    {
        return elements[4];
    }

    internal double SixthElement()
    {
        return elements[5];
    }

    internal double SignedMagnitudeA()
    {
        double sign = System.Math.Sign(FirstElement());
        double first = FirstElement();
        // Length of the pair (first, third), signed like first: first -3 and third 4 give -5, and
        // a zero first gives 0 whatever third is.
        return sign * System.Math.Sqrt(first * FirstElement() + ThirdElement() * ThirdElement());
    }

    internal double SignedMagnitudeB()
    {
        double sign = System.Math.Sign(FourthElement());
        double second = SecondElement();
        return sign * System.Math.Sqrt(second * SecondElement() + FourthElement() * FourthElement());
    }

    internal double AngleFromElements()
    {
        double negatedSecond = -SecondElement();
        // Atan2 of the negated second over the fourth; second 0 and fourth 1 give 0.
        return System.Math.Atan2(negatedSecond, FourthElement());
    }

    internal bool IsSpecialOrbit()
    {
        if (AngleFromElements() != 0d)
        {
            return false;
        }
        if (FirstElement() == 0d)
        {
            return false;
        }
        return FourthElement() == 1d;
    }

    internal static OrbitalElements Parse(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }
        string[] parts = text.Split(new char[]{' '}, System.StringSplitOptions.RemoveEmptyEntries);
        double[] values = new double[6];
        // Missing tokens stay 0 and tokens past the sixth are ignored, so text 1 0 0 1 gives 1, 0,
        // 0, 1, 0, 0.
        for (int i = 0; i < values.Length && i < parts.Length; i++)
        {
            double value = ChildParser.cemo(parts[i]);
            values[i] = value;
        }
        return new OrbitalElements(values);
    }
}
