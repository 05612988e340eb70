/// <summary>
/// Value type whose Equals and Evaluate pass their arguments to the ScriptHost3 engine as an object
/// array, together with the resource stream and a fixed identifier, and cast the result to bool or
/// float. The private constructor joins the decimal digits of three longs into text.
/// </summary>
internal struct ComparableToken
{
    private string text;

    private ComparableToken(long first = 7223016174935324252L, long second = 8234333628743876016L, long third = 2706622024621293742L)
    {
        text = first + "" + second + "" + third;
    }

    public override bool Equals(object other)
    {
        return (bool)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), ")o0A.`Pff6", new object[2]
        {
            this,
            other
        });
    }

    private static float Evaluate(float value, int count, float factor, string first, string second, string third, int index, bool enabled)
    {
        return (float)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "HbdP9`Pff4", new object[8] { value, count, factor, first, second, third, index, enabled });
    }
}
