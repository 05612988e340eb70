/*
 * Concrete factory whose two overrides pass the x and y coordinates unchanged to new cwa and wij
 * objects respectively.
 */
#nullable enable

internal sealed class VectorFactory2 : PathPointFactoryBase
{
    protected override PathPoint CreateVector(float x, float y)
    {
        float la = x;
        float lb = y;
        return new cwa(la, lb);
    }

    protected override PathPoint CreatePoint(float x, float y)
    {
        float la = x;
        float lb = y;
        return new wij(la, lb);
    }
}
