/// <summary>
/// ntn subtype that reports IsDefault as true. It takes its Kind from a resource string and passes
/// that same string through dzti for ToString.
/// </summary>
internal sealed class DefaultToken : ntn
{
    public override string Kind
    {
        get
        {
            return ResourceStrings.GetText(-924299498);
        }
    }

    public override bool IsDefault
    {
        get
        {
            return true;
        }
    }

    public override string ToString()
    {
        return dzti(ResourceStrings.GetText(-924299498));
    }
}
