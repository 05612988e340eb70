/// <summary>
/// Matches when the context's clji() equals cear(), or, when cear() is zero, when clji() exceeds
/// it.
/// </summary>
internal sealed class ExactCountFilter : FilterRule
{
    public override bool Matches(ValueContext other)
    {
        if (cear() != 0)
        {
            return other.__n61ac52f76ee5af71376a7075().clji() == cear();
        }
        else
        {
            return other.__n61ac52f76ee5af71376a7075().clji() > cear();
        }
    }
}
