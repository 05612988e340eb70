/// <summary>
/// Try-pattern lookup: given a Host and an object, it reports success and outputs an ArrayLength.
/// </summary>
internal interface IAttributeLookup
{
    bool TryGetAttribute(
        Host p0,
        object p1,
        out ArrayLength p2);
}
