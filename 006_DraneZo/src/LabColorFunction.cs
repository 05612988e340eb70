/*
 * Checks six numeric arguments and formats them into one string value. The first three must lie in
 * 0..255, lightness in 0..100, and the a and b values in -127..127, or a LabelledItem is thrown.
 * The descriptor returned by GetEntries reports width 0, ratio 1.0 and a measure of 0 for any
 * argument.
 */
using System.Text;

internal sealed class LabColorFunction : PathElement
{
    private sealed class LabColorDescriptor : IMeasurable2
    {
        public int GetWidth()
        {
            return 0;
        }

        public double GetRatio()
        {
            return 1.0;
        }

        public int Measure(Argument2 argument)
        {
            return 0;
        }
    }

    public override int GetSize()
    {
        // Six arguments are declared, and the evaluation reads args[0] through args[5].
        return 6;
    }

    public override IMeasurable2 GetEntries()
    {
        return new LabColorDescriptor();
    }

    public override Value2 __nd0d7b404abbf63b4c5e09b78(Value2[] args, ScopeContext scope)
    {
        float first = (float)args[0].__nfa0fc88b796ba8dbd02e6541();
        float second = (float)args[1].__nfa0fc88b796ba8dbd02e6541();
        float third = (float)args[2].__nfa0fc88b796ba8dbd02e6541();
        // All range checks run before any output is built, so a rejected call produces no partial
        // string.
        if (first < 0f || first > 255f || second < 0f || second > 255f || third < 0f || third > 255f)
        {
            throw new LabelledItem(StringDecoder2.GetString(1579523535));
        }
        float lightness = (float)args[3].__nfa0fc88b796ba8dbd02e6541();
        float aStar = (float)args[4].__nfa0fc88b796ba8dbd02e6541();
        float bStar = (float)args[5].__nfa0fc88b796ba8dbd02e6541();
        if (lightness < 0f || lightness > 100f)
        {
            throw new LabelledItem(StringDecoder2.GetString(1579523497));
        }
        if (aStar < -127f || aStar > 127f || bStar < -127f || bStar > 127f)
        {
            throw new LabelledItem(StringDecoder2.GetString(1579523162));
        }
        StringBuilder stringBuilder = new StringBuilder();
        // Each float is appended with its default ToString, between a decoded prefix, a decoded
        // separator repeated five times and a decoded suffix.
        stringBuilder.Append(StringDecoder2.GetString(1579523099) + first + StringDecoder2.GetString(1580709144) + second + StringDecoder2.GetString(1580709144) + third + StringDecoder2.GetString(1580709144) + lightness + StringDecoder2.GetString(1580709144) + aStar + StringDecoder2.GetString(1580709144) + bStar + StringDecoder2.GetString(1580704161));

        // When scope or its cursor is null, null is passed as the first argument instead of
        // calling ajwn.
        return ValueFactory.Create(scope == null ? null : ((scope.GetCursor() == null) ? null : scope.GetCursor().ajwn()), stringBuilder.ToString());
    }
}
