/// <summary>
/// ToString joins looked-up text around the result of __nad3d2b4c3bd7d116b939d13d and Inner.
/// </summary>
internal sealed class OverflowErrorException : ExpressionWrapper
{
    public override string ToString()
    {
        return StringTable5.Lookup(-844754937) + __nad3d2b4c3bd7d116b939d13d() + StringTable5.Lookup(-844754906) + Inner + StringTable5.Lookup(-844758521);
    }
}
