/// <summary>
/// A NumericOption whose Accept pops one value from the stack and casts it to bool, returning
/// NumericValue when true and 1 otherwise.
/// </summary>
internal sealed class ReferenceFieldReader : NumericOption
{
    public override string __n5f32284c5334f5431cace026()
    {
        return (StringDecoder2.GetString(1580244272));
    }

    public override int __n99693847cfeabd56701170e5()
    {
        return (1);
    }

    public override int Accept( ValueStack2 p )
    {
        if ((bool) p.Pop())
        {
            return (NumericValue);
        }

        return (1);
    }
}
