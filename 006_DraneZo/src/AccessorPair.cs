/// <summary>
/// Holds two CodeLabel values fixed at construction; GetFirst returns the first constructor
/// argument and GetSecond the second, and neither can be changed.
/// </summary>
internal sealed class AccessorPair
{
    private CodeLabel pathTypes;

    private CodeLabel pointTypes;

    public AccessorPair(CodeLabel pathTypes, CodeLabel pointTypes)
    {
        this.pathTypes = pathTypes;
        this.pointTypes = pointTypes;
    }

    public CodeLabel GetFirst()
    {
        return pathTypes;
    }

    public CodeLabel GetSecond()
    {
        return pointTypes;
    }
}
